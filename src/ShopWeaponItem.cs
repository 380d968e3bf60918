/*
 * Shows one weapon in the shop and handles buying it, selecting it and buying its ammo. Init fills
 * the texts and picks which one of the three buttons is visible from isbuy and isSelect. Buy sends
 * a click to BuyWeapon or BuyBullet depending on isbuy. Each purchase takes the cost from both
 * PlayerController money and Shop money, then asks Shop to refresh and to save or regenerate the
 * selected weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopWeaponItem : MonoBehaviour {

    public Image imageWeapon;
    public float weaponCost;
    public Text weaponCostText;


    public int bulletcount;
    public float bulletCost;
    public Text bulletCostText;
    public Text bulletText;

    public bool isbuy;
    public bool isSelect;

    public GameObject btnWeapon;
    public GameObject btnBullet;
    public GameObject btnSelect;

    public Weapon ws;

    public Image fon;

    public Color fonActive;
    public Color fonInActive;

    public Text Name;
    //------------------------------UI
    public void Init() {
        bulletCostText.text = bulletCost.ToString();
        // Shows spare ammo as magazine size times spare magazines, for example 30 × 3 = 90; the
        // loaded magazine is not counted.
        bulletText.text = (ws.bulletsMagSize* ws.bulletsMag ).ToString();
        weaponCostText.text = weaponCost.ToString();

        if (!isbuy) { // показывать кнопку купить оружие
            btnBullet.SetActive(false);
            btnWeapon.SetActive(true);
            btnSelect.SetActive(false);
        } else { // активировать кнопку "купить пули"
            if (isSelect) {
                btnBullet.SetActive(true);
                btnWeapon.SetActive(false);
                btnSelect.SetActive(false);
            } else {
                btnSelect.SetActive(true);
                btnBullet.SetActive(false);
                btnWeapon.SetActive(false);
            }
        }
        // The background tint shows whether the weapon price is affordable, even after the weapon
        // is bought.
        if (PlayerController.Instance.money >= weaponCost) {
            fon.color = fonActive;
        } else {
            fon.color = fonInActive;
        }
    }
    //---------------------------- click
    public void Buy() {
        if (isbuy) {
            BuyBullet();
        } else
            BuyWeapon();
    }
    public void Select() {
        isSelect = true;
        Init();
        Shop.Instance.SaveWeapon();
    }
    //------
    public void BuyWeapon() {
        if (weaponCost <= PlayerController.Instance.money) {
            // The int cast drops any fraction of weaponCost, so 99.9 deducts 99.
            PlayerController.Instance.money -= (int)weaponCost;
            isbuy = true;
            isSelect = true;
            btnBullet.SetActive(true);
            btnWeapon.SetActive(false);

            Shop.Instance.money -= (int)weaponCost;
            Shop.Instance.CheckMoney();
            Shop.Instance.SaveWeapon();
            GBNHZshow.Instance.Show();
        }
    }
    public void BuyBullet() {
        if (bulletCost <= PlayerController.Instance.money) {
            // One purchase adds one spare magazine of bulletsMagSize rounds.
            ws.bulletsMag++;
            bulletText.text = (ws.bulletsMagSize* ws.bulletsMag).ToString();
            PlayerController.Instance.money -= (int)bulletCost;

            Shop.Instance.money -= (int)bulletCost;
            Shop.Instance.CheckMoney();
            Shop.Instance.GenSelectedWeapon();
        }
    }
}
