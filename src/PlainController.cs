/*
 * Flies a plane along a randomly chosen PlainPath object's children, spinning its vint objects. It
 * fires its weapon once when the player comes near and destroys itself after the last waypoint.
 * spawn asks botSpawner for countspawnbot bots.
 */
using UnityEngine;

public class PlainController : MonoBehaviour
{
    public GameObject pathParent;
    public Transform[] wp;
    public float speed;
    public float speedVintRotate;
    public float speedRot;
    
    public int countspawnbot;
    public bool isSpawn;
    public Animator animator;
    public BotAdder botSpawner;
    public int i;
    Vector3 startpos;

    public GameObject[] vint;

    public bool isFire;

    public Weapon weapon;
    public float distance;
    public float curdiatance;
    public GameObject explosion;
    
	void Start ()
    {

        GameObject[] paths = GameObject.FindGameObjectsWithTag("PlainPath");
        pathParent = paths[Random.Range(0, paths.Length)];
        wp = pathParent.GetComponentsInChildren<Transform>();

	    
        // GetComponentsInChildren includes the path parent itself at index 0, so the flight starts
        // at its first child.
        i = 1;
        
        startpos = transform.position;

	    
	}

    public void spawn()
    {

        isSpawn = true;
        // This loop's i shadows the waypoint index field and leaves it untouched.
        for (int i = 0; i < countspawnbot; i++)
        {
            botSpawner.MakeBotCheck();
        }
    
    }

    public void ArtTo(Vector3 target)
    {


        weapon.transform.LookAt(target);
        float x = weapon.transform.rotation.eulerAngles.x;
        float y = weapon.transform.rotation.eulerAngles.y;


        // Keeps the aim direction but zeroes the roll, so the weapon stays level.
        weapon.transform.rotation = Quaternion.Euler(new Vector3(x, y, 0));


    }

    void Update()
    {

        for (int i = 0; i < vint.Length; i++)
        {
            vint[i].transform.Rotate(Vector3.up * Time.deltaTime * speedVintRotate);
        }




        // This is a squared distance, so distance must be squared as well: 2500 means 50 units.
        curdiatance = (this.transform.position - PlayerController.Instance.player.transform.position).sqrMagnitude;
        // Nothing here clears isFire, so the plane fires only once.
        if (curdiatance < distance && isFire == false)
        {
            isFire = true;
            ArtTo(PlayerController.Instance.player.transform.position);
            weapon.FireType();
            
        }





        // 100 is 10 units squared; inside that range the plane moves on to the next waypoint, and
        // past the last one it is destroyed.
        if ((transform.position - wp[i].position).sqrMagnitude > 100)
        {
            
            transform.rotation = Quaternion.Slerp(transform.rotation, wp[i].rotation, Time.deltaTime * speedRot);
            transform.position = Vector3.MoveTowards(transform.position, wp[i].position, Time.deltaTime * speed);
            
        }
        else
        {
            i++;
            if (i >= wp.Length)
            {
               
                Destroy(gameObject);
            }
        }
    }
}
