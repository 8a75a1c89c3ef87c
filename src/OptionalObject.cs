/*
 * Tags an object with a LevelType value.
 */
using System;
using UnityEngine;

public class OptionalObject : MonoBehaviour
{
	public LevelType Type;
}
