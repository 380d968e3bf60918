/// <summary>
/// Serializable record of one mission's counts, completion flag and earned stars.
/// </summary>
[System.Serializable]
public class MissionData
{
    public int index;
    public int girlsCount;
    public int animalsCount;
    public int animalsMaxOnScene;
    public bool done;
    public int stars;
}
