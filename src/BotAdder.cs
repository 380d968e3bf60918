/*
 * Makes a bot only when GameController allows one, then counts it in botNum.
 */
using UnityEngine;

public class BotAdder : MonoBehaviour
{
    public void MakeBotCheck()
    {
        if (GameController.Instance.CanMakeBot())
        {
            GameController.Instance.MakeBot();
            GameController.Instance.botNum++;
        }
    }
}
