/*
 * Sets up the main menu. On start it reads the saved score, may show one ad, sets each location's
 * buy button and lock image from PlayerPrefs, and picks the panel to show. SelectMenu switches
 * panels using the three selector constants.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
	
	//internal states
	public const int mainMenuSelector = 0;
	public const int locationsSelector = 1;
	public const int levelsSelector = 2;
	bool isSurvival = false;
	//****************
	
	public RectTransform MainMenu;
	public RectTransform LocationsMenu;
	public RectTransform LevelMenu;

	public Sprite blocked;
	public Sprite unlocked;

	public Sprite[] star;

	public GameObject[] lvlButtons; // массив кнопок с уровнями
	public GameObject[] locationButtons; // массив кнопок с локациями

	public GameObject textLoading;

	public PlayerData playerInfo;

	public void OpenGameURL(string sURL)
	{
		Application.OpenURL(sURL);
	}

    public GameObject[] Buybtn;
    public GameObject[] CloseImage;

	bool showads;

    public void SetCaptureMod(int mod)
    {
        PlayerPrefs.SetInt("Capture", mod);
    }

	void Start () {
		playerInfo.Score = PlayerPrefs.GetInt("Score", 0);

		// LoseAds takes priority; the ADS counter is checked only when LoseAds is not set. The
		// counter fires above 2, so at most one ad shows per start and only the key that fired is
		// reset.
		if(PlayerPrefs.GetInt("LoseAds", 0) == 1)
		{
			GBNHZshow.Instance.ShowNow();
	            	PlayerPrefs.SetInt("LoseAds", 0);
			showads = true;
		}
		else if(PlayerPrefs.GetInt("ADS",0) > 2)
        	{
			GBNHZshow.Instance.ShowNow();
	            	PlayerPrefs.SetInt("ADS", 0);
			showads = true;
        	}

		// This raises only the in-memory score; nothing here saves it.
		if (giveall)
        {
            playerInfo.Score += 100000;
        }
		
		LoadLocation();
		UpdateScore();
		
		
		// Without a levels key no panel is chosen and the panels keep their scene state; a value
		// of 1 opens the level list once and then clears it.
		if(PlayerPrefs.HasKey("levels"))
		{
			if(PlayerPrefs.GetInt("levels",0) == 1)
			{
				SelectMenu(levelsSelector);
				PlayerPrefs.SetInt("levels", 0);
			}
			else{
				SelectMenu(mainMenuSelector);
			}
		}
		
	}
	
	void SelectMenu(int i)
	{
		
		// Values 0 to 2 leave exactly one panel active; any other value hides all three.
		LevelMenu.gameObject.SetActive(i == levelsSelector? true:false);
		LocationsMenu.gameObject.SetActive(i == locationsSelector ? true:false);
		MainMenu.gameObject.SetActive(i == mainMenuSelector ? true : false);
	}

	public Text ScoreText;

	public float[] spent;
	public bool giveall;
	public bool giveone;

	public void UpdateScore()
	{
		ScoreText.text = playerInfo.Score.ToString();
	}
	
	public void LoadLocation()
    {
        for (int i = 0; i < Buybtn.Length; i++)
        {
        // CloseImage is indexed alongside Buybtn, so it needs at least as many entries.
        if (PlayerPrefs.GetInt("LocationHave" + i, 0) == 1)
        {
            Buybtn[i].SetActive(false);
            CloseImage[i].SetActive(false);
        }
        else
        {
            Buybtn[i].SetActive(true);
            CloseImage[i].SetActive(true);
        }
        }
    }
}
