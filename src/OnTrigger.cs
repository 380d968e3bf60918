using UnityEngine;

//колайдер на игроке, для зомби ближнего бол
public class OnTrigger : MonoBehaviour
{

    public int attackpower;
    

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Zombi")
        {

            // Health may go below 0 here; Player.Update clamps it and handles death.
            transform.GetComponent<Player>().health -= attackpower;// даем дамаг

        }
        if (other.tag == "Bos")
        {

            // Boss contact deals three times the normal damage.
            transform.GetComponent<Player>().health -= attackpower*3;// даем дамаг

        }

    }

}
