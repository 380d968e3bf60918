using UnityEngine;

/// <summary>
/// The mission table and the saved progress: the current mission, and done and stars per mission.
/// </summary>
public static class MissionManager
{
    // girls, animals, animals on scene at once; a mission past the end keeps the last row.
    private static readonly int[,] missions =
    {
        { 5, 5, 2 },
        { 5, 8, 3 },
        { 6, 10, 4 },
        { 6, 14, 5 },
        { 7, 18, 6 }
    };

    public static int Current
    {
        get { return PlayerPrefs.GetInt("MissionCurrent", 0); }
        set { PlayerPrefs.SetInt("MissionCurrent", value); }
    }

    public static MissionData LoadCurrent()
    {
        int index = Current;
        int row = Mathf.Clamp(index, 0, missions.GetLength(0) - 1);

        MissionData mission = new MissionData();
        mission.index = index;
        mission.girlsCount = missions[row, 0];
        mission.animalsCount = missions[row, 1];
        mission.animalsMaxOnScene = missions[row, 2];
        mission.done = PlayerPrefs.GetInt("MissionDone" + index, 0) == 1;
        mission.stars = PlayerPrefs.GetInt("MissionStars" + index, 0);
        return mission;
    }

    public static void Save(MissionData mission)
    {
        PlayerPrefs.SetInt("MissionDone" + mission.index, mission.done ? 1 : 0);
        PlayerPrefs.SetInt("MissionStars" + mission.index, mission.stars);
        PlayerPrefs.Save();
    }
}
