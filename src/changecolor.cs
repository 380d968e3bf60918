/*
 * Does nothing yet: both Unity callbacks, Start and Update, are empty.
 */
using UnityEngine;

public class changecolor : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
