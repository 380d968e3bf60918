/*
 * Adds 500 money to the player when a Player-tagged collider touches it, then removes itself.
 */
using UnityEngine;

public class MoneyCase : MonoBehaviour
{
	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
		{
			PlayerController.Instance.money += 500;
			Destroy(gameObject);
		}
	}
}
