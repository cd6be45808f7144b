/*
 * On start, finds the HazardSpawnManager by tag and stores it, logs if the component is absent,
 * and reads this object's Light.
 */
using UnityEngine;

public class HazardColorSetup : MonoBehaviour
{
	private HazardSpawnManager hazardSpawnManagerScript;

	void Start()
	{
		hazardSpawnManagerScript = GameObject.FindGameObjectWithTag("HazardSpawnManager").GetComponent<HazardSpawnManager>();
		if (hazardSpawnManagerScript == null) {
			Debug.Log("couldn't find the hazard spawn manager script in the hazard color setup script");
		}

		Light light = GetComponent<Light>();
	}
}
