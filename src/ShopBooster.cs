using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One booster offer. GetShopPrefs loads its count, and SetBooster reads it by name.
/// </summary>
public class ShopBooster: MonoBehaviour
{
    public string name;
    public Image icon;
    [SerializeField]private Text textCost;
    [SerializeField]private Text textCount;
    public int price;       //Цена
    public int priceUP;     //Увеличение цены
    public int count;       //Количество бустов 
    public int countDelay;  //Количество добавляемых бустов после покупки
    public int maxCount;    //Максимальное количество бустов
    public Image btnBuyImage; //Картинка кнопки покупки
    public Color activeColor; //Активный цвет для кнопки покупки
    public Color disableColor; //Не активный цвет для кнопки покупки
    public void Init()
    {
        textCost.text = price.ToString();
        textCount.text = string.Format("{0}/{1}", count, maxCount);
        CheckCanBuy();
    }
    //Проверка на возможность покупки
    public bool CheckCanBuy()
    {
        // At the cap the cost label becomes "Max" and buying is refused, while the button tint is
        // left unchanged.
        if (count >= maxCount)
        {
            textCost.text = "Max";
            return false;
        }
        // Needs strictly more money than the price, so holding exactly the price is not enough.
        if (PlayerController.Instance.money > price)
        {
            btnBuyImage.color = activeColor;
            return true;
        }
        btnBuyImage.color = disableColor;
        return false;
    }

    /// <summary>
    /// Each purchase adds countDelay boosters and raises the price by priceUP, so 100 with a
    /// priceUP of 50 costs 150 next time.
    /// </summary>
    public void BuyBoost()
    {
        if (CheckCanBuy())
        {
            PlayerPrefs.SetInt("BuyAny",1);
            PlayerController.Instance.money -= price;
            count += countDelay;
            price += priceUP;
            Init();
        }
    }
}
