/*
 * Moves, scales and shows or hides a HUD widget when a tween or reset is broadcast for its
 * HUDTweenType. The static Raise methods pass each request to the HUDTweenManager singleton, which
 * raises the events. Every HUDTween that subscribed in Start and whose type matches then animates
 * toward its deploy targets on a tween, or back to its default targets on a reset. The callback
 * variants also start a coroutine on the manager that runs the callback once the duration has
 * passed. A static quit flag and a static prevent flag gate every raise.
 */
using System;
using System.Collections;
using UnityEngine;

public class HUDTween : MonoBehaviour {
	/// <summary>
	/// While true, the plain RaiseTween and RaiseReset drop each request, but the callback variants
	/// still schedule their callback after the delay.
	/// </summary>
	public static bool MomentarilyPreventOtherTweens = false;

	//Settings
	public HUDTweenType type;
	public bool isPositionLocal;
	public Transform defaultPosition;
	public Transform deployPosition;
	public bool performScaleTransition;
	public bool performActivationToggle;
	public bool performPositionTransition = true;
	public bool useOverrideVectorIfSupplied = true;
	public Vector3 defaultScale = Vector3.one;
	public Vector3 deployScale = Vector3.one;
	public bool defaultActivation = true;

	public EaseType deployEase = EaseType.EaseOutBack;
	public EaseType retractEase = EaseType.EaseOutBack;

	const float deployDuration = 0.5f;
	public const float retractDuration = 0.5f;

	/// <summary>
	/// Static, so once any instance sees the application quit, every Raise method returns early;
	/// nothing here clears it.
	/// </summary>
	private static bool isQuitting = false;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDestroy keeps destroyed widgets from receiving later
	/// events.
	/// </summary>
	void Start() {
		//whenever the event is raised,
		HUDTweenManager.Tween += OnTween;
		HUDTweenManager.Reset += OnReset;
	}

	void OnDestroy() {
		//stop listening
		HUDTweenManager.Tween -= OnTween;
		HUDTweenManager.Reset -= OnReset;
	}

	void OnApplicationQuit() {
		isQuitting = true;
	}

	/// <summary>
	/// The duration drives both the animation and the callback delay, so the callback runs as the
	/// tween ends (0.5 s by default).
	/// </summary>
	public static void RaiseTweenWithCallback( HUDTweenType t, Action callback, Vector2? vector = null, float duration = deployDuration) {
		if( isQuitting ) {
			return;
		}

		RaiseTween( t, vector, duration );
		HUDTweenManager.Instance.StartCoroutine( TweenCallback( duration, callback ) );
	}

	public static void RaiseResetWithCallback( HUDTweenType t, Action callback, Vector2? vector = null, float duration = deployDuration) {
		if( isQuitting ) {
			return;
		}

		RaiseReset( t, vector, duration );
		HUDTweenManager.Instance.StartCoroutine( TweenCallback( duration, callback ) );
	}

	/// <summary>
	/// These overloads take no duration, so both the animation and the callback delay are fixed at
	/// deployDuration.
	/// </summary>
	public static void RaiseTween( HUDTweenType t, Action callback, Vector2? vector = null ) {
		if( isQuitting ) {
			return;
		}

		RaiseTween( t, vector, deployDuration );
		HUDTweenManager.Instance.StartCoroutine( TweenCallback( deployDuration, callback ) );
	}

	public static void RaiseReset( HUDTweenType t, Action callback, Vector2? vector = null ) {
		if( isQuitting ) {
			return;
		}

		RaiseReset( t, vector, deployDuration );
		HUDTweenManager.Instance.StartCoroutine( TweenCallback( deployDuration, callback ) );
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so a changed Time.timeScale stretches or shortens the
	/// delay; a null callback is skipped.
	/// </summary>
	public static IEnumerator TweenCallback( float delay, Action callback ) {
		yield return new WaitForSeconds( delay );

		if( callback != null ) {
			callback();
		}
	}

	public static void RaiseTween( HUDTweenType t, Vector2? vector = null, float duration = deployDuration ) {
		if( isQuitting ) {
			return;
		}

		HUDTweenManager instance = HUDTweenManager.Instance;

		if( instance != null && !MomentarilyPreventOtherTweens ) {
			instance.RaiseTween( t, duration, vector );
		}
	}

	public static void RaiseReset( HUDTweenType t, Vector2? vector = null, float duration = deployDuration ) {
		if( isQuitting ) {
			return;
		}

		HUDTweenManager instance = HUDTweenManager.Instance;

		if( instance != null && !MomentarilyPreventOtherTweens ) {
			instance.RaiseReset( t, duration, vector );
		}
	}

	/// <summary>
	/// Only instances whose type matches react; the position, scale and visibility steps each run
	/// only if their flag is set.
	/// </summary>
	void OnTween(HUDTweenType t, float duration, Vector2? vector) {
		if (t == type) {
			ZTween.Group group = ZTween.CreateGroup();

			ZTween.Ease ease = deployEase.Convert();

			if (performPositionTransition) {
                Vector3 pos = new Vector3();
                // An override vector is an offset from the current local position: localPosition
                // (100, 200, 0) with vector (10, -5) targets (110, 195, 0), and z is kept.
                if (vector != null && useOverrideVectorIfSupplied) {
                    Vector2 v2 = vector.Value;
                    pos = transform.localPosition;
                    pos.x += v2.x;
                    pos.y += v2.y;

                    group.LocalMoveTo(gameObject, pos, duration, ease, 0);
                }
                else if (isPositionLocal) {
					group.LocalMoveTo(gameObject, deployPosition.localPosition, duration, ease, 0);
				}
                else {
					group.MoveTo(gameObject, deployPosition.position, duration,  ease, 0);
				}
			}

			// Execute scale transition if appropriate
			if (performScaleTransition) {
				group.ScaleTo(gameObject, deployScale, duration, ease, 0);
			}

			// Visibility switches at once to the opposite of defaultActivation and does not wait
			// for the movement.
			if (performActivationToggle) {
				UIHelper.SetWidgetsVisible(gameObject, !defaultActivation);
			}
		}
	}

	/// <summary>
	/// Mirrors OnTween but uses retractEase and the default targets, so a reset returns what a
	/// tween deployed.
	/// </summary>
	void OnReset(HUDTweenType t, float duration, Vector2? vector) {
		if (t == type) {
			ZTween.Group group = ZTween.CreateGroup();
			ZTween.Ease ease = retractEase.Convert();

			if (performPositionTransition) {
                Vector3 pos = new Vector3();
                // The override is still relative, so after a finished tween by (10, -5), a reset
                // with (-10, 5) returns to the start.
                if (vector.HasValue && useOverrideVectorIfSupplied) {
                    var v2 = vector.Value;
                    pos = transform.localPosition;
                    pos.x += v2.x;
                    pos.y += v2.y;

                    group.LocalMoveTo(gameObject, pos, duration, ease, 0);
                }
                else if (isPositionLocal) {
					group.LocalMoveTo(gameObject, defaultPosition.localPosition, duration, ease, 0);
				}
                else {
					group.MoveTo(gameObject, defaultPosition.position, duration, ease, 0);
				}
			}

			// Execute scale transition if appropriate
			if (performScaleTransition) {
				group.ScaleTo(gameObject, defaultScale, duration, ease, 0);
			}

			// Restores defaultActivation immediately, undoing the switch made in OnTween.
			if (performActivationToggle) {
				UIHelper.SetWidgetsVisible(gameObject, defaultActivation);
			}
		}
	}
}
