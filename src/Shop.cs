/*
 * Builds a weapon shop out of five groups of inspector arrays (pistol, shotgun, PP, rifle, sniper
 * rifle), merges them into weaponStats at Start and restores bought flags and magazine counts from
 * PlayerPrefs. It shows one group at a time as ShopWeaponItem rows under parentInstance.
 * SaveWeapon copies the row flags back and counts saves, and CheckCount locks the unselected rows
 * after more than one save. GenSelectedWeapon previews the loadout, and CloseShop hands the same
 * loadout to the WeaponController and then applies stats and boosters to the player. Open must run
 * before CloseShop, because CloseShop uses the controller that Open stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Shop : MonoBehaviour
    {
        private static Shop _instance;
        public string[] weaponName; //Массив с названиями, которые будут присваиваться прыгающему оружию.
        public Image[] btnImg;
        public Text[] btnTxt;
        public Text[] btnTxt2;
        public int[] mags; //количество патронов в магазах оружия, которые будут выдаваться игроку на прыгающем оружии
        public int[] price; //Массив цен, которые будут присваиваться прыгающему оружию.
        public int money; //сколько денег нужно отнять после траты
        private WeaponController wc;

        /// <summary>
        /// Each group holds one entry per weapon, matched by index, so every array in a group must
        /// be at least as long as its names array.
        /// </summary>
        [Header("Параметры оружия: Пистолет")]
        public string[] namePistol;
        public int[] pricePistol;
        public int[] priceBulletPistol;
        public Sprite[] imagePistol;
        public Weapon[] weaponsPistol;
        
        [Header("Параметры оружия: Дробовик")]
        public string[] nameShotGun;
        public int[] priceShotGun;
        public int[] priceBulletShotGun;
        public Sprite[] imageShotGun;
        public Weapon[] weaponsShotGun;
        
        [Header("Параметры оружия: ПП")] 
        public string[] namePP;
        public int[] pricePP;
        public int[] priceBulletPP;
        public Sprite[] imagePP;
        public Weapon[] weaponsPP;
        
        [Header("Параметры оружия: Автомат")] 
        public string[] nameRifle;
        public int[] priceRifle;
        public int[] priceBulletRifle;
        public Sprite[] imageRifle;
        public Weapon[] weaponsRifle;
        
        [Header("Параметры оружия: Снайперские Винтовки")] 
        public string[] nameSRifle;
        public int[] priceSRifle;
        public int[] priceSBulletRifle;
        public Sprite[] imageSRifle;
        public Weapon[] weaponsSRifle;

        /// <summary>
        /// Finds the first Shop in the scene once and caches it. It returns null if there is none.
        /// </summary>
        public static Shop Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<Shop>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The rows currently instantiated for the category in currentWeaponsID.
        /// </summary>
        public List<ShopWeaponItem> weapons;
        /// <summary>
        /// Replaced by GenWeaponClass at Start, so any values set in the inspector are lost.
        /// Indices 0 to 4 follow the header groups in order.
        /// </summary>
        public WeaponShopStats[] weaponStats;
        public int currentWeaponsID;
        public GameObject parentInstance;
        public GameObject weaponPrefab;
        /// <summary>
        /// Incremented by each SaveWeapon and reset by Clear. CheckCount locks the rows once it
        /// exceeds 1.
        /// </summary>
        public int countBuy;
        public int countbuyAds;
        public float timedelay;
        
        
        [SerializeField][Header("Параметры игрока")]public ShopStats[] shopStats;
        public ShopBooster[] shopBoosters;
        /// <summary>
        /// Loadout preview slots. Slots past the collected weapons are blanked.
        /// </summary>
        public ShopWeaponItem[] selectedWeapon;
        
        
        private int[] indexOwnWeapon=new int[2];
        public void Start()
        {
            // The default is 30 when "AdsTime" was never saved.
            timedelay=PlayerPrefs.GetFloat("AdsTime",30);
            // GenWeaponClass must run first, because the other two calls read weaponStats.
            GenWeaponClass();
            GenWeaponList(0);
            GenSelectedWeapon();
        }

        public void Open()
        {
            // Stored here for CloseShop, which fails if Open was never called.
            wc = PlayerController.Instance.wc;
            GetShopPrefs();
        }

        public void GenSelectedWeapon()
        {
            // Picks the first two selected weapons, scanning categories in order 0 to 4. The count
            // check before each pass stops at two in total. For example, with shotgun 1 and rifles
            // 0 and 2 selected, only shotgun 1 and rifle 0 are taken.
            List<Weapon> temp=new List<Weapon>();
            
            for (int i = 0; i < weaponStats.Length; i++)
            {
                int j = 0;
                for (int a=0;a<2;a++)
                {
                    if (temp.Count < 2)
                    {
                        while (j < weaponStats[i].weapons.Length)
                        {
                            if (weaponStats[i].isSelect[j])
                            {
                                temp.Add(weaponStats[i].weapons[j]);
                                temp[temp.Count - 1].weaponImage = weaponStats[i].images[j];
                                temp[temp.Count - 1].weaponName = weaponStats[i].names[j];
                                // Moves past the weapon just added so the second pass over the
                                // same category continues after it.
                                j += 1;
                                break;
                            }
                            j++;
                        }
                    }
                }
            }
            // The first pistol is always appended with 50 magazines. This changes the shared
            // Weapon object in weaponStats itself, not a copy.
            weaponStats[0].weapons[0].bulletsMag = 50;
            temp.Add(weaponStats[0].weapons[0]);
            temp[temp.Count - 1].weaponImage = weaponStats[0].images[0];
            temp[temp.Count - 1].weaponName = weaponStats[0].names[0];

            for (int i = 0; i < selectedWeapon.Length; i++)
            {
                if (i < temp.Count)
                {
                    selectedWeapon[i].imageWeapon.color=new Color(1,1,1,1);
                    selectedWeapon[i].imageWeapon.sprite=temp[i].weaponImage;
                    // Shows total rounds, for example a magazine size of 30 with 4 magazines
                    // displays "120".
                    selectedWeapon[i].bulletText.text = (temp[i].bulletsMagSize * temp[i].bulletsMag).ToString();
                    selectedWeapon[i].btnBullet.SetActive(true);
                    selectedWeapon[i].Name.text = temp[i].weaponName;
                }
                else
                {
                    selectedWeapon[i].imageWeapon.color=new Color(0,0,0,0);
                    selectedWeapon[i].bulletText.text = string.Empty;
                    selectedWeapon[i].Name.text = string.Empty;
                    selectedWeapon[i].btnBullet.SetActive(false);
                }
            }
        }
        public void GenWeaponClass()
        {
            // The arrays below are assigned by reference, so weaponStats and the inspector fields
            // share the same array objects.
            weaponStats=new WeaponShopStats[5];
            for (int i = 0; i < weaponStats.Length; i++)
            {
                weaponStats[i]=new WeaponShopStats();
            }
            
            weaponStats[0].prices = pricePistol;
            weaponStats[1].prices = priceShotGun;
            weaponStats[2].prices = pricePP;
            weaponStats[3].prices = priceRifle;
            weaponStats[4].prices = priceSRifle;
            
            
            weaponStats[0].pricesBullet = priceBulletPistol;
            weaponStats[1].pricesBullet = priceBulletShotGun;
            weaponStats[2].pricesBullet = priceBulletPP;
            weaponStats[3].pricesBullet = priceBulletRifle;
            weaponStats[4].pricesBullet = priceSBulletRifle;
            
            weaponStats[0].images = imagePistol;
            weaponStats[1].images = imageShotGun;
            weaponStats[2].images = imagePP;
            weaponStats[3].images = imageRifle;
            weaponStats[4].images = imageSRifle;
            
            weaponStats[0].weapons = weaponsPistol;
            weaponStats[1].weapons = weaponsShotGun;
            weaponStats[2].weapons = weaponsPP;
            weaponStats[3].weapons = weaponsRifle;
            weaponStats[4].weapons = weaponsSRifle;

            weaponStats[0].names = namePistol;
            weaponStats[1].names = nameShotGun;
            weaponStats[2].names = namePP;
            weaponStats[3].names = nameRifle;
            weaponStats[4].names = nameSRifle;
            
            // Bought and selected flags are sized by the names arrays. Selections are never
            // loaded, so they start empty on each Start.
            weaponStats[0].isbuy = new bool[namePistol.Length];
            weaponStats[1].isbuy = new bool[nameShotGun.Length];
            weaponStats[2].isbuy = new bool[namePP.Length];
            weaponStats[3].isbuy = new bool[nameRifle.Length];
            weaponStats[4].isbuy = new bool[nameSRifle.Length];
            
            
            weaponStats[0].isSelect = new bool[namePistol.Length];
            weaponStats[1].isSelect = new bool[nameShotGun.Length];
            weaponStats[2].isSelect = new bool[namePP.Length];
            weaponStats[3].isSelect = new bool[nameRifle.Length];
            weaponStats[4].isSelect = new bool[nameSRifle.Length];

            for (int i = 0; i < weaponStats.Length; i++)
            {
                for (int j = 0; j < weaponStats[i].isbuy.Length; j++)
                {
                    // Keys join the category and weapon index, for example category 2 weapon 3
                    // gives "Wbuy23". The stored 0 or 1 becomes a bool. The category is always a
                    // single digit, so keys do not collide.
                    weaponStats[i].isbuy[j]=Convert.ToBoolean(PlayerPrefs.GetInt("Wbuy" + i + j, 0));
                    // Overwrites each weapon's magazine count with the saved value, or 0 if none
                    // was saved.
                    weaponStats[i].weapons[j].bulletsMag=PlayerPrefs.GetInt("WBbuy"+ i + j,0);
                }
            }
        }

        public void GetShopPrefs()
        {
            for (int i = 0; i < shopStats.Length; i++)
            {
                shopStats[i].slider.value = PlayerPrefs.GetInt("StatValue"+i,0);
                // The inspector price and name are the defaults, so a saved name replaces the one
                // GetStat searches for.
                shopStats[i].price = PlayerPrefs.GetInt("StatPrice"+i,shopStats[i].price);
                shopStats[i].name = PlayerPrefs.GetString("StatName"+i,shopStats[i].name);
                
                // Init runs after loading so the UI shows the restored values.
                shopStats[i].Init();
            }

            for(int i=0;i<shopBoosters.Length;i++)
            {
                // Saved booster counts replace the inspector counts.
                shopBoosters[i].count = PlayerPrefs.GetInt("booster" + i, 0);
                shopBoosters[i].Init();
            }
        }

        public void SaveShopPrefs()
        {
            for (int i = 0; i < shopStats.Length; i++)
            {
                // The slider value is truncated to an int when stored.
                PlayerPrefs.SetInt("StatValue"+i,(int)shopStats[i].slider.value);
                PlayerPrefs.SetInt("StatPrice"+i,shopStats[i].price);
                PlayerPrefs.SetString("StatName" + i, shopStats[i].name);
            }
        }

        public ShopStats GetStat(string name)
        {
            for (int i = 0; i < shopStats.Length; i++)
            {
                // The match is exact and case sensitive. If nothing matches, null is returned and
                // the callers in SetStats would throw.
                if (shopStats[i].name == name)
                {
                    return shopStats[i];
                }
            }
            return null;
        }
        public ShopBooster GetBooster(string name)
        {
            for (int i = 0; i < shopBoosters.Length; i++)
            {
                if (shopBoosters[i].name == name)
                {
                    return shopBoosters[i];
                }
            }
            return null;
        }
        
        //Установка статистики игрока
        public void SetStats()
        {
            // Each stat point adds 100, so slider 3 gives a maxHealth of 800 and full health.
            PlayerController.Instance.player.maxHealth = 500 + (int)GetStat("Health").slider.value * 100;
            PlayerController.Instance.player.health = PlayerController.Instance.player.maxHealth;
            PlayerController.Instance.player.maxArmorHealth = 100;
            // Slider 2 gives an armorValue of 15. maxArmorHealth is reset to 100 here, so
            // SetBooster must run afterwards.
            PlayerController.Instance.player.armorValue = 5 + (int)GetStat("Armor").slider.value * 5;
            PlayerController.Instance.player.armorHealth = PlayerController.Instance.player.maxArmorHealth;
            // This is integer division, so slider 3 adds 1 and gives a speed of 3, while slider 1
            // adds nothing.
            PlayerController.Instance.player.speed = 2 + (int)GetStat("Speed").slider.value / 2;
        }

        public void SetBooster()
        {
            // Adds the booster count on top of the 100 set by SetStats.
            PlayerController.Instance.player.maxArmorHealth += GetBooster("Armor").count;
            PlayerController.Instance.player.armorHealth = PlayerController.Instance.player.maxArmorHealth;
            
            PlayerController.Instance.bCount+=GetBooster("Granede").count;
            PlayerController.Instance.player.damageMulti = 1;
            // The multiplier becomes 2 times the count: 1 booster gives 2, 3 give 6. With 0
            // boosters it becomes 0, which the next check turns back into 1.
            PlayerController.Instance.player.damageMulti *= 2 * GetBooster("x2").count;
            if(PlayerController.Instance.player.damageMulti==0){
                PlayerController.Instance.player.damageMulti = 1;
            }
        }
        
        //Дать вознаграждение 500 монет
        public void GiveMeMoney()
        {
            FindObjectOfType<PlayerController>().money += 500;
        }
        
        //Генерация нового списка
        public void GenWeaponList(int ID)
        {
            // Old rows are destroyed and the list is emptied before rebuilding. Destroy removes
            // the objects at the end of the frame.
            currentWeaponsID = ID;
            for (int i = 0; i < weapons.Count; i++)
            {
                Destroy(weapons[i].gameObject);
            }
            weapons.Clear();
            
            // One row per sprite in the category. The prices, flags, names and weapons are all
            // read with the same index.
            for (int i = 0; i < weaponStats[currentWeaponsID].images.Length; i++)
            {
                GameObject temp = Instantiate(weaponPrefab);
                ShopWeaponItem tempw = temp.GetComponent<ShopWeaponItem>();
                // Parenting under a scaled UI parent can change the local scale, so it is set back
                // to 1.
                tempw.gameObject.transform.parent = parentInstance.transform;
                tempw.gameObject.transform.localScale = new Vector3(1, 1, 1);
                tempw.weaponCost = weaponStats[currentWeaponsID].prices[i];
                tempw.imageWeapon.sprite = weaponStats[currentWeaponsID].images[i];
                tempw.bulletCost = weaponStats[currentWeaponsID].pricesBullet[i];
                tempw.isbuy = weaponStats[currentWeaponsID].isbuy[i];
                tempw.Name.text = weaponStats[currentWeaponsID].names[i];
                tempw.ws = weaponStats[currentWeaponsID].weapons[i];
                tempw.isSelect = weaponStats[currentWeaponsID].isSelect[i];
                weapons.Add(tempw);
                // Init is called only after every field has been filled in.
                tempw.Init();
            }
            
            // The first pistol row is hidden because that weapon is always added to the loadout.
            if (currentWeaponsID == 0)
            {
                weapons[0].gameObject.SetActive(false);
            }
            // Applies the current lock state to the new rows.
            CheckCount();
        }

        /// <summary>
        /// Called from Update every frame, so the stat, booster and row visuals follow money
        /// changes.
        /// </summary>
        public void CheckMoney()
        {
            for (int i = 0; i < shopStats.Length; i++)
            {
                shopStats[i].Init();
            }
            
            for (int i = 0; i < shopBoosters.Length; i++)
            {
                shopBoosters[i].Init();       
            }
            
            for (int i = 0; i < weapons.Count; i++)
            {
                // A row not yet bought is compared with its weapon price, a bought row with its
                // ammo price. Either way, having at least the cost makes it active.
                if (!weapons[i].isbuy)
                {
                    if (PlayerController.Instance.money >= Instance.weapons[i].weaponCost)
                    {
                        weapons[i].fon.color = weapons[i].fonActive;
                    }
                    else
                    {
                        weapons[i].fon.color = weapons[i].fonInActive;
                    }
                }
                else
                {
                    if (PlayerController.Instance.money >= Instance.weapons[i].bulletCost)
                    {
                        weapons[i].fon.color = weapons[i].fonActive;
                    }
                    else
                    {
                        weapons[i].fon.color = weapons[i].fonInActive;
                    }
                }
            }
        }
        
        public void SaveWeapon()
        {
            // Writes back only the category on screen. Other categories keep their earlier flags.
            for (int i = 0; i < weapons.Count; i++)
            {
                weaponStats[currentWeaponsID].isbuy[i] = weapons[i].isbuy;
                weaponStats[currentWeaponsID].isSelect[i]=weapons[i].isSelect;
            }
            // Counts this save toward the lock in CheckCount before the preview and lock are
            // refreshed.
            countBuy += 1;
            GenSelectedWeapon();
            CheckCount();
        }
        
        public void Clear()
        {
            // New arrays drop every selection in all categories but keep the bought flags.
            weaponStats[0].isSelect = new bool[namePistol.Length];
            weaponStats[1].isSelect = new bool[nameShotGun.Length];
            weaponStats[2].isSelect = new bool[namePP.Length];
            weaponStats[3].isSelect = new bool[nameRifle.Length];
            weaponStats[4].isSelect = new bool[nameSRifle.Length];
            
            for (int i = 0; i < weapons.Count; i++)
            {
                weapons[i].isSelect = false;
                weapons[i].Init();
            }
            // With the count at 0, CheckCount makes the unselected rows clickable again.
            countBuy = 0;
            CheckCount();
            GenSelectedWeapon();
        }


        
        public void CheckCount()
        {
            // True after the second SaveWeapon since the last Clear. The unselected rows in the
            // visible category are then disabled and their buttons hidden.
            if (countBuy > 1)
            {
                for (int i = 0; i < weapons.Count; i++)
                {
                    // Reads the saved flags in weaponStats, not the live row state, so only saved
                    // selections stay usable.
                    if (!weaponStats[currentWeaponsID].isSelect[i])
                    {
                        weapons[i].GetComponent<Button>().interactable = false;
                        weapons[i].btnSelect.SetActive(false);
                        weapons[i].btnWeapon.SetActive(false);
                        weapons[i].btnBullet.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < weapons.Count; i++)
                {
                    if (!weaponStats[currentWeaponsID].isSelect[i])
                    {
                        weapons[i].GetComponent<Button>().interactable = true;
                    }
                }
            }
        }
        
        public void SaveAmmo()
        {
            for (int i = 0; i < weaponStats.Length; i++)
            {
                // Uses the same "Wbuy" and "WBbuy" keys that GenWeaponClass reads.
                for (int j = 0; j < weaponStats[i].isbuy.Length; j++)
                {
                    PlayerPrefs.SetInt("Wbuy"+i+j, Convert.ToInt32(weaponStats[i].isbuy[j]));
                    PlayerPrefs.SetInt("WBbuy"+i+j, weaponStats[i].weapons[j].bulletsMag);
                }
            }
            // Writes the grenade count to "booster1", the key GetShopPrefs reads for
            // shopBoosters[1].
            PlayerPrefs.SetInt("booster1",PlayerController.Instance.bCount);
        }

        private void OnDisable()
        {
            // Destroying an enabled object runs both this and OnDestroy, so the data is saved
            // twice.
            SaveAmmo();
        }

        private void OnDestroy()
        {
            SaveAmmo();
        }

        public void CloseShop()
        {
            wc.SetWeaponAtNull();
            // This two-slot array only sets the loop bound below. It is replaced before the
            // controller uses it.
            wc.weapons = new Weapon[2];
            List<Weapon>temp=new List<Weapon>();

            // Uses the same two-weapon selection as GenSelectedWeapon, but does not copy names.
            for (int i = 0; i < weaponStats.Length; i++)
            {
                int j = 0;
                for (int f=0;f<wc.weapons.Length;f++)
                {
                    if (temp.Count < 2)
                    {
                        while (j < weaponStats[i].weapons.Length)
                        {
                            if (weaponStats[i].isSelect[j])
                            {
                                temp.Add(weaponStats[i].weapons[j]);
                                temp[temp.Count - 1].weaponImage = weaponStats[i].images[j];
                                j += 1;
                                break;
                            }
                            j++;
                        }
                    }
                }
            }
            // With any selection, the loadout is the selected weapons plus the first pistol with
            // 50 magazines, and "BuyAny" is set. Otherwise the pistol alone is given.
            if (temp.Count > 0)
            {
                weaponStats[0].weapons[0].bulletsMag = 50;
                temp.Add(weaponStats[0].weapons[0]);
                temp[temp.Count - 1].weaponImage = weaponStats[0].images[0];
                wc.weapons = temp.ToArray();
                PlayerPrefs.SetInt("BuyAny",1);
            }
            else
            {
                wc.weapons = new Weapon[1];
                wc.weapons[0] = weaponsPistol[0];
                wc.weapons[0].weaponImage = imagePistol[0];
                wc.weapons[0].bulletsMag = 50;
            }
            wc.SetWeaponControllerToWeapons();
            // Equips slot 0, which is the first selected weapon, or the pistol when nothing was
            // selected.
            wc.ChangeWeaponTo(0);
            wc.FixWeapon();
            // Stats are saved before they are applied. SetBooster must follow SetStats, which
            // resets the armor maximum.
            SaveShopPrefs();
            SetStats();
            SetBooster();
            GameController.Instance.SetPause(true);
        }

        private void Update()
        {
            CheckMoney();
        }
        
    }
