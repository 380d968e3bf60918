using UnityEngine;

/// <summary>
/// A girl that walks from waypoint to waypoint until the alligators bite her to death.
/// </summary>
public class GirlBot : MonoBehaviour
{
    public Transform[] waypoints;
    public float Speed;
    public float armor;
    public float health = 100;

    private Transform target;
    private bool isDead;

    void Start()
    {
        NextWaypoint();
    }

    void Update()
    {
        if (isDead || target == null)
        {
            return;
        }

        transform.LookAt(target.position);
        transform.position = Vector3.MoveTowards(transform.position, target.position, Speed * Time.deltaTime);
        if ((transform.position - target.position).sqrMagnitude < 0.01f)
        {
            NextWaypoint();
        }
    }

    void NextWaypoint()
    {
        if (waypoints != null && waypoints.Length > 0)
        {
            target = waypoints[Random.Range(0, waypoints.Length)];
        }
    }

    /// <summary>
    /// armor is a percent, as in Player.GetDamage: 20 damage with 10 armor takes 18 health.
    /// </summary>
    public void GetHit(float damage)
    {
        if (isDead)
        {
            return;
        }

        health -= damage - damage * (armor / 100.0f);
        GameController.Instance.OnGirlHit(this);

        if (health <= 0)
        {
            health = 0;
            isDead = true;
            GameController.Instance.OnGirlDeath(this);
        }
    }
}
