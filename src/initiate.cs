/*
 * Spawns one copy of prefab during Awake, before any Start runs.
 */
using UnityEngine;

public class initiate : MonoBehaviour
{
    public GameObject prefab;
    void Awake()
    {
            Instantiate(prefab);
    }
}
