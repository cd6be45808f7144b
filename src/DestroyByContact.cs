/*
 * Holds public data only: a tag-to-flag dictionary and a string list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]

public class DestroyByContact : MonoBehaviour
{
	public Dictionary<string, bool> collisionTagDictionary = new Dictionary<string, bool>();
    public List<string> strings = new List<string>();
}
