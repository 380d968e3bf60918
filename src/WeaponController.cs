/*
 * Holds one character's weapons and passes input to the current one. While isFire is set, Update
 * calls the current Weapon's Fire every frame, and that Weapon's canFire limits the real fire
 * rate. The switching methods activate exactly one weapon by index. For the player they also hand
 * its animator to CharacterAnimator, show the zoom button when that animator has a ZoomIn
 * parameter, and reset the PlayerController ammo timer. Bots aim the arm with ArtTo; the player's
 * arm copies armRotator every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class WeaponController : MonoBehaviour {
    public bool isBot;
    public Weapon[] weapons;
    public int defaultWeaponId;
    public Transform arm;
    public Transform armRotator;
    public int currentWeaponId;
    public bool isFire;
    public GameObject blood;
    public GameObject fireFlare;
    public Animator blinkerAnimator;
    void Awake() {
    }
    void Start() {
        
    }
    /// <summary>
    /// Weapons read blood, fireFlare and blinkerAnimator through wp, so this must run before they
    /// fire.
    /// </summary>
    public void SetWeaponControllerToWeapons() {
        foreach (Weapon w in weapons) {
            w.wp = this;
        }
    }
    void Update() {
        if (isFire) {
            Fire();
        }
        if (!isBot) {
            arm.rotation = armRotator.transform.rotation;
        }
    }

    public void SetFire(bool on) {
        isFire = on;
    }
    public void Fire() {
        weapons[currentWeaponId].Fire();
    }

    public void ArtTo(Vector3 target) {
        // After LookAt only pitch and yaw are kept, and roll is forced to 0.
        arm.LookAt(target);
        float x = arm.rotation.eulerAngles.x;
        float y = arm.rotation.eulerAngles.y;
        arm.rotation = Quaternion.Euler(new Vector3(x, y, 0));
    }

    public void ChangeWeaponTo(int id) {
        if (!isBot) {
            // The player's previous weapon animator is hidden before the new one is shown.
            weapons[currentWeaponId].animator.gameObject.SetActive(false);
        }
        for (int i = 0; i < weapons.Length; i++) {
            if (i == id) {
                weapons[i].SetActive(true);
                currentWeaponId = id;
            } else {
                weapons[i].SetActive(false);
            }
        }

        if (!isBot) {
            FindObjectOfType<CharacterAnimator>().currentAnimator = weapons[id].animator;
            weapons[id].animator.gameObject.SetActive(true);

            // When the loop ends, the button is shown only if some parameter is named ZoomIn; each
            // earlier mismatch just hides it again.
            foreach (AnimatorControllerParameter param in weapons[currentWeaponId].animator.parameters) {
                PlayerController.Instance.btnZoom.SetActive(false);
                        if(param.name == "ZoomIn") {
                            PlayerController.Instance.btnZoom.SetActive(true);
                            break;
                        }
            }
        }
        FindObjectOfType<PlayerController>().timer_Ammo = 0f;
    }

    public void ChangeWeaponToZERO() // Пушки нет !
    {
        for (int i = 0; i < weapons.Length; i++) {
            weapons[i].SetActive(false);
        }
    }
    public void ChangeWeaponToNext() {
        // For the player this only fires the Hide animation trigger; bots switch at once through
        // TurnOn.
        if (!isBot) {
            weapons[currentWeaponId].animator.SetTrigger("Hide");
        } else {
            TurnOn();
        }
    }
    public void TurnOn() {
        int next = currentWeaponId + 1;
        // Wraps around: with three weapons and current index 2, the next index is 0.
        if (next >= weapons.Length)
            next = 0;

        for (int i = 0; i < weapons.Length; i++) {
            if (i == next) {
                weapons[i].SetActive(true);
                currentWeaponId = next;
            } else {
                weapons[i].SetActive(false);
            }
        }

        if (!isBot) {
            FindObjectOfType<CharacterAnimator>().currentAnimator = weapons[next].animator;
            weapons[next].animator.gameObject.SetActive(true);

            foreach (AnimatorControllerParameter param in weapons[currentWeaponId].animator.parameters) {
                PlayerController.Instance.btnZoom.SetActive(false);
                if (param.name == "ZoomIn") {
                    PlayerController.Instance.btnZoom.SetActive(true);
                    break;
                }
            }
        }

        FindObjectOfType<PlayerController>().timer_Ammo = 0f;

    }

    public void SetWeaponAtNull() //Обнуление всех пушек
    {
        for (int i = 0; i < weapons.Length; i++) {
            // Hides each model and animator object and clears each active flag, leaving
            // currentWeaponId unchanged.
            weapons[i].weaponObject.SetActive(false);
            weapons[i].animator.gameObject.SetActive(false);
            weapons[i].SetActive(false);
        }

    }

    public void FixWeapon()
    {
        for (int i = 0; i < weapons.Length; i++) {
            
            weapons[i].WeaponFix();
        }
    }

    public void ReloadCurrentWeapon() {
        // Emptying the magazine first means WeaponFix refills it from a spare magazine at once,
        // dropping any rounds that were left.
        weapons[currentWeaponId].bulletsInMag = 0;
        weapons[currentWeaponId].animator.SetTrigger("Reload");

        weapons[currentWeaponId].WeaponFix();

        // The fire and reload buttons ignore touches for rechargeDelay seconds after the reload.
        StartCoroutine(ActivateButtonsAfterDelay(weapons[currentWeaponId].rechargeDelay));



    }

    IEnumerator ActivateButtonsAfterDelay(float delay) {
        GameController.Instance.rechargeButton.GetComponent<Image>().raycastTarget = false;
        GameController.Instance.fireButton.GetComponent<Image>().raycastTarget = false;

        yield return new WaitForSeconds(delay);

        GameController.Instance.rechargeButton.GetComponent<Image>().raycastTarget = true;
        GameController.Instance.fireButton.GetComponent<Image>().raycastTarget = true;
    }



}
