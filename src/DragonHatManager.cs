/*
 * Lays a hat sprite over the dragon that follows the dragon's animation frame. Each LateUpdate
 * reads the last character of the sprite on this renderer, builds a name of the form
 * hat<number>_frame<char>, loads that sprite once from Resources under Dragon/, caches it in a
 * dictionary and swaps it in. The hat number comes from PlayerPrefs in Start and is saved again by
 * setHatWithTag.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragonHatManager : MonoBehaviour 
{
	public int hatNumber;
	
	private SpriteRenderer spriteRenderer;
	private Dictionary<string, Sprite> hatSpriteDictionary;
	
	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		hatSpriteDictionary = new Dictionary<string, Sprite>();
	}
	
	// Use this for initialization
	void Start () 
	{	
		updateHatNumberValueFromPlayerPrefs();
	}
	
	/// <summary>
	/// LateUpdate runs after animation has been applied for the frame, so the frame character is
	/// read from the sprite just animated, before it is replaced.
	/// </summary>
	void LateUpdate()
	{		
		string currentSpriteName = spriteNameForCurrentFrame();
		
		if (!spriteWithNameIsCached(currentSpriteName))
		{
			loadAndCacheSpriteWithName(currentSpriteName);
		}
		
		setSpriteForRendering(hatSpriteDictionary[currentSpriteName]);
	}
	
	private void setSpriteForRendering(Sprite s)
	{
		spriteRenderer.sprite = s;	
	}
	
	private bool spriteWithNameIsCached(string spriteName)
	{
		return hatSpriteDictionary.ContainsKey(spriteName);
	}
	
	private void loadAndCacheSpriteWithName(string spriteName)
	{
		// A failed load stores null, so that name is not loaded again and the renderer gets no
		// sprite.
		hatSpriteDictionary[spriteName] = Resources.Load<Sprite>("Dragon/" + spriteName);
	}
	
	private string spriteNameForCurrentFrame()
	{
		// With a current sprite named dragon_frame3 and hatNumber 2, this builds hat2_frame3.
		char desiredFrameNumber = spriteRenderer.sprite.name[spriteRenderer.sprite.name.Length - 1];
		return ("hat" + hatNumber + "_frame" + desiredFrameNumber);
	}
	
	private Sprite spriteForSpriteName(string spriteName)
	{
		Sprite s = null;
		if (hatSpriteDictionary.ContainsKey(spriteName))
		{
			s = hatSpriteDictionary[spriteName];
		}
		return s;
	}
	
	private int getHatNumberFromTag(string tagValue)
	{
		if (tagValue == "hat1")
		{
			return 1;
		}
		else if (tagValue == "hat2")
		{
			return 2;
		}
		else if (tagValue == "hat3")
		{
			return 3;
		}
		else if (tagValue == "hat4")
		{
			return 4;
		}
		else if (tagValue == "hat5")
		{
			return 5;
		}
		else if (tagValue == "hat6")
		{
			return 6;
		}
		else if (tagValue == "hat7")
		{
			return 7;
		}
		else if (tagValue == "hat8")
		{
			return 8;
		}
		
		// Unknown tags give 0, the same value that resetHatNumber sets.
		return 0;
	}
	
	private void resetHatNumber()
	{
		hatNumber = 0;
	}
	
	private void saveHatNumberValueToPlayerPrefs()
	{
		PlayerPrefs.SetInt("DragonHatNumber", hatNumber);
	}
	
	private void updateHatNumberValueFromPlayerPrefs()
	{
		hatNumber = PlayerPrefs.GetInt("DragonHatNumber", 0);
	}
	
	public void setHatWithTag(string tagValue)
	{
		int myNumber = getHatNumberFromTag(tagValue);
		
		// Choosing the hat already worn toggles it off: with hat 3 on, tag hat3 gives 0 and tag
		// hat5 gives 5. The result is saved either way.
		if (myNumber == hatNumber)
		{
			resetHatNumber();
		}
		else
		{	
			hatNumber = myNumber;
		}
		
		saveHatNumberValueToPlayerPrefs();
	}
}
