using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System.Collections;
using UnityEngine;

/// <summary>
/// Контроллер игровых данных игрока 
/// </summary>
public class PlayerController : MonoBehaviour
{
	static PlayerController _instance;

	/// <summary>
	/// Получаем доступ к классу из вне
	/// </summary>
	public static PlayerController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<PlayerController>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Активен ли игрок
	/// </summary>
	public bool isActive;

	/// <summary>
	/// Деньги игрока
	/// </summary>
	public int money;

	/// <summary>
	/// Флаг миссии по убийству врагов
	/// </summary>
	public bool missionFlag_Kills;

	/// <summary>
	/// Сколько нужно убить врагов
	/// </summary>
	public int missionFlag_KillsNeed;

	/// <summary>
	/// Флаг миссии по разрушению объектов
	/// </summary>
	public bool missionFlag_ObjectDestruction;

	/// <summary>
	/// Сколько нужно разрушить объектов
	/// </summary>
	public int missionFlag_ObjectDestructionNeed;

	public bool Capture;
	public bool Capture_attack;
	public bool Capture_defence;
	public int Capture_need;
	public int Capture_now;

	public bool survive;

	/// <summary>
	/// Ключ преодоления определенной дистанции
	/// </summary>
	public bool missionFlag_Distance;

	/// <summary>
	/// Таймер миссии по выживанию
	/// </summary>
	public bool missionFlag_Timer;

	/// <summary>
	/// Количество убитых
	/// </summary>
	public int mission_Kills;

	/// <summary>
	/// Количество уничтоженых объектов
	/// </summary>
	public int ObjectDestruction;

	/// <summary>
	/// Проходимая дистанция
	/// </summary>
	public float mission_Distance;

	/// <summary>
	/// Время выживания
	/// </summary>
	public float mission_Timer;

	/// <summary>
	/// Цель игрока
	/// </summary>
	public Vector3 mission_Target;

	/// <summary>
	/// массив надписей с количеством патронов для каждого оружия
	/// </summary>
	public Text[] wtxt;

	/// <summary>
	/// Надпись количество патронов
	/// </summary>
	public Text weapontxt;

	/// <summary>
	/// Картинка с текущим оружием
	/// </summary>
	public Image weaponimage;

	/// <summary>
	/// Картинки доступного оружия
	/// </summary>
	public Sprite[] weaponImass;

	/// <summary>
	/// Картинки фона оружия для индикации выбранного оружия
	/// </summary>
	public Image[] WeaponBack;

	/// <summary>
	/// Количество валюты
	/// </summary>
	public Text score1;
	public Text score2;

	/// <summary>
	/// Количество здоровья
	/// </summary>
	public Text health1;
	public Text health2;

	/// <summary>
	/// Индикатор здоровья
	/// </summary>
	public Image hpBar;

	/// <summary>
	/// Индикатор брони
	/// </summary>
	public Image armorBar;

	/// <summary>
	/// Время выживания
	/// </summary>
	public Text Time1;
	public Text Time2;

	/// <summary>
	/// Убито всего (Миссия)
	/// </summary>
	public Text Kills1;
	public Text Kills2;

	/// <summary>
	/// Уничтожено всего (Миссия)
	/// </summary>
	public Text Destroy1;
	public Text Destroy2;

    public Text Reward;

    /// <summary>
    /// объект нехватки патронов
    /// </summary>
    public GameObject Ammoout;

    /// <summary>
    /// Таймер показа объекта нехватки патронов
    /// </summary>
    public float timer_Ammo;

    public int hpPercentAmount = 1;

    /// <summary>
    /// Надпись цели
    /// </summary>
    public Text targetText;

	/// <summary>
	/// Ссылка на контроллер оружия в сцене
	/// </summary>
	public WeaponController wc;

	/// <summary>
	/// Ссылка на мэнаджм гейма
	/// </summary>
	public GameController gameController;

    /// <summary>
    /// Ссылка на игрока
    /// </summary>
    public Player player;

    /// <summary>
    /// Показывает количество аптечек
    /// </summary>
    public Text hpCountText;

    /// <summary>
    /// Массив точек контрольных для достижения цели
    /// </summary>
    public int[] CheckedPoint;

    [Header ("Zoom")]
	/// <summary>
	/// кнопка зума + панель зума
	/// </summary>
	public GameObject btnZoom,  zoomUI;
	public float cameraZoomValue, cameraNormalValue;
	public int oldMask;

    [Header("Zoom")]
    /// <summary>
    /// Показывает количество бомб
    /// </summary>
    public Text bombCountText;

    /// <summary>
    /// Ссылка на оружие-бомбу
    /// </summary>
    public Weapon wBomb;
    /// <summary>
    /// Количество бомб
    /// </summary>
    public int bCount;

    /// <summary>
    /// Используется ли опция возрождения
    /// </summary>
    public bool ressurect;

    /// <summary>
    /// Runs before any Start, so money, capture flags and the current weapon are set before other
    /// scripts read them.
    /// </summary>
    void Awake()
	{
		isActive = true;

		wc = GetComponent<WeaponController>();

		/// Берем количество денег из прошлых игр, определяем их, как игровые деньги
		money = PlayerPrefs.HasKey("Score") ? PlayerPrefs.GetInt("Score") : 0;

		/// Берем данные об оборонительной/атакующей миссии
		int tDefence = PlayerPrefs.GetInt("Capture", 0);
		// Stored as int 0/1 in PlayerPrefs; any nonzero value counts as true.
		if (tDefence == 0) Capture = false;
		else  Capture = true;

		int tAttack = PlayerPrefs.GetInt("CaptureA", 0);
		if (tAttack == 0) Capture_attack = false;
		else  Capture_attack = true;

		int tDefenceAni = PlayerPrefs.GetInt("CaptureD", 0);
		if (tDefenceAni == 0) Capture_defence = false;
		else  Capture_defence = true;

		/// Обновляем пользовательский интерфейс игры
		StartCoroutine("UpdateWGUIALL");


        /// Вычисляем один процент здоровья
        hpPercentAmount = player.maxHealth / 100;

		/// Обновляем текущие данные игрока
		UpdateScore();

		/// Берем данные об оружиии
		int i = 0;
		// i is declared outside the loop so that after it, i equal to the weapon count means no
		// weapon had ammo.
		for (; i < wc.weapons.Length; i++)
		{
			Weapon tw = wc.weapons[i];
			// A weapon counts as usable with rounds loaded or at least one spare magazine.
			if (tw.bulletsInMag > 0 || tw.bulletsMag > 0)
			{
				/// Выставляем, как текущее
				wc.ChangeWeaponTo(i);
				break;
			}
		}

		/// Выставляем первое оружие, если нет оружия с патронами
		if (i == wc.weapons.Length)
			wc.ChangeWeaponTo(0);

		/// Пистолета первое в списке. Даем обойму, даем доступ к этому оружию
		if (wc.weapons[0].bulletsMag < 1)
			wc.weapons[0].bulletsMag++;
		UpdMissionGUI();
	}
	/// <summary>
	/// Включаем элементы GUI миссии
	/// </summary>
	public void UpdMissionGUI()
	{
		// Survival and capture below override these flags; capture runs last, so its best-fit
		// setting wins when both are set.
		Time1.enabled = (missionFlag_Timer);
		Time2.enabled = (missionFlag_Timer);
		Kills1.enabled = (missionFlag_Kills);
		Kills2.enabled = (missionFlag_Kills);

		if (survive)
		{
			Kills1.enabled = (true);
			Kills2.enabled = (true);
			Time1.enabled = (true);
			Time2.enabled = (true);
			Time1.resizeTextForBestFit = (false);
			Time2.resizeTextForBestFit = (false);
		}
		if (Capture)
		{
			Kills1.enabled = (true);
			Kills2.enabled = (true);
			Time1.enabled = (true);
			Time2.enabled = (true);
			Time1.resizeTextForBestFit = (true);
			Time2.resizeTextForBestFit = (true);
		}

	}

	public void UpdateScore()
	{
		// Saves on every call, so the money total carries into later games.
		PlayerPrefs.SetInt("Score", money);
		score1.text = money.ToString();
		score2.text = money.ToString();
	}

	public void UpdateHealth()
	{
        // Cast to float so the fill is a fraction such as 75/100 = 0.75 rather than integer 0.
        hpBar.fillAmount = (float)player.health / (float)player.maxHealth;

        armorBar.fillAmount = player.armorHealth / player.maxArmorHealth;
    }

	IEnumerator UpdateWGUIALL()
	{
		/// небольшая задержка
		yield return new WaitForSeconds(0.25F);

		for (int i = 0; i < wc.weapons.Length; i++)
		{
			// Shows loaded/reserve, where reserve is magazines times magazine size: 3 magazines of
			// 30 give "12/90". wtxt needs at least as many entries as weapons.
			wtxt[i].text = wc.weapons[i].bulletsInMag.ToString() + "/" + (wc.weapons[i].bulletsMag * wc.weapons[i].bulletsMagSize).ToString();
        }
	}

	public void UpdateWGUI()
	{
		wtxt[wc.currentWeaponId].text = wc.weapons[wc.currentWeaponId].bulletsInMag.ToString() + "/" + (wc.weapons[wc.currentWeaponId].bulletsMag * wc.weapons[wc.currentWeaponId].bulletsMagSize).ToString();
	}

	public void UpdateWeaponGUI()
	{
		for (int w = 0; w < (WeaponBack.Length); w++)
		{
			if (wc.currentWeaponId == w)
			{
				WeaponBack[w].color = (Color.red);
			}
			else
			{
				WeaponBack[w].color = (Color.white);
			}
		}

		// The warning fires at most once per 4 units of timer_Ammo. The timer counts down only
		// when this method runs, and Update calls it every tenth frame.
		if (timer_Ammo <= 0)
		{
			if (wc.weapons[wc.currentWeaponId].bulletsMag < 1 && wc.weapons[wc.currentWeaponId].bulletsInMag < 1)
			{
				Ammoout.SetActive(true);
				timer_Ammo = 4;
			}
		}
		else timer_Ammo -= Time.deltaTime;



		weapontxt.text = wc.weapons[wc.currentWeaponId].bulletsInMag.ToString() + "/" + (wc.weapons[wc.currentWeaponId].bulletsMag * wc.weapons[wc.currentWeaponId].bulletsMagSize).ToString();
		weaponimage.sprite = wc.weapons[wc.currentWeaponId].weaponImage;
	}

	void Update()
	{
		// The HUD refreshes every tenth frame instead of every frame.
		if (Time.frameCount % 10 == 0)
		{
			UpdateWGUI();
			UpdateWeaponGUI();
			UpdateScore();
			UpdateBombCount();
			UpdateHealth();
			UpdateHpCount();
			UpdateMissionGUI();
		}
	}

	/// <summary>
	/// Обновление интерфейса миссии
	/// </summary>
	public void UpdateMissionGUI()
	{
		if (missionFlag_Kills)
		{
			string temp = mission_Kills.ToString() + "/" + missionFlag_KillsNeed.ToString();
			Kills1.text = "Kills: " + temp;
			Kills2.text = "Kills: " + temp;
		}

		if (Capture)
		{
			string temp = Capture_now.ToString() + "/" + Capture_need.ToString();
			if (Capture_attack)
			{
				temp = Capture_now.ToString() + "/" + Capture_need.ToString();
				Kills1.text = "Capture: " + temp;
				Kills2.text = "Capture: " + temp;
			}
			else if (Capture_defence)
			{
				// Defence shows what is still held: need 5, now 2 gives "3/5".
				temp = (Capture_need - Capture_now).ToString() + "/" + Capture_need.ToString();
				Kills1.text = "Defend: " + temp;
				Kills2.text = "Defend: " + temp;
			}
		}

		if (survive)
		{
			string temp = mission_Kills.ToString();
			Kills1.text = "Kills: " + temp;
			Kills2.text = "Kills: " + temp;

			string max = PlayerPrefs.GetInt("maxkill",0).ToString();
			Time1.text = "Best Score: " + max;
			Time2.text = "Best Score: " + max;
			// The best kill count is saved as soon as it is passed, not only at the end.
			if (PlayerPrefs.GetInt("maxkill",0) < mission_Kills)
			{
				PlayerPrefs.SetInt("maxkill", mission_Kills);
				Debug.Log(PlayerPrefs.GetInt("maxkill",0));
			}

		}

		if (missionFlag_Timer)
		{
			string temp;
			// Pads seconds to two digits: 125 seconds gives "2:05".
			if ((int)mission_Timer % 60 < 10)
				temp = ((int)mission_Timer / 60).ToString() + ":0" + (int)mission_Timer % 60;
			else
				temp = ((int)mission_Timer / 60).ToString() + ":" + (int)mission_Timer % 60;
			Time1.text = "Time: " + temp;
			Time2.text = "Time: " + temp;
		}

		if (missionFlag_ObjectDestruction)
		{
			string temp = ObjectDestruction.ToString() + "/" + missionFlag_ObjectDestructionNeed.ToString();
			Destroy1.text = "Destroyed: " + temp;
			Destroy2.text = "Destroyed: " + temp;
		}
	}

	public void ZoomIn()
	{
		/// Анимация
		wc.weapons[wc.currentWeaponId].animator.SetTrigger("ZoomIn");
	}
	/// <summary>
	/// Ивент для анимации, включение UI
	/// </summary>
	public void ZoomTimerIn()
	{
		Camera.main.fieldOfView = (cameraZoomValue);
		// Saves the mask before the Weapon layer bit is cleared, so ZoomOut can restore it
		// exactly.
		oldMask = Camera.main.cullingMask;
		// Hides the Weapon layer so the gun model does not cover the scope view.
		Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("Weapon"));

		zoomUI.SetActive(true);
	}

	public void ZoomOut()
	{
		wc.weapons[wc.currentWeaponId].weaponObject.gameObject.SetActive((true));
		Camera.main.fieldOfView = (cameraNormalValue);
		wc.weapons[wc.currentWeaponId].animator.SetTrigger("ZoomOut");

		zoomUI.SetActive(false);
		// Restores the mask saved in ZoomTimerIn; calling ZoomOut without a prior ZoomTimerIn
		// applies whatever oldMask last held.
		Camera.main.cullingMask = oldMask;
	}
	/// <summary>
	/// Смерть игрока
	/// </summary>
	public void Death()
	{
		isActive = false;
		Debug.LogWarning("YOU DIE!");

		GameObject.Find ("sndDie").GetComponent<AudioSource> ().Play ();

		/// выключаем контроллер
		StopAll();
		SendMessage("StopController");

		/// проигрыш
		Lose();
	}

	public void HideGameGUI()
	{
		GameObject.Find("Game").SetActive(false);
	}

	public void Win()
	{
	}
	
	public void Lose()
	{
        if (survive && PlayerPrefs.GetInt("maxkill", 0) < mission_Kills)
            PlayerPrefs.SetInt("maxkill", mission_Kills);

        isActive = false;
		Debug.LogWarning("YOU LOSE!");

		LANRIDORFlurry.Instance.pEndTimedEvent("Game Timed - Event");
        // The first loss offers revival; once ressurect is set, the next loss goes straight to the
        // lose screen.
        if (!ressurect)
        {
            GameController.Instance.ScreenRessurect.SetActive(true);
        }
        else
        {
            GameController.Instance.ScreenLose.SetActive(true);
            GBNHZshow.Instance.Show();
        }

        GameController.Instance.HideJOY();

        // Freezes time-scaled gameplay while the lose or revival screen is shown.
        Time.timeScale = 0.0F;
		SendMessage("StopController");
	}

	public void LoseAds()
	{
		PlayerPrefs.SetInt("LoseAds", 1);
	}

    /// <summary>
    /// опция восстановления игрока
    /// </summary>
    public void Ressurect(){
        // Set before anything else so a later loss skips the revival offer.
        ressurect = true;
        // Revives at 20% of max health: 150 gives 30, and the cast truncates the fraction.
        player.health = (int)(player.maxHealth * 0.2f);
        gameController.SetPause(true);
        gameController.ScreenLose.SetActive(false);
        gameController.ScreenRessurect.SetActive(false);
        gameController.GAME.SetActive(true);
        SendMessage("RunController");
    }

    /// <summary>
    /// Использование аптечки игроком
    /// </summary>
    public void Heal(){
        // Does nothing with no kits left; health is not capped at maxHealth here.
        if(player.hpCount > 0){
            wc.blinkerAnimator.SetTrigger("AddHealth");
            player.hpCount -=1;
            player.health += player.hpPower;
        }
    }

    /// <summary>
    /// Бросок бомбы
    /// </summary>
    public void Throwbomb(){
        // A bomb is thrown only while bCount is positive, so the count never goes below zero.
        if(bCount > 0){
            bCount -=1;
            wBomb.isActive = true;
            wBomb.FireType();
        }
    }

    /// <summary>
    /// Обновление количества аптечек
    /// </summary>
    public void UpdateHpCount(){
        hpCountText.text = string.Format("x{0}", player.hpCount);
    }

    /// <summary>
    /// Обновление количества бомб
    /// </summary>
    public void UpdateBombCount(){
        bombCountText.text = string.Format("x{0}", bCount);
    }

	public void StopAll()
	{
	}

	public void StartAll()
	{
	}
}
