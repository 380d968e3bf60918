/*
 * Explodes a projectile after delay seconds, or on touching an Enemy when isBullet is set. The
 * explosion spawns an effect and a sound, then damages every target within radius, with damage
 * falling off linearly. It hits enemies when byPlayer is set and Player objects otherwise. The
 * object destroys itself afterwards.
 */
using UnityEngine;
using System.Collections;

public class WGranade : MonoBehaviour {
    public GameObject postEffect;
    public float delay;
    public float radius;
    public float energy;
    public bool isBullet;
    public GameObject explSnd;
    public bool byPlayer;

    void Start() {
        StartCoroutine("Action");
    }
    IEnumerator Action() {
        yield return new WaitForSeconds(delay);
        Explossion();
    }
    void Explossion() {
        Instantiate(postEffect, transform.position, Quaternion.Euler(Vector3.zero));
        Instantiate(explSnd, transform.position, Quaternion.Euler(Vector3.zero));

        if (byPlayer) {
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject g in enemies) {
                float dist = Vector3.Distance(transform.position, g.transform.position);
                if (dist < radius) {
                    // Damage falls off linearly with distance: radius 5, energy 10 and a target at
                    // 2 units give (5 - 2) × 10 = 30; at 4.95 units the result truncates to 0.
                    int val = (int)((radius - dist) * energy);
                    AlligatorBot a = g.GetComponent<AlligatorBot>();
                    if (a != null) {
                        a.GetHit(val);
                    } else {
                        Debug.Log("<color=red><b>Gameobject " + g.name + " have no AlligatorBot components</b></color>");
                    }
                }
            }
        } else {
            GameObject[] p = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject g in p) {
                float dist = Vector3.Distance(transform.position, g.transform.position);
                if (dist < radius) {
                    int val = (int)((radius - dist) * energy); //energy - создаем урон
                    g.GetComponent<Player>().GetDamage(val);
                }
            }
        }//hit to player
        // Destroying the object also ends the pending Action coroutine, which runs on this object.
        Destroy(gameObject);
    }


    void OnCollisionEnter(Collision col) {
        if (isBullet && col.collider.CompareTag("Enemy")) {
            Explossion();
        }
    }
}
