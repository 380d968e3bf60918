/*
 * Weapon pickup: on player contact, if the weapon at index weapon is inactive, it activates that
 * weapon and its shop entry, adds a magazine, enables firing, then destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gunUP : MonoBehaviour
{
    public GameObject[] Weaponsmag;
    public GameObject[] Weaponsmagshop;
    public int weapon;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag== "Player")
        {

            // An already active weapon leaves the pickup in place.
            if (Weaponsmag[weapon].activeSelf == false)
            {
                Weaponsmag[weapon].SetActive(true);
                Weaponsmagshop[weapon].SetActive(true);
                GameObject controller = GameObject.Find("FPSController");
                WeaponController weaponController = controller.GetComponent<WeaponController>();
                // Controller slots sit one past these arrays, so weapon 0 updates weapons[1].
                weaponController.weapons[weapon +1].bulletsMag++;
                weaponController.weapons[weapon + 1].canFire = true;
                Destroy(gameObject);
                
            }


        }
        
        
    }
}
