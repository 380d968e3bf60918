/*
 * Runs one level's state and stores progress in PlayerPrefs. Start loads the saved level numbers
 * and score, clears the star count and enters Play. ChangeState switches the state by name, and
 * only Pause and Play change the time scale. Win and Lose replace the gameplay screen with a
 * result screen; Win also records the best star count for the level and raises the furthest
 * finished level. The restart and menu loads write player data back before leaving the scene, so
 * what Win changes is saved only when one of them runs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
  public enum GameState { Play, Pause, Win, Lose };
  public GameObject screenGame;
  public GameObject screenPause;
  public GameObject screenWin;
  public GameObject screenLose;
  /// <summary>
  /// Set only through ChangeState; Win and Lose leave Time.timeScale as it was.
  /// </summary>
  public GameState gameState;
  public PlayerData playerInfo;

  /// <summary>
  /// Win indexes this with the clamped star count of 0 to 3, so it needs at least four sprites.
  /// </summary>
  public Sprite[] star;

	void Start () {
    LoadPlayerData();
    playerInfo.Star = 0;
    ChangeState("Play");
	}
  static Dictionary <string, int> ac;
  void Update () {    
    if (gameState == GameState.Play) 
    { 

    }
	}

  public void ChangeState(string state)
  {
    Debug.Log("Switch game state to " + state);
    // An unknown name only logs a warning and leaves gameState and timeScale unchanged.
    switch (state) {
      case "Play":
        gameState = GameState.Play;
        Time.timeScale = 1f;
        break;
      case "Pause":
        gameState = GameState.Pause;
        Time.timeScale = 0f;
        break;
      case "Win":
        gameState = GameState.Win;
        break;
      case "Lose":
        gameState = GameState.Lose;
        break;
      default:
        Debug.LogWarning("STATE NOT FOUND!");
        break;
    }
  }

  public void LevelRestart()
  {
    SavePlayerData();
    // Time.timeScale is global and survives a scene load, so it is reset here in case the restart
    // comes from Pause.
    Time.timeScale = 1f;
    Application.LoadLevel("game");
  }

  public void LoadMenu()
  {
    // The two menu loads differ only in the "levels" value stored, which MenuManager reads.
    PlayerPrefs.SetInt("levels",0);
    SavePlayerData();
    Time.timeScale = 1f;
    Application.LoadLevel("menu");
  }
  public void LoadMenulLevel()
  {
    PlayerPrefs.SetInt("levels",1);
    SavePlayerData();
    Time.timeScale = 1f;
    Application.LoadLevel("menu");
  }
  public void Lose()
  {
    Debug.Log("Lose");
    screenGame.SetActive(false);
    screenLose.SetActive(true);
  }

  public void Win()
  {
    Debug.Log("Win "+playerInfo.Star+" stars");
    screenGame.SetActive(false);
    screenWin.SetActive(true);
    // Clamping keeps the value a valid index into star below; for example 5 becomes 3 and -1
    // becomes 0.
    playerInfo.Star = Mathf.Clamp(playerInfo.Star, 0, 3);
    SetLevelStar(playerInfo.Star);
    if (playerInfo.LevelCurrent > playerInfo.LevelEnded) 
    {
      playerInfo.LevelEnded = playerInfo.LevelCurrent;
    }
    screenWin.transform.Find("Image").GetComponent<Image>().sprite=star[playerInfo.Star];

  }
    

  void LoadPlayerData()
  {
    // Each value is overwritten only when its key exists, so on a first run the inspector values
    // stay.
    if (PlayerPrefs.HasKey("LevelCurrent")) 
    {
      playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
    }

    if (PlayerPrefs.HasKey("LevelEnded")) 
    {
      playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
    }

    if (PlayerPrefs.HasKey("Score")) 
    {
      playerInfo.Score = PlayerPrefs.GetInt("Score");
    }
  }

  void SavePlayerData()
  {
    // Score is taken from the player's current money, so PlayerController.Instance must exist when
    // this runs.
    playerInfo.Score = PlayerController.Instance.money;
    PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
    PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
    PlayerPrefs.SetInt("Score", playerInfo.Score);
    PlayerPrefs.Save();


  }


  int GetLevelStar()
  {
    int star=0;
    // Returns 0 when the current level has no stored key.
    string starLevelKey = "lvl"+playerInfo.LevelCurrent.ToString();
    if (PlayerPrefs.HasKey(starLevelKey)) 
    {
      star = PlayerPrefs.GetInt(starLevelKey);
    }
    return star;
  }
  void SetLevelStar(int stars)
  {
    int star=0;
    string starLevelKey = "lvl"+playerInfo.LevelCurrent.ToString();
    if (PlayerPrefs.HasKey(starLevelKey)) 
    {
      star = PlayerPrefs.GetInt(starLevelKey);
      if(star<stars)
      {
        PlayerPrefs.SetInt(starLevelKey, stars);
        Debug.Log("saved stars: ");
        Debug.Log(stars);
      }
    } 
    else 
    {
      PlayerPrefs.SetInt(starLevelKey,stars);
      Debug.Log("saved stars: ");
      Debug.Log(stars);
    }
  }
  [System.Serializable]
  public struct PlayerData
  {
    public int LevelCurrent;
    public int LevelEnded;
    public int LevelMax;
    public int Score;
    public int Star;
  }
}
