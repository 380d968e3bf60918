/*
 * On contact with a Player-tagged collider, plays the sndHealthPack sound, adds addH to the
 * assigned player's health capped at maxHealth, and removes itself.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour
{
    public int addH;
    public Player player;
    public Transform pos;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            NearPlayer();
        }
    }

    void NearPlayer()
    {
        GameObject.Find("sndHealthPack").GetComponent<AudioSource>().Play();
        // Heals the Player set in the inspector, not the collider that entered.
        player.health += addH;
        if (player.health > player.maxHealth)
        {
            player.health = player.maxHealth;
        }
        Destroy(gameObject);

    }


}
