/*
 * Fluent helpers that create GameObjects and attach sprites, colliders, bodies, animators and
 * counter digits, so scene code can chain calls such as Obj(...).Scaled(...).OnLayer(...). Sprites
 * are made once per name and kept in a static dictionary shared by every caller, so a name keeps
 * the size it was first requested with. The composite builders (Counter, StreakContainer,
 * SoundToggles, Dragon) stack these primitives into the object trees the game scripts expect, and
 * Common adds the camera, sound and manager objects that Scenes builds into both of its scenes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers the scene builders use to make objects the way the editor would.
/// </summary>
public static class Build
{
	/// <summary>
	/// Layer indices used by OnLayer and by the collision rules in Scenes.Register; Unity layers
	/// run 0 to 31, so each value must stay in that range.
	/// </summary>
	public const int PlayerLayer = 8;
	public const int TopWallLayer = 9;
	public const int BottomWallLayer = 10;
	public const int HazardLayer = 11;
	public const int UILayer = 5;
	public const int BoundaryLayer = 12;
	public const int InvincibleLayer = 19;
	/// <summary>
	/// Sprite count of every animation state DragonFrameSprites fills, named dragon_frame0 to
	/// dragon_frame3.
	/// </summary>
	public const int DragonFrames = 4;

	/// <summary>
	/// Shared by every Image call; nothing here clears it, so a name returns the same Sprite across
	/// objects and across scene builds.
	/// </summary>
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	/// <summary>
	/// A child takes its parent's layer when created, so a parent must be put on its layer before
	/// its children are made; a later OnLayer on the parent leaves existing children as they are. A
	/// null tag leaves the default tag.
	/// </summary>
	public static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = null, float z = 0)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		// Set after parenting, so x, y and z are local to the parent; for a root object they are
		// world coordinates.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Scaled(this GameObject go, float scale)
	{
		go.transform.localScale = new Vector3(scale, scale, scale);
		return go;
	}

	public static GameObject OnLayer(this GameObject go, int layer)
	{
		go.layer = layer;
		return go;
	}

	/// <summary>
	/// One blank sprite per name, sized in world units.
	/// </summary>
	public static Sprite Image(string name, float width = 1, float height = 1)
	{
		Sprite s;
		// Width and height count only on the first request for a name: Image("music on") after
		// Picture("music on", 0.9f, 0.9f) returns the 0.9 by 0.9 sprite, not a 1 by 1 one.
		if (!sprites.TryGetValue(name, out s)) {
			s = new Sprite(name, new Vector2(width, height));
			sprites[name] = s;
		}
		return s;
	}

	public static SpriteRenderer Picture(this GameObject go, string spriteName, float width = 1, float height = 1)
	{
		var r = go.AddComponent<SpriteRenderer>();
		r.sprite = Image(spriteName, width, height);
		return r;
	}

	/// <summary>
	/// With trigger true the collider reports overlaps instead of blocking.
	/// </summary>
	public static BoxCollider2D Box(this GameObject go, float width, float height, bool trigger = false)
	{
		var c = go.AddComponent<BoxCollider2D>();
		c.size = new Vector2(width, height);
		c.isTrigger = trigger;
		return c;
	}

	public static CircleCollider2D Circle(this GameObject go, float radius, bool trigger = false)
	{
		var c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Gravity scale defaults to 0, so the object does not fall unless a scale is given.
	/// </summary>
	public static Rigidbody2D Body(this GameObject go, float gravityScale = 0)
	{
		var b = go.AddComponent<Rigidbody2D>();
		b.gravityScale = gravityScale;
		return b;
	}

	public static ParticleEmitter Emitter(string name, string tag = null)
	{
		// Always a root object at the origin.
		return Obj(name, 0, 0, null, tag).AddComponent<ParticleEmitter>();
	}

	public static AudioClip Sound(string name)
	{
		// Resources.Load returns null when no asset exists at that path.
		return Resources.Load<AudioClip>("Juicebox/Sounds/" + name);
	}

	/// <summary>
	/// Every listed state gets the same dragon frames, whatever its name; the resting state gets
	/// frames only if it is also listed, which is why Dragon passes "Idle" twice.
	/// </summary>
	public static Animator Animation(this GameObject go, string restingState, params string[] states)
	{
		var a = go.AddComponent<Animator>();
		a.defaultState = restingState;
		// Each state gets its own array, but the Sprites in them are the shared cached ones.
		foreach (string state in states) a.frames[state] = DragonFrameSprites();
		return a;
	}

	public static Sprite[] DragonFrameSprites()
	{
		var frames = new Sprite[DragonFrames];
		for (int i = 0; i < DragonFrames; i++) frames[i] = Image("dragon_frame" + i, 1.4f, 1.1f);
		return frames;
	}

	/// <summary>
	/// A counter with one digit renderer per place, most significant first.
	/// </summary>
	public static CounterUI Counter(GameObject parent, string name, string tag, int places, float spacing = 0.6f)
	{
		// Place i sits at x = i * spacing: four places with the default 0.6 lie at 0, 0.6, 1.2 and
		// 1.8. Each renderer starts on digit0 and disabled, so no digit shows until something
		// enables it.
		GameObject display = Obj(name, 0, 0, parent, tag);
		var counter = display.AddComponent<CounterUI>();
		counter.digitSprites = new Sprite[10];
		// digitSprites[d] holds the sprite for digit d, 0 to 9.
		for (int d = 0; d < 10; d++) counter.digitSprites[d] = Image("digit" + d, 0.5f, 0.7f);
		counter.places = new SpriteRenderer[places];
		for (int i = 0; i < places; i++) {
			GameObject place = Obj("Digit " + i, i * spacing, 0, display);
			counter.places[i] = place.Picture("digit0", 0.5f, 0.7f);
			counter.places[i].enabled = false;
		}
		return counter;
	}

	/// <summary>
	/// The coin streak display: banner, the shifted digits and their "Counter Display".
	/// </summary>
	public static GameObject StreakContainer(string name, string digitsTag, bool forHomeScreen, float x, float y)
	{
		GameObject container = Obj(name, x, y);
		container.Picture("coin streak container", 3, 1);
		Obj("Coin Streak Banner", 0, 0.6f, container).Picture("coin streak banner", 2, 0.5f);
		// The digits object is scaled to 0.5, so the Counter below it, with its default 0.6
		// spacing, places digits 0.3 apart in the container's space.
		GameObject digits = Obj("Coin Streak Digits", 0, 0, container).Scaled(0.5f);
		var shifter = digits.AddComponent<CoinStreakDigitShifter>();
		shifter.forHomeScreen = forHomeScreen;
		shifter.spriteScale = 0.5f;
		shifter.spriteOffset = 0.6f;
		// Equals the three places given to Counter below.
		shifter.numberOfPlaces = 3;
		digits.AddComponent<CoinStreakDigitAdjustAlpha>();
		Counter(digits, "Counter Display", digitsTag, 3);
		var ui = container.AddComponent<CoinStreakUI>();
		ui.forHomeScreen = forHomeScreen;
		ui.dimValue = 0.3f;
		return container;
	}

	public static GameObject SoundToggles(float x, float y)
	{
		// The container goes on UILayer before its buttons are made, so both inherit it; the
		// buttons sit 1.2 apart at x -0.6 and 0.6.
		GameObject toggles = Obj("Sound Toggles", x, y).OnLayer(UILayer);
		GameObject music = Obj("Music Button", -0.6f, 0, toggles);
		music.Picture("music on", 0.9f, 0.9f);
		music.Box(0.9f, 0.9f);
		var toggleMusic = music.AddComponent<ToggleMusic>();
		// Returns the 0.9 by 0.9 sprite Picture cached just above; "music off" is new here and so
		// 1 by 1.
		toggleMusic.onSprite = Image("music on");
		toggleMusic.offSprite = Image("music off");
		GameObject sfx = Obj("SFX Button", 0.6f, 0, toggles);
		sfx.Picture("sfx on", 0.9f, 0.9f);
		sfx.Box(0.9f, 0.9f);
		var toggleSFX = sfx.AddComponent<ToggleSoundFX>();
		toggleSFX.onSprite = Image("sfx on");
		toggleSFX.offSprite = Image("sfx off");
		return toggles;
	}

	/// <summary>
	/// A dragon tagged Player with its animation, body and the hat layer, a child named "Player".
	/// </summary>
	public static GameObject Dragon(string name, float scale, float gravityScale)
	{
		// The root carries the Player tag and PlayerLayer; the hat child made later inherits the
		// layer but not the tag.
		GameObject dragon = Obj(name, 0, 0, null, "Player").Scaled(scale).OnLayer(PlayerLayer);
		dragon.Picture("dragon_frame0", 1.4f, 1.1f);
		Animator animator = dragon.Animation("Idle", "Idle", "Flap", "FlapInvince", "SlowFlap", "Invince");
		animator.boolStates["Invince"] = "Invince";
		dragon.Body(gravityScale);
		// The box is in local units: at scale 0.3 it covers 1.5 by 1.2 world units, at 0.18 it
		// covers 0.9 by 0.72.
		dragon.Box(5, 4);
		var control = dragon.AddComponent<DragonControl>();
		control.accelLandscape = 9;
		control.accelPortrait = 10;
		control.verticalJuice = 0.1f;
		control.downwardLimit = 0.5f;
		// Named "Player", so a search for that name can match this child rather than the tagged
		// root.
		GameObject hat = Obj("Player", 0, 0, dragon);
		hat.Picture("dragon_frame0", 1.4f, 1.1f);
		hat.Animation("Idle", "Idle");
		hat.AddComponent<DragonHatManager>();
		return dragon;
	}

	public static void Common()
	{
		// Placed at z -10 in front of the scene; orthographic size 5 shows 10 world units from top
		// to bottom.
		GameObject cam = Obj("Main Camera", 0, 0, null, "MainCamera", -10);
		cam.AddComponent<Camera>().orthographicSize = 5;

		GameObject soundPlayer = Obj("SoundPlayer");
		soundPlayer.AddComponent<AudioSource>().playOnAwake = false;
		soundPlayer.AddComponent<JuiceboxHelper>();
		// Juicebox is handed the same object that was passed to Engine.MakePrefab.
		Engine.MakePrefab(soundPlayer);
		Obj("Juicebox").AddComponent<Juicebox>().SoundPlayer = soundPlayer;

		GameObject soundFX = Obj("SoundFXManager");
		soundFX.AddComponent<SoundFXManager>();
		var music = Obj("GameMusic", 0, 0, soundFX).AddComponent<AudioSource>();
		music.clip = new AudioClip("GameMusic", 120f);
		music.loop = true;

		Obj("Facebook Manager").AddComponent<FacebookPlugin>();

		GameObject adMob = Obj("AdMob Camera");
		adMob.AddComponent<AdMobBannerPlugin>();
		adMob.AddComponent<AdMobInterstitialPlugin>();
	}
}
