/// <summary>
/// How a weapon fires: a raycast, a sphere cast or a thrown projectile.
/// </summary>
public enum WeaponFireType
{
    usual,
    shotgun,
    grenede
}
