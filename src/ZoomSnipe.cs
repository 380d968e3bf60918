/*
 * Button handlers that pass zoom in and zoom out to PlayerController.
 */
using UnityEngine;

public class ZoomSnipe : MonoBehaviour {

    public void ZoomIn() {
        PlayerController.Instance.ZoomTimerIn();
    }
    public void ZoomOut() {
        PlayerController.Instance.ZoomOut();
        // Clearing the ZoomOut trigger keeps it from firing on the animator later.
        PlayerController.Instance.wc
            .weapons[PlayerController.Instance.wc.currentWeaponId].animator
            .ResetTrigger("ZoomOut");
    }
}
