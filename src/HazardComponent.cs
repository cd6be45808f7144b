/*
 * Declares a component whose Start and Update do nothing.
 */
using UnityEngine;

public class HazardComponent : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}
}
