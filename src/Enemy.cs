/*
 * Serializable pair of a game object and a count, so it can be edited in the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public struct Enemy{
    public GameObject EnemyObject;
    public int count;
}
