using UnityEngine;
using System.Collections;

public class RandomSound : MonoBehaviour {

	public AudioSource snd;
	public AudioClip[] sounds;


	// Use this for initialization
	void Start () {
		StartCoroutine ("Play");
	}
	/// <summary>
	/// Играет случайный звук из списка
	/// </summary>
	IEnumerator Play(){
		// The int overload excludes the upper bound, so r is a valid index. An empty array makes
		// the indexing throw.
		int r = Random.Range (0, sounds.Length);
		snd.clip = sounds [r];

		// The clip is picked at once, but playback starts one second later.
		yield return new WaitForSeconds(1);

		snd.Play();
	}
}
