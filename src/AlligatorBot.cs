/*
 * Each frame it picks the nearest girl still in the shared list, faces her and walks toward her
 * until she is within reach, then hits her GirlBot once per biteDelay; when its health drops to
 * zero or below it stops and reports its death to GameController.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An alligator that goes for the nearest girl still alive and bites her once per biteDelay.
/// </summary>
public class AlligatorBot : MonoBehaviour
{
    public float health = 100;
    public float speed = 4;
    public float biteDamage = 25;
    public float biteDelay = 1;
    public float reach = 1.5f;

    // The GameController's own list, so girls that died are already gone from it.
    public List<Transform> girls;

    private float biteTimer;
    private bool isDead;

    void Update()
    {
        if (isDead || girls == null)
        {
            return;
        }

        Transform target = null;
        foreach (Transform girl in girls)
        {
            if (girl != null && (target == null ||
                Vector3.Distance(transform.position, girl.position) < Vector3.Distance(transform.position, target.position)))
            {
                target = girl;
            }
        }
        if (target == null)
        {
            return;
        }

        // biteTimer starts at 0 and keeps falling while the alligator walks, so the first bite
        // lands on arrival, and later bites wait at least biteDelay seconds.
        biteTimer -= Time.deltaTime;
        transform.LookAt(target.position);
        if (Vector3.Distance(transform.position, target.position) > reach)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }
        else if (biteTimer <= 0)
        {
            biteTimer = biteDelay;
            target.GetComponent<GirlBot>().GetHit(biteDamage);
        }
    }

    public void GetHit(float damage)
    {
        // isDead also stops Update, so OnAlligatorDeath runs only once and a dead alligator
        // neither moves nor bites.
        if (isDead)
        {
            return;
        }

        health -= damage;
        if (health <= 0)
        {
            isDead = true;
            GameController.Instance.OnAlligatorDeath(this);
        }
    }
}
