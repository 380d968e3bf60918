/*
 * Makes parentObj's hierarchy mirror another one. ChangeAllMaterial pairs the two hierarchies'
 * transforms by their order from GetComponentsInChildren, including inactive ones, and copies
 * across the skinned-mesh material, active state, world position and rotation.
 */
using UnityEngine;

public class MaterialChanger : MonoBehaviour
{

    public SkinnedMeshRenderer meshObj;
    public GameObject parentObj;

    public Transform[] originals;
    public Transform[] newTransforms;

    public void ChandeMaterial(Material mat)
    {
        meshObj.material = mat;
    }
    public void ChangeAllMaterial(GameObject original)
    {
        originals = original.GetComponentsInChildren<Transform>(true);
        newTransforms = parentObj.GetComponentsInChildren<Transform>(true);

        // Pairing by index assumes both hierarchies have the same shape, and that parentObj has at
        // least as many transforms.
        for (int i = 0; i < originals.Length; i++)
        {
			if(originals[i].GetComponent<SkinnedMeshRenderer>())
			{
            newTransforms[i].GetComponent<SkinnedMeshRenderer>().material =
            originals[i].GetComponent<SkinnedMeshRenderer>().material;
			}
            newTransforms[i].gameObject.SetActive(originals[i].gameObject.activeSelf);
            newTransforms[i].position = originals[i].position;
            newTransforms[i].rotation = originals[i].rotation;
        }
    }
}
