/*
 * Holds health and armor for the player, bots, planes and tanks. Start sets their initial values,
 * scaled by the level for bots and tanks. GetDamage applies armor-reduced hits, and Update handles
 * health reaching zero by calling the right controller's Death or by exploding. SetActive passes
 * pause state to BotController or PlayerController.
 */
using UnityEngine;

public class Player : MonoBehaviour
{

    public bool isBot;
    public int health;
	
    public int maxHealth = 5000;
	
    public float armorHealth;
    public float maxArmorHealth;
    public float armorValue;
	
    public float speed;

    public int hpCount;
    public int hpPower;
    public int damageMulti;

    public vp_PainHUD painHud;

    public bool isTank;

    void Start()
    {
        if (isBot)
        {
            // At level 2 this gives maxHealth 80. The int Random.Range gives armorHealth 0 to 99
            // and armorValue 5 to 29.
            maxHealth = ((GameController.Instance.currentLevel + 1) * 10) + 50;
            health = 100;
            armorHealth = Random.Range(0, 100);

            armorValue = Random.Range(5, 30);
        }
        else
        {
            health = maxHealth;
            armorHealth = maxArmorHealth;
        }
        // This runs after the branch above, so tank values replace those: level 0 gives 125, level
        // 1 gives 250 (integer division).
        if (isTank)
        {
            maxHealth = ((500 * (GameController.Instance.currentLevel + 1)) / 4);
            health = ((500 * (GameController.Instance.currentLevel + 1)) / 4);
            armorHealth = Random.Range(0, 100);

            armorValue = Random.Range(20, 80);
        }
    }

    public void GetDamage(int damage)
    {
        // armorValue is a percent cut: damage 100 with armorValue 25 costs 75 health and 25
        // armorHealth. Once armorHealth goes below zero, both armor values become zero and later
        // hits land in full.
        health -= (damage - (int)(damage * (armorValue / 100.0f)));
        armorHealth -= (damage / 4);
        if (armorHealth < 0)
        {
            armorHealth = 0;
            armorValue = 0;
        }
    }

    public void GetDamage(int damage, Transform source)
    {
        health -= (damage - (int)(damage * (armorValue / 100.0f)));
        armorHealth -= (damage / 4);
        if (armorHealth < 0)
        {
            armorHealth = 0;
            armorValue = 0;
        }
        painHud.OnMessage_HUDDamageFlash(new vp_DamageInfo(damage, source));
    }

    // Update is called once per frame
    void Update()
    {
        if (isBot)
        {
            if (health <= 0)
            {
                health = 0;
                if (GetComponent<BotController>())
                {
                    GetComponent<BotController>().Death();
                }
                else
                {
                    // Without a BotController, the explosion is spawned only when a
                    // PlainController is present; the object is destroyed in either case.
                    if (GetComponent<PlainController>())
                        Instantiate(GetComponent<PlainController>().explosion, transform.position, transform.rotation);
                    Destroy(gameObject);
                }
            }
        }
        else
        {
            if (health <= 0)
            {
                health = 0;
                // Death fires only while the controller is active, so a player paused by
                // SetPause(false) is handled once play resumes.
                if (GetComponent<PlayerController>().isActive)
                {
                    GetComponent<PlayerController>().Death();
                }
            }
        }
    }

    public void SetActive(bool on)
    {
        if (isBot)
        {
            GetComponent<BotController>().isActive = on;
        }
        else
        {
            GetComponent<PlayerController>().isActive = on;
        }
    }
}
