using UnityEngine;

public class HealthbarAttributes : MonoBehaviour {

	public GameObject healthBar;
	private Sprite healthBarSprite;

	// Use this for initialization
	void Start () {
		healthBarSprite = (healthBar.GetComponent<SpriteRenderer>()).sprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sprite bounds are in local units, so the health bar's transform scale is not included.
	/// </summary>
	public float healthBarTextureWidth()
	{
		return healthBarSprite.bounds.size.x;
	}

	public Bounds healthBarTextureBounds()
	{
		return healthBarSprite.bounds;
	}
}
