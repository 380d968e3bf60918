// Stand-in for the effects package's pool: it spawns a plain copy of the prefab, without pooling.
using UnityEngine;

public class F3DPool : MonoBehaviour
{
    public static F3DPool instance;

    void Awake()
    {
        instance = this;
    }

    public Transform SpawnOwn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent, Weapon weapon)
    {
        return Instantiate(prefab, position, rotation, parent);
    }
}
