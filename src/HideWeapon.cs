/*
 * Hides the animator object of the player's current weapon, then calls TurnOn on the weapon
 * controller.
 */
using UnityEngine;

public class HideWeapon : MonoBehaviour
{
    public void HideThisWeapon()
    {
        PlayerController.Instance.wc.weapons[PlayerController.Instance.wc.currentWeaponId].animator.gameObject.SetActive(false);
        PlayerController.Instance.wc.TurnOn();
    }
}
