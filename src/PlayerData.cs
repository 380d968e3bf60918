/*
 * Holds one integer score in a struct that Unity can serialize as part of other objects.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct PlayerData
{
    public int Score;
}
