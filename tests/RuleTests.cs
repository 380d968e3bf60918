/*
 * Pins down the single rules under JobTests' flows, through the same Play helpers and scenes:
 * armor running out, price thresholds and caps, weapon effects, pick order, saved keys, the tutor
 * count, stars and ad order. Game may be called more than once in a test, and the tutor test
 * depends on each call seeing what the earlier ones saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the jobs rest on, through the same scenes.
public class RuleTests : Play
{
    [Fact]
    public void ArmorThatIsUsedUpStopsBlocking()
    {
        Game();
        CloseShop();
        // Of 404 damage, 384 comes off the 500 health, so 20 did not reach health, and armor reads
        // 0 afterwards. The next 50 all comes off health.
        Do("click FPSController GetDamage 404");
        Assert.Equal(500 - 384, Me.health);
        Assert.Equal(0, Me.armorHealth);
        Assert.Equal(0, Me.armorValue);
        Do("click FPSController GetDamage 50");
        Assert.Equal(500 - 384 - 50, Me.health);
    }

    [Fact]
    public void UpgradesAndBoostersNeedMoreMoneyThanThePriceWeaponsNeedAsMuch()
    {
        // Exactly 100 buys neither first step priced at 100, and the button shows disableColor.
        Game(100);
        Do("click StatHealth BuyUp", "click BoostGranede BuyBoost");
        Assert.Equal(0, Get<ShopStats>("StatHealth").slider.value);
        Assert.Equal(0, Get<ShopBooster>("BoostGranede").count);
        Assert.Equal(Get<ShopStats>("StatHealth").disableColor, Get<ShopStats>("StatHealth").btnBuyImage.color);

        Do("click Shop GenWeaponList 0");
        // A 300 weapon is bought with exactly 300, leaving 0.
        Pc.money = 300;
        Do("click ShopItem(Clone)#1 Buy");
        Assert.Equal(0, Pc.money);
        Assert.True(Get<ShopWeaponItem>("ShopItem(Clone)#1").isbuy);

        Pc.money = 10000;
        // The six rounds pass both caps: speed stops at 5 and x2 at 3, both showing Max. Money
        // loses 1000 + 450 = 1450, so the extra clicks cost nothing.
        for (int i = 0; i < 6; i++) Do("click StatSpeed BuyUp", "click Boostx2 BuyBoost");
        Assert.Equal(5, Get<ShopStats>("StatSpeed").slider.value);
        Assert.Equal("Max", Get<ShopStats>("StatSpeed").btnBuyText.text);
        Assert.Equal(3, Get<ShopBooster>("Boostx2").count);
        Assert.Equal("Max", Get<ShopBooster>("Boostx2").transform.Find("Cost").GetComponent<Text>().text);
        Assert.Equal(10000 - (100 + 150 + 200 + 250 + 300) - (100 + 150 + 200), Pc.money);
    }

    [Fact]
    public void TheMinigunSpinsTheFlameFlickersAndTheFlareMarksWhatIsHit()
    {
        Game(10000);
        // The minigun is list 3's item #2. Its barrel's y angle must change within 0.5 s of
        // firing.
        Do("click Shop GenWeaponList 3", "click ShopItem(Clone)#2 Buy", "click ShopItem(Clone)#2 Buy");
        CloseShop();
        Transform barrel = Wc.weapons[0].MiniGun_gun;
        float angle = barrel.eulerAngles.y;
        Do("click FPSController SetFire true", "wait 0.5");
        Assert.NotEqual(angle, barrel.eulerAngles.y);

        // A fresh Game with 10000 buys list 0 #2 as weapons[0] and list 2's flamer as weapons[1].
        Game(10000);
        Do("click Shop GenWeaponList 0", "click ShopItem(Clone)#2 Buy", "click ShopItem(Clone)#2 Buy");
        Do("click Shop GenWeaponList 2", "click ShopItem(Clone)#2 Buy", "click ShopItem(Clone)#2 Buy");
        CloseShop();
        Do("spawn Bot");
        All<BotController>()[0].transform.position = new Vector3(0, 0, 8);
        Do("aim Bot(Clone)", "click FPSController SetFire true", "wait 0.1");
        GameObject flare = Wc.fireFlare;
        Assert.True(flare.activeSelf);
        // 0.5 is the stub collider's default radius, so the flare sits where the ray meets the
        // sphere around the bot.
        Assert.Equal(0.5f, Vector3.Distance(flare.transform.position, new Vector3(0, 0, 8)), 3);
        Do("click FPSController SetFire false", "wait 1");
        Assert.False(flare.activeSelf);

        Weapon flamer = Wc.weapons[1];
        Do("click FPSController ChangeWeaponTo 1", "click FPSController SetFire true");
        bool flame = false;
        // The loop's step runs a 0.05 s wait after each sample, and ten samples are ORed so that
        // one flicker is enough. The flame must be gone 0.3 s after release.
        for (int i = 0; i < 10; i++, Do("wait 0.05")) flame |= flamer.fireP.activeSelf;
        Assert.True(flame);
        Do("click FPSController SetFire false", "wait 0.3");
        Assert.False(flamer.fireP.activeSelf);
    }

    [Fact]
    public void AtMostTwoPicksAreTakenInClassOrderBeforeThePistol()
    {
        Game(10000);
        // Sniper and Uzi fill both pick slots, so the flamer's button is disabled and its weapon
        // button hidden. The slots list Uzi before Sniper, though Sniper was bought first, and
        // then Pistol.
        Do("click Shop GenWeaponList 4", "click ShopItem(Clone) Buy", "click Shop GenWeaponList 2", "click ShopItem(Clone)#1 Buy");
        ShopWeaponItem flamer = Get<ShopWeaponItem>("ShopItem(Clone)#2");
        Assert.False(flamer.GetComponent<Button>().interactable);
        Assert.False(flamer.btnWeapon.activeSelf);
        Assert.Equal(new[] { "Uzi", "Sniper", "Pistol" }, All<ShopWeaponItem>().Where(s => s.name.StartsWith("Selected")).Select(s => s.Name.text));

        Do("click Shop Clear");
        Assert.True(flamer.GetComponent<Button>().interactable);
        // After Clear, #3 is bought before #1, yet the loadout puts AK (#1) ahead of Launcher, and
        // the pistol holds 49 spare.
        Do("click Shop GenWeaponList 3", "click ShopItem(Clone)#3 Buy", "click ShopItem(Clone)#1 Buy", "click Shop CloseShop");
        Assert.Equal(new[] { "AK", "Launcher", "Pistol" }, Wc.weapons.Select(w => w.weaponName));
        Assert.Equal(50, Wc.weapons[2].bulletsMag + 1);
    }

    [Fact]
    public void BoughtWeaponsAndMagazinesAreSavedUnderTheKeysTheShopReadsBack()
    {
        Game(1000);
        // Three clicks on the AK are one purchase, saved as Wbuy30 = 1, and two ammunition buys,
        // saved as WBbuy30 = 2.
        Do("click Shop GenWeaponList 3", "click ShopItem(Clone)#1 Buy", "click ShopItem(Clone)#1 Buy", "click ShopItem(Clone)#1 Buy");
        Do("click GameController Replay");
        Assert.Equal(1, PlayerPrefs.GetInt("Wbuy30"));
        Assert.Equal(2, PlayerPrefs.GetInt("WBbuy30"));

        // After Replay, list 3 reads the saves back: the AK is bought but not selected, and its
        // bullet text reads 60.
        Do("click Shop GenWeaponList 3");
        ShopWeaponItem ak = Get<ShopWeaponItem>("ShopItem(Clone)#1");
        Assert.True(ak.isbuy);
        Assert.False(ak.isSelect);
        Assert.Equal("60", ak.bulletText.text);
    }

    [Fact]
    public void TheTutorShowsOnTwoMissionsThenPlayResumesAtOnce()
    {
        for (int mission = 0; mission < 3; mission++)
        {
            Game();
            Do("click Shop CloseShop", "click GameController CloseShop");
            // The tutor shows on the first two passes with time at 0. On the third, closing the
            // shop starts play at once.
            Assert.Equal(mission < 2, GameController.Instance.tutor.activeSelf);
            Assert.Equal(mission < 2 ? 0 : 1, Time.timeScale);
        }
    }

    [Fact]
    public void WinningAfterLosingThreeGirlsStillGivesOneStar()
    {
        Game();
        CloseShop();
        // Losing three of the five girls still wins, with Stars1 saved under MissionStars0. The
        // reward is 140, 30 below the 170 with no losses.
        foreach (GirlBot girl in All<GirlBot>().Take(3)) girl.GetHit(1000);
        KillAlligators(20);
        Assert.True(GameController.Instance.ScreenWin.activeSelf);
        Assert.Equal("Stars1", Get<Image>("Image").sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("MissionStars0"));
        Assert.Equal("140", GameController.Instance.rewardText.text);
    }

    [Fact]
    public void LevelStarsAreKeptOnlyWhenBetter()
    {
        Game();
        GameManager manager = Get<GameManager>("GameManager");
        // Star 1 after 2 leaves lvl0 at 2. Star 9 saves 3, and its sprite is Star4, one above the
        // saved value.
        foreach (int stars in new[] { 2, 1 })
        {
            manager.playerInfo.Star = stars;
            Do("click GameManager Win");
        }
        Assert.Equal(2, PlayerPrefs.GetInt("lvl0"));
        manager.playerInfo.Star = 9;
        Do("click GameManager Win");
        Assert.Equal(3, PlayerPrefs.GetInt("lvl0"));
        Assert.Equal("Star4", manager.screenWin.transform.Find("Image").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheMenuShowsTheLossAdBeforeTheCountedOne()
    {
        PlayerPrefs.SetInt("LoseAds", 1);
        PlayerPrefs.SetInt("ADS", 3);
        Host.Start(0);
        // Ads counts over all output so far. The first start shows the loss ad and leaves ADS at
        // 3; the second start shows one more and sets ADS to 0.
        Assert.Equal(1, Ads(output.ToString()));
        Assert.Equal(3, PlayerPrefs.GetInt("ADS"));

        Host.Start(0);
        Assert.Equal(2, Ads(output.ToString()));
        Assert.Equal(0, PlayerPrefs.GetInt("ADS"));
    }
}
