/*
 * Runs one short effect on its GameObject each frame: a positional shake, a position, scale or
 * renderer-color tween, an AudioSource volume fade, or a ParticleSystem playback. A public setup
 * method stores start, change and timing values in the public fields and selects Type. Update then
 * dispatches on Type to a per-frame routine that evaluates a JuiceboxTweens curve and writes the
 * result to the transform, material or audio source. A countdown armed by SetTimeout ends the
 * effect: it plays a tween back once if ReturnToOrigin is set, stops particles, or destroys this
 * component or the whole GameObject. Most setup methods finish by checking the other helpers on
 * the same object so that two helpers of one type do not fight.
 */
using UnityEngine;

public class JuiceboxHelper : MonoBehaviour {
		public enum JuiceType {
            none,
            shake,
		    tweenPosition,
		    tweenScale,
		    tweenColor,
            playParticles,
            playSound,
            fadeOut,
            fadeIn,
            fadeInSound,
            fadeOutSound
        }

        /// <summary>
        /// Selects the routine Update runs; it stays none until a setup method sets it, and then
        /// Update only runs the timeout countdown if one was armed.
        /// </summary>
        public JuiceboxHelper.JuiceType Type;

		public float Start;
		public float End;
		/// <summary>
		/// Per-effect rate: shake amplitude and frequency (speed * 100), or volume change per
		/// second for the sound fades.
		/// </summary>
		public float Change;
		/// <summary>
		/// Decay exponent handed to JuiceboxTweens.Shake (decay * 10); larger values damp the shake
		/// faster.
		/// </summary>
		public float Speed;
        public float ChangeTracker = 1f;
        /// <summary>
        /// Tween length in seconds, copied from SetTimeout so a ReturnToOrigin playback reuses the
        /// same length.
        /// </summary>
        public float Duration;

		public Vector3 StartVector3;
		public Vector3 EndVector3;
		/// <summary>
		/// End minus start, passed as the c argument of every vector curve.
		/// </summary>
		public Vector3 ChangeVector3;

		public Vector4 StartColor;
		public Vector4 EndColor;
		public Vector4 ChangeColor;

		/// <summary>
		/// When the countdown expires, a true value makes the tween play back once instead of
		/// ending; ReverseTweens clears it so the second expiry ends the component.
		/// </summary>
		public bool ReturnToOrigin;

		public JuiceboxTween Tween;
		/// <summary>
		/// Seconds since the current tween or shake began; curves are evaluated from this value,
		/// not accumulated frame by frame.
		/// </summary>
		public float TweenTimer;
		public float TimeoutTimer;

        private enum TimeoutType {
            none,
            component,
            gameObject
        }
		/// <summary>
		/// With none, no countdown runs, so the effect only ends by its own rule: fade-in destroys
		/// itself, and sound or particles destroy the object once they stop playing.
		/// </summary>
		private TimeoutType Timeout;

        #region Counter use
        public int Count;
        #endregion

        #region Shake properties
        /// <summary>
        /// Per-axis multiplier for the shake offset; a zero component disables shaking along that
        /// axis.
        /// </summary>
        public Vector3 FilterVector = new Vector3(1f, 1f, 1f);
        #endregion
		
        #region private funcs
        /// <summary>
        /// A duration of exactly 0 returns before anything is stored, so no countdown starts and
        /// Duration keeps its old value; componentOnly picks whether expiry destroys only this
        /// component or the GameObject.
        /// </summary>
        private void SetTimeout(float duration, bool componentOnly) {
		    if (duration == 0)
			    return;

            if (componentOnly)
                this.Timeout = TimeoutType.component;
            else
                this.Timeout = TimeoutType.gameObject;

			this.TimeoutTimer = duration;
			this.Duration = duration;
		}

        // Fix for when 2 of the same type of juicebox component are attached
        private void FixStart() {
            // Must run after Type is set, because the match compares this.Type; a newer shake
            // adopts the older shake's rest position and both keep running, while any other match
            // destroys the older helper, and a fade-out also removes a fade-in in progress.
            JuiceboxHelper[] m_helpers = this.GetComponents<JuiceboxHelper>();

            for (int i = 0; i < m_helpers.Length; i++) {
                JuiceboxHelper m_j = m_helpers[i];

                // Is not this
                if (m_j != this)
                {
                    if (m_j.Type == this.Type || 
                        (this.Type == JuiceType.fadeOutSound && 
                        m_j.Type == JuiceType.fadeInSound)) {

                        if (this.Type == JuiceType.shake)
                            this.StartVector3 = m_j.StartVector3;
                        else
                            Destroy(m_j);
                    }
                }
            }
        }
	#endregion

		// Update is called once per frame
		void Update () {
            // Both checks assume the matching component exists; the object is removed as soon as
            // the sound or particle system reports it is not playing.
            if (Type == JuiceType.playSound && !GetComponent<AudioSource>().isPlaying)
                Destroy(this.gameObject);

            if (Type == JuiceType.playParticles && !GetComponent<ParticleSystem>().isPlaying)
                Destroy(this.gameObject);

            // At most one per-frame routine runs, chosen by Type.
            if (Type == JuiceType.tweenPosition || Type == JuiceType.tweenScale) {
                DoTweenVector3();
            } else if (Type == JuiceType.tweenColor) {
                DoTweenColor();
            } else if (Type == JuiceType.fadeInSound) {
                DoFadeInSound();
            } else if (Type == JuiceType.fadeOutSound) {
                DoFadeOutSound();
            } else if (Type == JuiceType.shake) {
                DoShake();
            }

            // Branch order matters: ReturnToOrigin wins over destruction, and particles are
            // stopped rather than destroyed, so the isPlaying check above removes the object once
            // the system finishes. Example: EmitParticles(true, 3) calls Stop after about 3 s,
            // then a later frame destroys the GameObject.
            if (this.Timeout != TimeoutType.none) {
				if (TimeoutTimer > 0)
					TimeoutTimer -= Time.deltaTime;
                else if (ReturnToOrigin)
                    ReverseTweens();
                else if (this.Type == JuiceType.playParticles)
                    this.GetComponent<ParticleSystem>().Stop();
				else if (this.Timeout == TimeoutType.gameObject)
					Destroy(this.gameObject);
				else if (this.Timeout == TimeoutType.component)
					Destroy(this);
			}
		}

		#region per frame processing
		/// <summary>
		/// Clearing the flag first makes the playback happen once; resetting the timer restarts the
		/// curve from t = 0 with swapped endpoints, and each reverse routine re-arms the countdown
		/// with the same Duration.
		/// </summary>
		private void ReverseTweens() {
			this.ReturnToOrigin = false;
			this.TweenTimer = 0;

			if (Type == JuiceType.tweenPosition) {
                ReverseTweenPosition();
			} else if (Type == JuiceType.tweenScale) {
                ReverseTweenScale();
			} else if (Type == JuiceType.tweenColor) {
                ReverseTweenColor();
			}
		}

        /// <summary>
        /// Raises volume by Change per second until it reaches End, then removes only this
        /// component. Example: FadeInSound(2, 0.8) gives Change 0.4, so from 0 the target is
        /// reached after about 2 s.
        /// </summary>
        private void DoFadeInSound() {
            AudioSource aud = GetComponent<AudioSource>();
            if (aud.volume < this.End)
                aud.volume += this.Change * Time.deltaTime;
            else
                Destroy(this);
        }

        /// <summary>
        /// The doubled rate silences the sound in about half the requested duration; the component
        /// itself stays until the countdown ends it. Example: volume 1, duration 2 gives Change
        /// 0.5, silent after about 1 s, removed at 2 s.
        /// </summary>
        private void DoFadeOutSound() {
            AudioSource aud = GetComponent<AudioSource>();
            if (aud.volume > 0.0f)
                aud.volume -= this.Change * Time.deltaTime * 2.0f;
        }

		// Handle shake motion here
		private void DoShake() {
			// The three calls use the same arguments, so every axis gets the same offset before
			// FilterVector scales it; the offset is added to the current position and then pulled
			// back toward StartVector3, so the object settles at its rest position as the shake
			// amplitude decays.
			Vector3 m_motion = new Vector3(JuiceboxTweens.Shake(this.TweenTimer, this.Change, this.Speed) * this.FilterVector.x,
                                           JuiceboxTweens.Shake(this.TweenTimer, this.Change, this.Speed) * this.FilterVector.y,
                                           JuiceboxTweens.Shake(this.TweenTimer, this.Change, this.Speed) * this.FilterVector.z);

			this.transform.position = new Vector3(transform.position.x + m_motion.x, 
                                                  transform.position.y + m_motion.y, 
                                                  transform.position.z + m_motion.z);

            this.transform.position = Vector3.Lerp(this.transform.position, this.StartVector3, Time.deltaTime * 3.6f);

			this.TweenTimer += Time.deltaTime;
		}

		/// <summary>
		/// Position or scale is recomputed from TweenTimer each frame; a Tween value matched by no
		/// branch leaves m_eval at zero, and that zero vector is what gets written.
		/// </summary>
		private void DoTweenVector3() {
			Vector3 m_eval = new Vector3(0, 0, 0);

			float t = this.TweenTimer;
			Vector3 b = this.StartVector3;
			Vector3 c = this.ChangeVector3;
			float d = this.Duration;

			if (Tween == JuiceboxTween.linear)
				m_eval = JuiceboxTweens.Linear(t, b, c, d);
            else if (Tween == JuiceboxTween.easeOut)
                m_eval = this.ChangeVector3 * (-Mathf.Pow(2f, -10f * this.TweenTimer / this.Duration) + 1 ) + this.StartVector3;
			else if (Tween == JuiceboxTween.quadraticIn)
				m_eval = JuiceboxTweens.QuadraticIn(t, b, c, d);
			else if (Tween == JuiceboxTween.quadraticOut)
				m_eval = JuiceboxTweens.QuadraticOut(t, b, c, d);
			else if (Tween == JuiceboxTween.quadraticInOut)
				m_eval = JuiceboxTweens.QuadraticInOut(t, b, c, d);
			else if (Tween == JuiceboxTween.exponentialIn)
				m_eval = JuiceboxTweens.ExponentialIn(t, b, c, d);
			else if (Tween == JuiceboxTween.exponentialOut)
				m_eval = JuiceboxTweens.ExponentialOut(t, b, c, d);
			else if (Tween == JuiceboxTween.exponentialInOut)
				m_eval = JuiceboxTweens.ExponentialInOut(t, b, c, d);
			else if (Tween == JuiceboxTween.bounceOut)
				m_eval = JuiceboxTweens.BounceOut(t, b, c, d);
			else if (Tween == JuiceboxTween.bounceIn)
				m_eval = JuiceboxTweens.BounceIn(t, b, c, d);
			else if (Tween == JuiceboxTween.bounceInOut)
				m_eval = JuiceboxTweens.BounceInOut(t, b, c, d);
			else if (Tween == JuiceboxTween.overshootIn)
				m_eval = JuiceboxTweens.OvershootIn(t, b, c, d);
			else if (Tween == JuiceboxTween.overshootOut)
				m_eval = JuiceboxTweens.OvershootOut(t, b, c, d);
			else if (Tween == JuiceboxTween.overshootInOut)
				m_eval = JuiceboxTweens.OvershootInOut(t, b, c, d);
			else if (Tween == JuiceboxTween.elasticIn)
				m_eval = JuiceboxTweens.ElasticIn(t, b, c, d);
			else if (Tween == JuiceboxTween.elasticOut)
				m_eval = JuiceboxTweens.ElasticOut(t, b, c, d);
			else if (Tween == JuiceboxTween.elasticInOut)
				m_eval = JuiceboxTweens.ElasticInOut(t, b, c, d);

			// Set
			if (Type == JuiceType.tweenScale)
				transform.localScale = m_eval;
			else if (Type == JuiceType.tweenPosition)
				this.transform.position = m_eval;

			this.TweenTimer += Time.deltaTime;

			// Clamping holds the curve at its end value until the countdown fires, and makes t / d
			// exactly 1, which the elastic curves need to return b + c exactly.
			if (this.TweenTimer > this.Duration)
				this.TweenTimer = this.Duration;
		}

		/// <summary>
		/// Same dispatch as the vector tween, but on RGBA as a Vector4; TweenTimer is not clamped
		/// here, so frames before the countdown fires evaluate the curve with t past Duration.
		/// </summary>
		private void DoTweenColor() {
			Vector4 m_eval = new Vector4(0, 0, 0, 0);

			float t = this.TweenTimer;
			Vector4 b = this.StartColor;
			Vector4 c = this.ChangeColor;
			float d = this.Duration;

			if (Tween == JuiceboxTween.linear)
				m_eval = JuiceboxTweens.Linear(t, b, c, d);
            else if (Tween == JuiceboxTween.easeOut)
                m_eval = this.ChangeColor * (-Mathf.Pow(2f, -10f * this.TweenTimer / this.Duration) + 1 ) + this.StartColor;
			else if (Tween == JuiceboxTween.quadraticIn)
				m_eval = JuiceboxTweens.QuadraticIn(t, b, c, d);
			else if (Tween == JuiceboxTween.quadraticOut)
				m_eval = JuiceboxTweens.QuadraticOut(t, b, c, d);
			else if (Tween == JuiceboxTween.quadraticInOut)
				m_eval = JuiceboxTweens.QuadraticInOut(t, b, c, d);
			else if (Tween == JuiceboxTween.exponentialIn)
				m_eval = JuiceboxTweens.ExponentialIn(t, b, c, d);
			else if (Tween == JuiceboxTween.exponentialOut)
				m_eval = JuiceboxTweens.ExponentialOut(t, b, c, d);
			else if (Tween == JuiceboxTween.exponentialInOut)
				m_eval = JuiceboxTweens.ExponentialInOut(t, b, c, d);
			else if (Tween == JuiceboxTween.bounceOut)
				m_eval = JuiceboxTweens.BounceOut(t, b, c, d);
			else if (Tween == JuiceboxTween.bounceIn)
				m_eval = JuiceboxTweens.BounceIn(t, b, c, d);
			else if (Tween == JuiceboxTween.bounceInOut)
				m_eval = JuiceboxTweens.BounceInOut(t, b, c, d);
			else if (Tween == JuiceboxTween.overshootIn)
				m_eval = JuiceboxTweens.OvershootIn(t, b, c, d);
			else if (Tween == JuiceboxTween.overshootOut)
				m_eval = JuiceboxTweens.OvershootOut(t, b, c, d);
			else if (Tween == JuiceboxTween.overshootInOut)
				m_eval = JuiceboxTweens.OvershootInOut(t, b, c, d);
			else if (Tween == JuiceboxTween.elasticIn)
				m_eval = JuiceboxTweens.ElasticIn(t, b, c, d);
			else if (Tween == JuiceboxTween.elasticOut)
				m_eval = JuiceboxTweens.ElasticOut(t, b, c, d);
			else if (Tween == JuiceboxTween.elasticInOut)
				m_eval = JuiceboxTweens.ElasticInOut(t, b, c, d);

			// Reading Renderer.material gives this renderer its own material instance, so only
			// this object changes color.
			GetComponent<Renderer>().material.color = m_eval;

			this.TweenTimer += Time.deltaTime;
		}
		#endregion

		#region exposed funcs
		/// <summary>
		/// Arms a GameObject-destroying countdown without changing Type, so it can follow any other
		/// setup call.
		/// </summary>
		public void TimeoutObject(float duration) {
			SetTimeout(duration, false);
		}

		// Shake function
		public void Shake(float speed, float decay, Vector3 direction) {
			// StartVector3 is the rest position the shake is pulled back to.
			Type = JuiceType.shake;
			StartVector3 = this.transform.position;

			// Juice these to core values
			Change = speed * 100;
			Speed = decay * 10;

			FilterVector = direction;
			// The countdown ends only this component. Example: decay 0.5 gives Speed 5 and a
			// timeout of 8 s; decay 0 makes 4 / decay float infinity, so the countdown never
			// expires.
			SetTimeout(4 / decay, true);
            FixStart();
		}

        // Fade in sound
        public void FadeInSound(float duration, float volume) {
            this.Type = JuiceType.fadeInSound;
            // No countdown is armed; DoFadeInSound ends this effect itself once volume reaches
            // End.
            this.Change = volume / duration;
            this.End = volume;
        }

        // Fade out sound
        public void FadeOutSound(float duration, bool destroyObject) {
            Type = JuiceType.fadeOutSound;
            // Rate is derived from the current volume so it reaches zero; destroyObject true makes
            // expiry remove the whole GameObject.
            Change = GetComponent<AudioSource>().volume / duration;
            SetTimeout(duration, !destroyObject);
            FixStart();
        }

		// Tween position
		public void TweenPosition(Vector3 target, JuiceboxTween tween, float duration, bool returnToOrigin) {
			// The duration doubles as the countdown, so the tween ends when the curve reaches t =
			// d.
			this.ReturnToOrigin = returnToOrigin;
			this.EndVector3 = target;
			this.StartVector3 = this.transform.position;
			this.ChangeVector3 = this.EndVector3 - this.StartVector3;
			this.Type = JuiceType.tweenPosition;
			this.Tween = tween;
			this.SetTimeout(duration, true);
            FixStart();
		}
		
		// Reverse tween position
		private void ReverseTweenPosition() {
			// Swapping endpoints makes the playback run from the target back to the original
			// start.
			Vector3 m_storedVec = this.EndVector3;
			this.EndVector3 = this.StartVector3;
			this.StartVector3 = m_storedVec;
			this.ChangeVector3 = this.EndVector3 - this.StartVector3;
			this.SetTimeout(this.Duration, true);
		}
		
		// Tween scale
		public void TweenScale(Vector3 target, JuiceboxTween tween, float duration, bool returnToOrigin) {
			this.ReturnToOrigin = returnToOrigin;
			this.EndVector3 = target;
			// Uses localScale because DoTweenVector3 writes scale to localScale.
			this.StartVector3 = this.transform.localScale;
			this.ChangeVector3 = this.EndVector3 - this.StartVector3;
			this.Type = JuiceType.tweenScale;
			this.Tween = tween;
			this.SetTimeout(duration, true);
            FixStart();
		}
		
		// Reverse tween scale
		private void ReverseTweenScale() {
			Vector3 m_storedVec = this.EndVector3;
			this.EndVector3 = this.StartVector3;
			this.StartVector3 = m_storedVec;
			this.ChangeVector3 = this.EndVector3 - this.StartVector3;
			this.SetTimeout(this.Duration, true);
		}
		
		// Tween color
		public void TweenColor(Vector4 target, JuiceboxTween tween, float duration, bool returnToOrigin) {
			this.ReturnToOrigin = returnToOrigin;
			this.EndColor = target;
			// Color converts to Vector4 as (r, g, b, a), so each channel is tweened independently.
			this.StartColor = (Vector4)GetComponent<Renderer>().material.color;
			this.ChangeColor = this.EndColor - this.StartColor;
			this.Type = JuiceType.tweenColor;
			this.Tween = tween;
			this.SetTimeout(duration, true);
            FixStart();
		}
		
		// Reverse tween color
		private void ReverseTweenColor() {
			Vector4 m_storedColor = this.EndColor;
			this.EndColor = this.StartColor;
			this.StartColor = m_storedColor;
			this.ChangeColor = this.EndColor - this.StartColor;
			this.SetTimeout(this.Duration, true);
		}

		public void EmitParticles(bool loop, float timeoutDuration) {
			Type = JuiceType.playParticles;

			ParticleSystem m_system = this.GetComponent<ParticleSystem>();

			// Only looping systems get a countdown; a non-looping one is removed by the isPlaying
			// check once it finishes.
			if (loop) {
				m_system.loop = true;
				SetTimeout(timeoutDuration, false);
			} else {
                m_system.loop = false;
            }

			m_system.Play();
		}
		#endregion
}
