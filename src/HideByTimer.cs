/*
 * Hides its object timer seconds after each enable, using unscaled time so the countdown still
 * runs while timeScale is 0.
 */
using UnityEngine;

public class HideByTimer : MonoBehaviour
{
    public float timer = 1;
    float t;
    void OnEnable()
    {
        t = timer;
    }

    void Update()
    {
        if (t >= 0)
        {
            t -= Time.unscaledDeltaTime;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
