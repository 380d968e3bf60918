using UnityEngine;

public class BotController : MonoBehaviour
{
    public bool isActive;

    private bool isDead;

    /// <summary>
    /// Player.Update calls this every frame while health is 0, so only the first call counts.
    /// </summary>
    public void Death()
    {
        if (isDead)
        {
            return;
        }
        isDead = true;

        PlayerController.Instance.mission_Kills++;
        PlayerController.Instance.UpdateMissionGUI();
        GameController.Instance.botNum--;
        Destroy(gameObject);
    }
}
