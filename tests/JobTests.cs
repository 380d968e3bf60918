using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : Play
{
    [Fact]
    public void StartingAMissionOpensTheShopPausedWithGirlsAndMusic()
    {
        Host.Start(0);
        Do("click Play LoadLevel 1");

        Assert.True(Find("SHOP").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Get<Canvas>("MoveJoystick").enabled);
        GirlBot[] girls = All<GirlBot>();
        Assert.Equal(5, girls.Length);
        Vector3[] waypoints = Enumerable.Range(1, 4).Select(i => Find("Waypoint" + i).transform.position).ToArray();
        Assert.All(girls, g => Assert.Contains(g.transform.position, waypoints));
        AudioSource music = Get<AudioSource>("AudioController");
        Assert.True(music.isPlaying);
        Assert.Equal("GameMusic", music.clip.name);
        Assert.Equal("Girls alive: 5", Get<Text>("GirlsAlive").text);
    }
}
