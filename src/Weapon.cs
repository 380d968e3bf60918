/*
 * Fires one weapon for the player or for a bot and tracks its ammo. Fire starts FireAction, which
 * plays sound and effects and calls FireType for the hit logic. After shootDelay it spends a round
 * and then either allows firing again or starts WeaponRecharge. bulletsInMag holds the loaded
 * rounds and bulletsMag the spare magazines; a reload moves one spare magazine into bulletsInMag.
 * FireType reads blood and flare objects through wp, so wp must be set first. Update spins the
 * minigun barrel, times out the flame effect and hides the flare.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour {

    public bool isBot;
    public bool hasSound;
    public bool isActive;
    public string weaponName;
    public Sprite weaponImage;
    public int energy;
    public int radius;
    public int range;
    public int bulletsInMag;
    public int bulletsMag;
    public int bulletsMagSize;
    public float shootDelay;
    public float rechargeDelay;
    public float damage = 1f;
    public bool isHaveReloadAnimation;
    /// <summary>
    /// Cleared for the length of each shot and through a reload; stays false once the magazine
    /// empties with no spare magazine left.
    /// </summary>
    public bool canFire = true;
    public GameObject weaponObject;
    public Animator animator;
    AudioSource sound;
    public AudioClip soundFire;
    public AudioClip soundRecharge;

    public int weaponType;
    public WeaponFireType weaponFireType;
    public float weaponGranade_force;
    public float weaponGranade_forceH;
    public float weaponGranade_rotation;
    public GameObject bulletPrefab;

    public bool isFlare;
    public WeaponController wp;
    /// <summary>
    /// Counted down once per frame in Update. Each hit resets it to 10, so the flare stays about
    /// ten frames after the last hit.
    /// </summary>
    int flareTime;

    public float OFFSET; //точность стрельбы (универсально)

    public bool recharging; //сработает для ИИ

    public bool isMiniGun;
    public Transform MiniGun_gun;
    public float MiniGun_speed;
    /// <summary>
    /// Spin speed in degrees per frame. Each shot adds 1.75, and every frame multiplies it by 0.985
    /// and caps it at MiniGun_speed.
    /// </summary>
    float minigunSpin;
    //-------------------------огнемет

    public bool fireBall;
    public GameObject fireP;
    float flameTime = .1f;
    float flameTimeLeft;
    //-------------------------огнемет
    //-------------------------snipe
    [Header("SniperBeaM")]
    public bool useSnipe;
    public Transform sniperBeam;
    public Transform sniperMuzzle;
    public Transform sniperImpact;
    public ParticleSystem[] ShellParticles;

    //Bullet != Granede
    // energy = ДАМАГ
    void Start() {
        sound = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Switches the firing permission (isActive) and the visible model together.
    /// </summary>
    public void SetActive(bool on) {
        if (on) {
            isActive = true;
        } else {
            isActive = false;
        }
        weaponObject.SetActive(on);
    }

    public void Fire() { //вызываем из WeaponController
        // Calls that arrive while a shot or reload is in progress are dropped, so holding fire
        // shoots once per shootDelay.
        if (isActive && canFire)
            StartCoroutine("FireAction");
    }
    IEnumerator FireAction() {

        if (!isBot) {
            Debug.Log("playerShoot");
        }
        // With an empty magazine the coroutine ends without firing and does not start a reload.
        if (bulletsInMag > 0) {
            canFire = false;

            if (fireBall) {
                flameTimeLeft = flameTime;
                fireP.transform.Rotate(0, 0, Random.Range(0, 180));
                fireP.SetActive(true);
            }

            if (hasSound) {//PlaySound
                // The clip is swapped only when it differs, so repeated shots replay the fire clip
                // that is already loaded.
                if (sound.clip.name != soundFire.name) {
                    sound.clip = soundFire;
                }
                sound.Play();
            }
            FireType();
            yield return new WaitForSeconds(shootDelay); //задержка пока выстрел завершается

            // The round is spent after the delay, so the last shot still fires before the reload
            // starts.
            bulletsInMag--;
            if (bulletsInMag == 0) {
                StartCoroutine("WeaponRecharge");//перезарядка оружия
                Debug.Log("recharging...");
            } else {
                canFire = true;
            }
        }
    }
    void Sniper() {
        // Random.onUnitSphere has length 1, so used as Euler angles it tilts the beam by at most
        // one degree on each axis.
        Quaternion spread = Quaternion.Euler(Random.onUnitSphere);
        // The muzzle effect is spawned with this weapon's transform as parent and the beam with
        // none; both get this weapon as owner.
        F3DPool.instance.SpawnOwn(sniperMuzzle, transform.position, transform.rotation, transform, this);
        F3DPool.instance.SpawnOwn(sniperBeam, transform.position, spread * transform.rotation, null, this);
    }
    public void SniperImpact(Vector3 pos) {
        F3DPool.instance.SpawnOwn(sniperImpact, pos, Quaternion.identity, null, this);
    }

    /// <summary>
    /// Reloads at once, but only when a spare magazine exists; unlike WeaponRecharge it has no
    /// delay, sound or motion.
    /// </summary>
    public void WeaponFix()
    {
        if (bulletsMag > 0) {
            WeaponRechargeNow();
        }
    }

    public void WeaponRechargeNow() {
        if (bulletsMag > 0) {
            // Any rounds still in the magazine are replaced by a full bulletsMagSize, not added to
            // it.
            bulletsMag--;
            canFire = true;
            recharging = false;
            bulletsInMag = bulletsMagSize;
            Debug.LogError("Recharged!!!");
        }
    }

    IEnumerator WeaponRecharge() {
        canFire = false;
        recharging = true;

        if (hasSound) {//Recharge Snd
            if (sound.clip.name != soundRecharge.name) {
                sound.clip = soundRecharge;
            }
            sound.Play();
        }

        // The starting local position is saved so the dip motion can be undone exactly.
        Vector3 pos = transform.localPosition;

        // The weapon dips and rises in two loops of nominally five steps each, waiting
        // rechargeDelay / 20 per step. With rechargeDelay 2 it moves 0.05 per step, and the whole
        // motion takes about 1 second, half of rechargeDelay.
        for (float i = 0; i < (rechargeDelay / 2); i += rechargeDelay / 10) {
            transform.localPosition += new Vector3(0, -0.05f * rechargeDelay / 2, 0);
            yield return new WaitForSeconds(rechargeDelay / 20);
        }

        for (float i = 0; i < (rechargeDelay / 2); i += rechargeDelay / 10) {
            transform.localPosition += new Vector3(0, 0.05f * rechargeDelay / 2, 0);
            yield return new WaitForSeconds(rechargeDelay / 20);
        }
        // Restoring the saved position removes any drift left by float step counts.
        transform.localPosition = pos;
        // With no spare magazine, firing stays disabled and recharging stays true.
        if (bulletsMag > 0) {
            bulletsMag--;
            canFire = true;
            bulletsInMag = bulletsMagSize;
            recharging = false;
        }
    }

    void Update() {
        //mini 
        if (isActive) {

            if (isMiniGun) { 
                // The decay and cap run every frame while the weapon is active, and Rotate turns
                // the barrel around its Y axis by the current value.
                minigunSpin *= .985f;
                if(minigunSpin > MiniGun_speed)
                    minigunSpin = MiniGun_speed;

                MiniGun_gun.Rotate(0, minigunSpin, 0);
            }

            // The flame effect stays on for flameTime (0.1 s of game time) after each shot.
            if (fireBall && flameTimeLeft > 0) {
                flameTimeLeft -= Time.deltaTime;
                if (flameTimeLeft <= 0) {
                    fireP.SetActive(false);
                }
            }
        }
        //mini 
        if (isFlare) {
            // This runs even while the weapon is inactive, so a flare left on by a hidden weapon
            // still times out.
            if (flareTime > 0) {
                flareTime--;
            } else {
                if (wp.fireFlare.activeSelf)
                    wp.fireFlare.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Picks the hit logic by weaponFireType: a single ray, a sphere sweep that hits everything
    /// along it, or a spawned grenade.
    /// </summary>
    public void FireType() {
        switch (weaponFireType) {
        case WeaponFireType.usual: {

                //sniper

                if (useSnipe)
                    Sniper();

                //sniper

                if (isMiniGun) {
                    minigunSpin += 1.75f;
                }

                float x, y, z;
                // Each axis shifts the ray start by up to OFFSET in either direction, which gives
                // a random spread.
                x = Random.Range(-1f, 1f) * OFFSET;
                y = Random.Range(-1f, 1f) * OFFSET;
                z = Random.Range(-1f, 1f) * OFFSET; 
                Vector3 offset = new Vector3(x, y, z);

                // The ray starts a quarter unit ahead of the weapon, shifted by up to OFFSET on each
                // axis, and reaches 100 units; range is not used in this mode.
                Ray ray = new Ray(transform.position + transform.forward * 0.25f + offset, transform.forward);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100)) {
                    Debug.DrawLine(ray.origin, hit.point, new Color(1, 0, 0), 2);
                    if (isBot) {
                        if (hit.collider.tag == "Player") {
                            PlayerController p = hit.transform.GetComponent<PlayerController>();
                            // Bots hit the player on 60 of every 100 rolls. Random.Range with ints
                            // excludes the top value, so energy 10 deals 5 to 9.
                            if (Random.Range(0, 100) < 60)
                                p.player.GetDamage(Random.Range(energy / 2, energy), transform);
                        } else if (isFlare) {
                            // When a flare weapon hits anything else, the shared fireFlare moves
                            // to the hit point.
                            flareTime = 10;
                            if (!wp.fireFlare.activeSelf) {
                                wp.fireFlare.SetActive(true);
                            }
                            wp.fireFlare.transform.position = hit.point;
                        }
                    } else {
                        if (hit.collider.tag == "Enemy") {
                            // Player shots damage an Enemy by the fixed damage value, and the
                            // blood effect is destroyed after 3 seconds.
                            hit.collider.GetComponent<AlligatorBot>().GetHit(damage);

                            Destroy(Instantiate(wp.blood, hit.point, Quaternion.identity), 3);
                        } else if (isFlare) {
                            flareTime = 10;
                            if (!wp.fireFlare.activeSelf) {
                                wp.fireFlare.SetActive(true);
                            }
                            wp.fireFlare.transform.position = hit.point;
                        }
                    }
                }

            }
            break;
        case WeaponFireType.shotgun: {

                if (isMiniGun) {
                    minigunSpin += 1.75f;
                }
                float x, y, z;
                x = Random.Range(-1f, 1f) * OFFSET;
                y = Random.Range(-1f, 1f) * OFFSET;
                z = Random.Range(-1f, 1f) * OFFSET;
                Vector3 offset = new Vector3(x, y, z);
                //SPherecast

                Ray ray = new Ray(transform.position + transform.forward * 0.25f + offset, transform.forward);
                // Returns every collider along the sweep, so one shot can hit several targets
                // within range.
                RaycastHit[] hits = Physics.SphereCastAll(ray.origin, radius, transform.forward, range);

                for (int i = 0; i < hits.Length; i++) {
                    if (isBot) {
                        if (hits[i].collider.tag == "Player") {
                            PlayerController p = hits[i].transform.GetComponent<PlayerController>();
                            p.player.GetDamage(Random.Range(energy / 2, energy), transform);
                            // Fires the RemHealth trigger when the remaining health modulo
                            // hpPercentAmount is below half the energy.
                            if ((p.player.health % p.hpPercentAmount) < (energy / 2)) {
                                wp.blinkerAnimator.SetTrigger("RemHealth");
                            }
                        } else if (isFlare) {
                            flareTime = 10;
                            if (!wp.fireFlare.activeSelf) {
                                wp.fireFlare.SetActive(true);
                            }
                            wp.fireFlare.transform.position = hits[i].point;
                        }
                    } else {
                        if (hits[i].collider.tag == "bot") {
                            hits[i].transform.GetComponent<Player>().GetDamage(Random.Range(energy / 2, energy * PlayerController.Instance.player.damageMulti));
                        Instantiate(wp.blood, hits[i].point, Quaternion.identity);
                        } else if (hits[i].collider.tag == "Enemy") {
                            hits[i].collider.GetComponent<AlligatorBot>().GetHit(damage);
                            Destroy(Instantiate(wp.blood, hits[i].point, Quaternion.identity), 3);
                        } else if (isFlare) {
                            flareTime = 10;
                            if (!wp.fireFlare.activeSelf) {
                                wp.fireFlare.SetActive(true);
                            }
                            wp.fireFlare.transform.position = hits[i].point;
                        }
                    }
                }
            }
            break;

        case WeaponFireType.grenede: {
                Debug.Log("granade");
                // The grenade spawns 3 units ahead and is pushed forward by weaponGranade_force
                // plus an upward push of 0.5 × weaponGranade_forceH.
                GameObject g = Instantiate(bulletPrefab, transform.position + transform.forward * 3, transform.rotation);
                g.GetComponent<Rigidbody>().AddForce((transform.forward * weaponGranade_force) + new Vector3(0, 0.5f, 0) * weaponGranade_forceH);



                //TAG!!
                g.tag = "PlayerBullet";
                // A nonzero weaponGranade_rotation adds a random torque of up to that value on
                // each axis.
                if (weaponGranade_rotation != 0) {
                    float x, y, z;
                    x = Random.Range(-1f, 1f) * weaponGranade_rotation;
                    y = Random.Range(-1f, 1f) * weaponGranade_rotation;
                    z = Random.Range(-1f, 1f) * weaponGranade_rotation;
                    g.GetComponent<Rigidbody>().AddTorque(new Vector3(x, y, z));
                }

                // The grenade is then turned to face a point 5 units ahead of the weapon.
                g.transform.LookAt((transform.forward * 5) + transform.position);
                // Only the player's grenades get byPlayer, which makes WGranade damage enemies
                // instead of Player objects.
                if (!isBot) {
                    g.GetComponent<WGranade>().byPlayer = true;
                }
            }
            break;
        }
    }
}
