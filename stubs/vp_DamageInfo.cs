// Stand-in for the first-person HUD package's damage info: what hit the player, and how hard.
using UnityEngine;

public class vp_DamageInfo
{
    public float Damage;
    public Transform Source;

    public vp_DamageInfo(float damage, Transform source)
    {
        Damage = damage;
        Source = source;
    }
}
