/*
 * Holds an Animator reference for other code; it does nothing itself.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour
{
    public Animator currentAnimator;
}
