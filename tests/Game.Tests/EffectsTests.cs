/*
 * Tests of the Juicebox effect helpers and of TransformAnimator driving UnityTween. They cover
 * scale, position and colour tweens on each curve, fades, shakes, freezes and speed changes,
 * attached objects and particles, sounds and timeouts, and the ease functions' end points. Most
 * tests build bare objects through Thing, start an effect, and advance the engine with Play.Wait.
 * They then check the values left behind, and often that the effect's JuiceboxHelper components
 * are gone.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The Juicebox effects and UnityTween through TransformAnimator.
	/// </summary>
	public class EffectsTests
	{
		/// <summary>
		/// The SpriteRenderer gives colour and alpha tweens a material to change. Each Renderer
		/// creates its own Material, so tints on one thing never reach another.
		/// </summary>
		static GameObject Thing(string name = "Thing")
		{
			var thing = new GameObject(name);
			thing.AddComponent<SpriteRenderer>();
			return thing;
		}

		[Fact]
		public void JuiceboxTweensReachTheirTargetOnEveryCurveAndReturnWhenAsked()
		{
			Play.Boot();
			// Every JuiceboxTween value is run, with four fresh objects per curve.
			foreach (JuiceboxTween curve in Enum.GetValues(typeof(JuiceboxTween))) {
				GameObject scaled = Thing(), moved = Thing(), tinted = Thing(), returning = Thing();
				// All four tweens last 0.3 s. The last passes true and, by the later check, must
				// have come back to its start at the origin.
				Juicebox.juice.TweenScale(scaled, new Vector3(2, 3, 1), 0.3f, curve);
				Juicebox.juice.TweenPosition(moved, new Vector3(1, -2, 0), 0.3f, curve);
				Juicebox.juice.TweenColor(tinted, new Color32(0, 255, 0, 128), 0.3f, curve);
				Juicebox.juice.TweenPosition(returning, new Vector3(4, 4, 0), 0.3f, curve, true);
				// 0.33 s is a little past the 0.3 s duration, which lets the tweens reach their
				// last frame.
				Play.Wait(0.33f);
				Assert.True((new Vector3(2, 3, 1) - scaled.transform.localScale).magnitude < 0.01f, curve.ToString());
				Assert.True((new Vector3(1, -2, 0) - moved.transform.position).magnitude < 0.01f, curve.ToString());
				// An alpha of 128 out of 255 is about 0.502, hence the 0.47 to 0.53 range; green
				// 255 is 1, with room for curves that overshoot.
				Color tint = tinted.renderer.material.color;
				Assert.InRange(tint.g, 0.98f, 1.1f);
				Assert.InRange(tint.a, 0.47f, 0.53f);
				// 0.4 s more covers the return leg, and the scaled object's helper must have been
				// removed.
				Play.Wait(0.4f);
				Assert.True(returning.transform.position.magnitude < 0.01f, curve.ToString());
				Assert.Null(scaled.GetComponent<JuiceboxHelper>());
			}

			GameObject now = Thing(), stays = Thing();
			// With zero duration a plain tween lands at once, while a returning tween ends where
			// it began, at scale one.
			Juicebox.juice.TweenPosition(now, new Vector3(5, 0, 0), 0f);
			Juicebox.juice.TweenScale(stays, new Vector3(5, 5, 5), 0f, JuiceboxTween.linear, true);
			Assert.Equal(new Vector3(5, 0, 0), now.transform.position);
			Assert.Equal(Vector3.one, stays.transform.localScale);
		}

		[Fact]
		public void FadesShakesAndTimeChangesSettle()
		{
			Play.Boot();
			GameObject faded = Thing();
			Juicebox.juice.FadeOut(faded, 0.2f);
			// A 0.2 s fade out leaves alpha near 0, slightly negative allowed; a fade in with zero
			// duration sets alpha to 1 at once.
			Play.Wait(0.25f);
			Assert.InRange(faded.renderer.material.color.a, -0.1f, 0.01f);
			Juicebox.juice.FadeIn(faded, 0f);
			Assert.Equal(1f, faded.renderer.material.color.a);

			GameObject shaken = Thing();
			shaken.transform.position = new Vector3(1, 1, 0);
			Juicebox.juice.ShakeObject(shaken, 1, 1);
			Juicebox.juice.ShakeScreen(0.5f, 2f);
			// After 0.1 s the shaken object has left x = 1. 4.5 s later it is back there, the
			// camera is at x = 0, and the helper is removed.
			Play.Wait(0.1f);
			Assert.NotEqual(1f, shaken.transform.position.x);
			Play.Wait(4.5f);
			Assert.Equal(1f, shaken.transform.position.x, 2);
			Assert.Equal(0f, Camera.main.transform.position.x, 2);
			Assert.Null(shaken.GetComponent<JuiceboxHelper>());

			// FreezeGame(0.5) stops time at once, and scale is back to 1 after 0.55 s of waiting.
			Juicebox.juice.FreezeGame(0.5f);
			Assert.Equal(0f, Time.timeScale);
			Play.Wait(0.55f);
			Assert.Equal(1f, Time.timeScale);
			// ChangeGameSpeed(0.5, 1) still holds 0.5 at 0.9 s and is back to 1 by 1.1 s.
			Juicebox.juice.ChangeGameSpeed(0.5f, 1f);
			Play.Wait(0.9f);
			Assert.Equal(0.5f, Time.timeScale);
			Play.Wait(0.2f);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void AttachedObjectsAndParticlesFollowAndEnd()
		{
			Play.Boot();
			GameObject holder = Thing("Holder");
			holder.transform.position = new Vector3(2, 2, 0);
			GameObject prefab = new GameObject("Sparks");
			prefab.AddComponent<ParticleSystem>();
			Engine.MakePrefab(prefab);

			GameObject attached = Juicebox.juice.AttachObject(holder, prefab, 0.5f);
			GameObject particles = Juicebox.juice.AttachParticles(holder, prefab, 5f);
			Juicebox.juice.EmitParticles(Vector3.zero, Quaternion.identity, prefab);
			holder.transform.position = new Vector3(3, 3, 0);
			// The attached copy follows the holder's move to 3,3, and the attached particles play.
			Assert.Equal(new Vector3(3, 3, 0), attached.transform.position);
			Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);
			Play.Wait(0.6f);
			// A destroyed Unity object compares false, so this checks that the object attached for
			// 0.5 s is gone after 0.6 s.
			Assert.False(attached);
			// Detaching by name removes the particle copy within 0.05 s. A second later no
			// Sparks(Clone) remains at all.
			Juicebox.juice.DetachParticles(holder, "Sparks");
			Play.Wait(0.05f);
			Assert.False(particles);
			Play.Wait(1f);
			Assert.Null(GameObject.Find("Sparks(Clone)"));

			// Each call with a missing name prints exactly one error, and PlaySound's error is
			// reported under FadeInSound.
			Assert.Null(Juicebox.juice.AttachObject(holder, "Missing"));
			Juicebox.juice.EmitParticles(Vector3.zero, Quaternion.identity, "Missing");
			Juicebox.juice.PlaySound("Missing");
			Assert.Equal(1, Play.Count("Error: Juicebox: AttachObject: Cannot find the object to attach."));
			Assert.Equal(1, Play.Count("Error: Juicebox: EmitParticles: Cannot find the particles prefab."));
			Assert.Equal(1, Play.Count("Error: Juicebox: FadeInSound: Cannot find sound named Missing"));
		}

		[Fact]
		public void SoundsPlayFadeAndTimeOut()
		{
			Play.Boot();
			// Cleared so the count of five covers only the calls below.
			Engine.Output.Clear();
			Juicebox.juice.PlaySound("Coin1");
			Juicebox.juice.PlaySoundAt("X2.1", new Vector3(3, 0, 0), 1f);
			GameObject fading = Juicebox.juice.FadeInSound("X4.1", 0.5f, 2f, 0.8f);
			GameObject placed = Juicebox.juice.FadeInSoundAt("Death.V2", new Vector3(1, 1, 0), 0.2f);
			Juicebox.juice.FadeOutSound("GameStart1", 1f, 1f, 0.5f);
			GameObject timed = Thing("Timed");
			Juicebox.juice.TimeOutObject(timed, 0.4f);
			// TimeOutObject prints no sound, so the five sound lines come one each from the five
			// sound calls.
			Assert.Equal(5, Engine.Output.FindAll(l => l.StartsWith("sound: ")).Count);
			Assert.Equal(new Vector3(1, 1, 0), placed.transform.position);

			Play.Wait(0.3f);
			// At 0.3 s the faded-in volume is partway, between 0.3 and 0.6; by 0.6 s it reads 0.8.
			Assert.InRange(fading.GetComponent<AudioSource>().volume, 0.3f, 0.6f);
			Play.Wait(0.3f);
			Assert.Equal(0.8f, fading.GetComponent<AudioSource>().volume, 1);
			// The timed object is gone after its 0.4 s, and the placed sound object has ended too.
			Assert.False(timed);
			Assert.False(placed);
			// Fading the faded-in sound out over 0.5 s destroys its object within 0.6 s.
			Juicebox.juice.FadeOutSound(fading, 0.5f);
			Play.Wait(0.6f);
			Assert.False(fading);
		}

		[Fact]
		public void TransformAnimatorTweensPositionAlphaScaleAndRotationOnTheirCurves()
		{
			Play.Boot();
			GameObject moved = Thing(), finalized = Thing(), faded = Thing(), scaled = Thing(), both = Thing();
			// One TransformAnimator is made with new and the other through AddComponent, and both
			// must drive their tweens.
			var plain = new TransformAnimator();
			plain.ease = Ease.EaseInOutSine;
			plain.animateGameObject(moved, new Vector3(4, 0, 0), 1f);
			// No ease is set on this animator; the checks below expect EaseInCubic from it.
			var finalizing = new GameObject("Animator").AddComponent<TransformAnimator>();
			finalizing.shouldFinalizePosition = true;
			finalizing.animateGameObject(finalized, new Vector3(0, 4, 0), 1f);
			plain.animateGameObjectAlpha(faded, 0f, 1f);
			plain.animateGameObjectScale(scaled, new Vector3(3, 3, 3), 1f);
			// A finalized move on an object already scaling ends only its own tween.
			plain.animateGameObjectScale(both, new Vector3(3, 3, 3), 2f);
			finalizing.animateGameObject(both, new Vector3(0, 4, 0), 1f);

			Play.Wait(0.5f);
			// Halfway, each value is its full change times the ease at 0.5, to one decimal; alpha
			// runs down from 1, so it is 1 minus that fraction.
			Assert.Equal(4 * UnityTween.easeValue(Ease.EaseInOutSine, 0.5f), moved.transform.position.x, 1);
			Assert.Equal(4 * UnityTween.easeValue(Ease.EaseInCubic, 0.5f), finalized.transform.position.y, 1);
			Assert.Equal(1 - UnityTween.easeValue(Ease.EaseInCubic, 0.5f), faded.renderer.material.color.a, 1);
			Play.Wait(0.6f);
			// The plain animator leaves its UnityTween on the object, while the finalizing one
			// removes it once the position is set.
			Assert.Equal(new Vector3(4, 0, 0), moved.transform.position);
			Assert.NotNull(moved.GetComponent<UnityTween>());
			Assert.Equal(new Vector3(0, 4, 0), finalized.transform.position);
			Assert.Null(finalized.GetComponent<UnityTween>());
			Assert.Equal(0f, faded.renderer.material.color.a);
			Assert.Equal(new Vector3(3, 3, 3), scaled.transform.localScale);
			// The finalized move on both ends at 0,4 while its 2 s scale still runs to 3,3,3; the
			// UnityTween left behind holds no positions.
			Assert.Equal(new Vector3(0, 4, 0), both.transform.position);
			Play.Wait(1f);
			Assert.Equal(new Vector3(3, 3, 3), both.transform.localScale);
			Assert.Null(both.GetComponent<UnityTween>().positions);
		}

		[Fact]
		public void TweenTestTapsMoveTheTogglesAndFadeTheLogoAndBack()
		{
			Play.Boot();
			GameObject toggles = GameObject.Find("Sound Toggles");
			Vector3 start = toggles.transform.position;
			GameObject button = new GameObject("Tween Test");
			button.transform.position = new Vector3(0, 0, -5);
			// A 2 by 2 collider lets the button be tapped by name, and the short wait runs a frame
			// before the taps.
			button.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
			button.AddComponent<TweenTest>();
			Play.Wait(0.05f);

			// Two taps in a row end with the toggles moved 3 to the right once and the logo faded
			// out; a third tap restores both.
			Play.Do("tap Tween Test");
			Play.Do("tap Tween Test");
			Play.Wait(0.6f);
			Assert.Equal(start + new Vector3(3, 0, 0), toggles.transform.position);
			Assert.Equal(0f, GameObject.Find("Logo").renderer.material.color.a);
			Play.Do("tap Tween Test");
			Play.Wait(0.6f);
			Assert.Equal(start, toggles.transform.position);
			Assert.Equal(1f, GameObject.Find("Logo").renderer.material.color.a);
		}

		[Fact]
		public void TheNewestHelperOfAKindWinsAndAStackedShakeKeepsItsRest()
		{
			Play.Boot();
			GameObject thing = Thing();
			Juicebox.juice.TweenPosition(thing, new Vector3(5, 0, 0), 1f);
			// A second position tween on the same thing leaves one helper after a frame, and the
			// newer, shorter tween sets the end at -5.
			Juicebox.juice.TweenPosition(thing, new Vector3(-5, 0, 0), 0.2f);
			Play.Wait(0.05f);
			Assert.Single(thing.GetComponents<JuiceboxHelper>());
			Play.Wait(0.3f);
			Assert.Equal(new Vector3(-5, 0, 0), thing.transform.position);

			GameObject shaken = Thing();
			Juicebox.juice.ShakeObject(shaken, 1, 1);
			Play.Wait(0.05f);
			// A shake started while one is running must give every helper a StartVector3 of zero,
			// the object's resting point, not a point mid-shake.
			Juicebox.juice.ShakeObject(shaken, 1, 1);
			Assert.All(shaken.GetComponents<JuiceboxHelper>(), h => Assert.Equal(Vector3.zero, h.StartVector3));
		}

		[Fact]
		public void EveryCurveStartsAtItsOriginAndEndsAtItsTarget()
		{
			foreach (Ease ease in Enum.GetValues(typeof(Ease))) {
				// Every Ease value maps 0 to 0 and 1 to 1 within three decimals.
				Assert.Equal(0f, UnityTween.easeValue(ease, 0f), 3);
				Assert.Equal(1f, UnityTween.easeValue(ease, 1f), 3);
			}
			var b = new Vector3(1, 1, 1);
			var c = new Vector3(2, -4, 0);
			Func<float, Vector3, Vector3, float, Vector3>[] curves = {
				JuiceboxTweens.Linear, JuiceboxTweens.QuadraticIn, JuiceboxTweens.QuadraticOut, JuiceboxTweens.QuadraticInOut,
				JuiceboxTweens.ExponentialIn, JuiceboxTweens.ExponentialOut, JuiceboxTweens.ExponentialInOut, JuiceboxTweens.BounceIn, JuiceboxTweens.BounceOut,
				JuiceboxTweens.BounceInOut, JuiceboxTweens.OvershootIn, JuiceboxTweens.OvershootOut, JuiceboxTweens.OvershootInOut,
				JuiceboxTweens.ElasticIn, JuiceboxTweens.ElasticOut, JuiceboxTweens.ElasticInOut };
			foreach (var curve in curves) {
				// Called as (2, b, c, 2), each Juicebox curve must return b + c, which is (3, -3,
				// 1).
				Assert.True((curve(2f, b, c, 2f) - (b + c)).magnitude < 0.01f, curve.Method.Name);
			}
		}
	}
}
