// Stand-in for the first-person HUD package's pain HUD: a red flash that grows with the damage
// taken and fades away.
using UnityEngine;

public class vp_PainHUD : MonoBehaviour
{
    public float flash;
    public float damageToFlash = 0.01f;
    public float fadeSpeed = 1f;

    public void OnMessage_HUDDamageFlash(vp_DamageInfo info)
    {
        flash = Mathf.Clamp(flash + info.Damage * damageToFlash, 0, 1);
    }

    void Update()
    {
        flash = Mathf.Clamp(flash - fadeSpeed * Time.deltaTime, 0, 1);
    }
}
