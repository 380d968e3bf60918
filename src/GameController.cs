/*
 * Runs one level. On start it shows the shop over a paused game, loads the current mission, spawns
 * that mission's girls on the waypoints, and starts a coroutine that adds alligators over time.
 * Deaths arrive through the On... event methods. These keep the shared girls and alligators lists,
 * money and kills current, and start the win or lose coroutine. Pausing works through
 * Time.timeScale, so the spawner's 3-second waits and the 2-second result delays stop while
 * paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GameController : MonoBehaviour
{
    private static GameController _instance;

    public static GameController Instance
    {
        get
        {
            // Looked up lazily and cached; while no GameController is in the scene, every access
            // searches again and returns null.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
            }
            return _instance;
        }
    }

    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
	

    public Transform player;
    public PlayerController playerController;
    public WeaponController playerWeapons;
    public int botMax;// максимальное количество ботов
    public int botNum;// нынешнее кол-во ботов
    private float _t;
    public bool MakeBotArroundPlayer;

    public float botAddDelay;// задержка по добавлениб ботов
    public float radius;//радиус спавна бота возле игрока

    public GameObject[] bot;// массив для рандом. спавна бота

    public int currentLevel;
    public int location;

    public GameObject ScreenWin;
    public GameObject ScreenLose;
    public GameObject ScreenRessurect;

    public Text rewardText;

    public Text MissionInfo;

    void Start()
    {
        StartShop();

        pauseCounter = new AdsCounter(3, GBNHZshow.Instance.ShowNow);

        // InitLevel must run before AnimalSpawner starts, because the spawner reads mission and
        // the alligators list that InitLevel creates.
        InitLevel();
        StartCoroutine(AnimalSpawner());
    }
    IEnumerator Mission()
    {
        yield return new WaitForSeconds(3);
        miss.SetActive(false);
    }
    

    public GameObject tutor;
    private bool tutorOpened;

    public void OpenTutor()
    {
        if (!tutorOpened)
        {
            // A missing key counts as 2, so the tutor appears the first two times this runs across
            // sessions (2, then 1) and is skipped afterwards, while the stored value keeps
            // falling.
            int tutorInt = PlayerPrefs.HasKey("tutor") ? PlayerPrefs.GetInt("tutor") : 2;
            if (tutorInt > 0)
            {
                tutor.SetActive(true);
                // By SetPause's own convention false pauses, so play stops behind the tutor;
                // otherwise play resumes here.
                SetPause(false);
            }
            else
            {
                SetPause(true);
            }

            tutorInt--;
            PlayerPrefs.SetInt("tutor", tutorInt);

            tutorOpened = true;
        }
    }
    //***********************************************SHOP
    public GameObject GAME, SHOP;
    public bool shopOpened;

    /// <summary>
    /// The first close after StartShop saves the shop and moves on to the tutor; any later close
    /// also hides GAME.
    /// </summary>
    public void CloseShop()
    {
        if (shopOpened)
        {
            SHOP.SetActive(false);
            GameObject.Find("Shop").GetComponent<Shop>().SaveShopPrefs();
            GAME.SetActive(false);
        }
        else
        {
            SHOP.SetActive(false);
            GameObject.Find("Shop").GetComponent<Shop>().SaveShopPrefs();
            OpenTutor();
            shopOpened = true;
        }
    }

    /// <summary>
    /// Called from Start, so the level opens with the shop over a paused game, and CloseShop leads
    /// on to play.
    /// </summary>
    void StartShop()
    {
        GAME.SetActive(true);
        Shop.Instance.Open();
        SHOP.SetActive(true);
        SetPause(false);
    }
    //************************************************!SHOP

    public GameObject joy1, joy2;
    public Text miss1, miss2;
    public GameObject miss;
    AdsCounter pauseCounter;
    int countbuyAds;

    public void HideJOY()
    {
        joy1.GetComponent<Canvas>().enabled = false;
        joy2.GetComponent<Canvas>().enabled = false;
    }
    public void ShowJOY()
    {
        joy1.GetComponent<Canvas>().enabled = true;
        joy2.GetComponent<Canvas>().enabled = true;
    }

    

    public void Replay()
    {
        // Each weapon's bulletsMag goes under keys w1, w2 and so on (index plus one), and money
        // goes under Score, which MenuManager reads back in its Start.
        for (int i = 0; i < playerWeapons.weapons.Length; i++)
            PlayerPrefs.SetInt("w" + (i + 1), playerWeapons.weapons[i].bulletsMag);

        PlayerPrefs.SetInt("Score", playerController.money);

        levelLoader.LoadLevel(1);
    }
    /// <summary>
    /// Set the game pause.
    /// </summary>
    /// <param name="on">true -> unpause, false -> pause</param>
    public void SetPause(bool on)
    {
        // Dead players are skipped and keep their current active state.
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

        foreach (var pl in players)
        {
            if(pl.GetComponent<Player>().health > 0)
                pl.GetComponent<Player>().SetActive(on);
        }

        if (on)
        {
            Time.timeScale = 1;
            ShowJOY();
        }
        else
        {
            Time.timeScale = 0;
            HideJOY();
        }
    }

    public bool CanMakeBot()
    {
        if (botNum >= botMax)
        {
            return false;
        }
        return true;
    }

    [Header("Bots Options")]
    [SerializeField]
    private float girlsSpeed = 3.5f;

    [Header("GUI")]
    [SerializeField]
    private Text aliveText;
    [SerializeField]
    private Image starsImage;
    [SerializeField]
    private Sprite[] starsSprites;
    [SerializeField]
    private GameObject infoMessage;

    public GameObject fireButton, rechargeButton;

    [Header("Navigation")]
    [SerializeField]
    private Transform[] waypoints;
    [SerializeField]
    private Transform[] spawnPoints;

    [SerializeField]
    private float girlsArmor;

    [Header("Prefabs")]
    [SerializeField]
    private GameObject[] girlPrefabs;
    [SerializeField]
    private GameObject[] alligatorPrefabs;

    [SerializeField]
    private LevelLoader levelLoader;

    [Space]
    [SerializeField]
    private AudioClip gameMusic;

    private MissionData mission;

    private List<Transform> girls;
    private List<Transform> alligators;

	private int kills;

    private void Update()
    {
        // girls is null until InitLevel runs, so the label is left alone before then.
        if (girls != null)
        {
            aliveText.text = "Girls alive: " + girls.Count.ToString();
        }
    }

    //*******************************************************
    #region ForBot
    public void MakeBot()
    {
        if (CanMakeBot())
        {
            // The spawn point lies at distance radius from the player in the horizontal plane; the
            // prefab and its whole-degree heading are both random.
            float a = Random.Range(0f, 360f);
            Vector3 rand = new Vector3(radius * Mathf.Cos(a), 0, radius * Mathf.Sin(a));
            Instantiate(bot[Random.Range(0, bot.Length)], player.position + rand, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0)));
        }
    }
    #endregion
    //********************************************************

    public void AddPauseCounter()
    {
        pauseCounter.Add();
    }
    public void GetMoney(int amount)
    {
        playerController.money += amount;
    }
    void InitLevel()
    {
        girls = new List<Transform>();
        alligators = new List<Transform>();

        mission = MissionManager.LoadCurrent();

        // Girls may share a waypoint. Each gets the full waypoints array plus the common speed and
        // armor, and is tracked in girls for the label, the stars and the lose check.
        for (int i = 0; i < mission.girlsCount; i++)
        {
            Transform wp = waypoints[Random.Range(0, waypoints.Length)];
            GameObject girl = Instantiate(girlPrefabs[Random.Range(0, girlPrefabs.Length)], wp.position, wp.rotation);

            girl.GetComponent<GirlBot>().waypoints = waypoints;
            girl.GetComponent<GirlBot>().Speed = girlsSpeed;
            girl.GetComponent<GirlBot>().armor = girlsArmor;

            girls.Add(girl.transform);
        }

        AudioController.Instance.PlayMusic(gameMusic, 0.7f, true);
    }

    void Pause(bool on = true)
    {
        Time.timeScale = on ? 0 : 1;
    }

    IEnumerator AnimalSpawner()
    {
        int sum = 0;

        // The available prefabs form a window of three that slides with mission.index and stops at
        // the array's end. With 6 prefabs, mission 1 gets indices 1 to 3; mission 5 gets range1 =
        // 6 and range0 = clamp(5, 0, 3) = 3, so 3 to 5. The int Random.Range excludes range1.
        int range1 = Mathf.Clamp(mission.index + 3, 3, alligatorPrefabs.Length); // 3 - availability multiplier
        int range0 = Mathf.Clamp(mission.index, 0, range1-3);

        Debug.Log("<color=green><b>In this mission [" + mission.index + "] random animals clamped in [" + range0 + ", " + (range1 - 1) + "] in max length " + (alligatorPrefabs.Length - 1) + "</b></color>");

        while (sum < mission.animalsCount && mission != null)
        {
            yield return new WaitForSeconds(3);
            // sum counts spawns, not kills. A slot frees when OnAlligatorDeath removes a body from
            // alligators, so at most animalsMaxOnScene are alive at once.
            if(alligators.Count < mission.animalsMaxOnScene)
            {
                GameObject go = Instantiate(alligatorPrefabs[Random.Range(range0, range1)], spawnPoints[Random.Range(0, spawnPoints.Length)].position, Quaternion.identity);
                // Every alligator gets the same list object, so removals in OnGirlDeath are seen
                // by all of them.
                go.GetComponent<AlligatorBot>().girls = girls;
                alligators.Add(go.transform);
                sum++;
            }
        }
    }

    IEnumerator DelayedWin()
    {
        mission.done = true;

        // One star lost per dead girl: 5 girls with 4 alive gives 2 stars. Losses of 3 or more
        // still give 1 star, so starsSprites[stars - 1] stays in range.
        mission.stars = Mathf.Clamp(3 - (mission.girlsCount - girls.Count), 1, 3);

        MissionManager.Save(mission);

        // 15 per star: 3 stars give 45. It is paid into money at once, before the wait.
        int reward = (int)((mission.stars * 30) * 0.5f);
        playerController.money += reward;

        yield return new WaitForSeconds(2);

        // Pause() with its default argument sets timeScale to 0, the opposite of SetPause(true).
        Pause();
            ScreenWin.SetActive(true);

            // The displayed total adds 25 per kill, which OnAlligatorDeath already paid; 10 kills
            // and 3 stars show 295.
            rewardText.text = ((kills * 25) + reward).ToString();
            starsImage.sprite = starsSprites[mission.stars - 1];

        GBNHZshow.Instance.ShowNow();
    }
    IEnumerator DelayedLose()
    {
        yield return new WaitForSeconds(2);

        Pause();
        ScreenLose.SetActive(true);

        GBNHZshow.Instance.ShowNow();
    }

    IEnumerator ShowInfoMessage()
    {
        infoMessage.SetActive(true);
        yield return new WaitForSeconds(3);
        infoMessage.SetActive(false);
    }

    public void NextMissionButton()
    {
        MissionManager.Current++;
        levelLoader.LoadLevel(1);
    }

    //=============================================================Events
	
    public void OnAlligatorDeath(AlligatorBot bot)
    {
        // The body lingers for 10 seconds but leaves the list at once, freeing a spawner slot
        // right away.
        Destroy(bot.gameObject, 10);
        alligators.Remove(bot.transform);
        playerController.money += 25;
        playerController.UpdateScore();
		kills++;

        Debug.Log("<color=blue>Alligators Count on scene = " + alligators.Count + "/" + mission.animalsMaxOnScene
            + ", killed: " + kills + "/" + mission.animalsCount + "</color>");

        if (kills >= mission.animalsCount)
        {
            StartCoroutine(DelayedWin());
            LANRIDORFlurry.Instance.pSetEventStr("User Win");

        }
    }
	
    public void OnGirlDeath(GirlBot girl)
    {
        Destroy(girl.gameObject, 10);
        // Removing the girl at once lets the label, the star count and the empty-list lose check
        // all see the loss this frame.
        girls.Remove(girl.transform);
        Debug.Log("<color=blue>Girls Count = " + girls.Count + "</color>");

        // Lose screen
        if (girls.Count < 1)
        {
            playerController.UpdateScore();
            StartCoroutine(DelayedLose());

            LANRIDORFlurry.Instance.pSetEventStr("User Lose");

        }
    }

    public void OnGirlHit(GirlBot girl)
    {
        // The blood effect appears one unit above the girl and is destroyed after 3 seconds.
        Destroy(Instantiate(playerWeapons.blood, girl.transform.position + Vector3.up, Quaternion.identity), 3);
    }
    //*************END EVENTS

    public void ShowInfo()
    {
        StartCoroutine(ShowInfoMessage());
    }
}
