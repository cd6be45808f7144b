/*
 * At Start, gives each jackpot coin one of three random tints, shared by its Light and
 * SpriteRenderer, plus a random drag between 0 and 1, so the object needs all three components.
 */
using UnityEngine;
using System.Collections.Generic;

public class JackpotCoinColorSetup : MonoBehaviour {

	private List<Color> coinColors;

	// Use this for initialization
	void Start () {
		setupCoinColors ();
		var coinLight = GetComponent <Light> ();
		var coinSprite = GetComponent <SpriteRenderer> ();
		// Int Random.Range excludes Count, so any index from 0 to 2 can be picked.
		var lightColor = coinColors [Random.Range (0, coinColors.Count)];
		coinLight.color = lightColor;
		coinSprite.color = lightColor;
		var coinPhysics = GetComponent <Rigidbody2D> ();
		coinPhysics.drag = Random.Range (0f, 1f);
	}

	void setupCoinColors()
	{
		Color baseColor = new Color(255f / 255f, 244f / 255f, 176f / 255f);
		Color lightRed = new Color(255f / 255f, 241f / 255f, 0.93777776f);
		Color lightYellow = new Color(255f / 255f, 253f / 255f, 241f / 255f);
		coinColors = new List <Color>() {baseColor, lightRed, lightYellow};
	}
}
