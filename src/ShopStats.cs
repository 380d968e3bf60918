/*
 * Drives one upgrade row in the shop. The slider shows the upgrade level and the text shows the
 * price. BuyUp spends PlayerController money to raise both the level and the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopStats : MonoBehaviour {
    //bullert or health
    public string name;

    public int price;
    public int priceUP;

    public Sprite images;

    public Slider slider;
    public Text costText;

    public GameObject btnBuy;
    public Text btnBuyText;
    public Image btnBuyImage;

    public Color activeColor;
    public Color disableColor;
    #region UI
    public void Init() {
        costText.text = price.ToString();
        CheckCanBuy();
    }
    #endregion
    #region
    public bool CheckCanBuy() {
        // At the slider maximum the button reads Max and no purchase is allowed; otherwise money
        // must be strictly greater than price.
        if (slider.value == slider.maxValue) {
            btnBuyText.text = "Max";
            return false;
        }
        btnBuyText.text = "Buy Up";

        if (PlayerController.Instance.money > price) {
            btnBuyImage.color = activeColor;
            return true;
        } else {
            btnBuyImage.color = disableColor;
            return false;
        }
    }
    //---------------------------------click
    public void BuyUp() {
        if (CheckCanBuy()) {
            PlayerController.Instance.money -= price;
            slider.value++;
            // Each purchase raises the next price by priceUP; for example 100 with priceUP 50
            // becomes 150.
            price += priceUP;
            Init();
        }
    }
    #endregion
}
