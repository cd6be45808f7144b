using UnityEngine;

/// <summary>
/// Holds a prefab reference; spawnHazard currently does nothing.
/// </summary>
public class RandomHazardSpawner : MonoBehaviour {

	public GameObject hazardPrefab;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void spawnHazard() {
	}
}
