// Stand-in for DOTween (DG.Tweening), a library no registry here serves: the tweens the game calls, each
// moving its transform over its duration on the UnityEngine stand-in's frame clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum RotateMode { LocalAxisAdd }
	public enum Ease { Linear, OutBack }

	public class Tween {
		internal Transform target;
		internal float duration, elapsed;
		internal Action<float> apply;
		internal Ease ease;
		internal Action onComplete;
	}

	public static class DOTween {
		internal static List<Tween> tweens = new List<Tween>();
		internal static void step(float deltaTime) {
			foreach (Tween t in tweens.ToArray()) {
				// A tween whose target is destroyed stops.
				if (!t.target) {
					tweens.Remove(t);
					continue;
				}
				t.elapsed += deltaTime;
				// Without SetEase a tween runs linearly here; DOTween's own default ease is
				// OutQuad.
				float p = t.elapsed >= t.duration ? 1 : t.elapsed / t.duration;
				if (t.ease == Ease.OutBack) {
					float s = 1.70158f, q = p - 1;
					p = 1 + (s + 1) * q * q * q + s * q * q;
				}
				t.apply(p);
				if (t.elapsed >= t.duration) {
					tweens.Remove(t);
					t.onComplete?.Invoke();
				}
			}
		}
		static Tween add(Transform target, float duration, Action<float> apply) {
			Tween t = new Tween { target = target, duration = duration, apply = apply };
			tweens.Add(t);
			return t;
		}
		public static Tween DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode) {
			Quaternion from = t.localRotation;
			return add(t, duration, p => t.localRotation = from * Quaternion.Euler(endValue * p));
		}
		public static Tween DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) {
			// The snapping flag is ignored here.
			Vector3 from = t.position;
			return add(t, duration, p => t.position = from + (endValue - from) * p);
		}
		public static Tween DOLocalMoveX(this Transform t, float endValue, float duration) {
			float from = t.localPosition.x;
			return add(t, duration, p => t.localPosition = new Vector3(from + (endValue - from) * p, t.localPosition.y, t.localPosition.z));
		}
		public static Tween DOScaleX(this Transform t, float endValue, float duration) {
			float from = t.localScale.x;
			return add(t, duration, p => t.localScale = new Vector3(from + (endValue - from) * p, t.localScale.y, t.localScale.z));
		}
		// Random offsets that fade out, ending where the shake began.
		public static Tween DOShakePosition(this Transform t, float duration, float strength, int vibrato = 10, float randomness = 90, bool snapping = false) {
			// Vibrato, randomness and snapping are ignored here: each frame jumps to a fresh
			// random offset, unlike DOTween's shake.
			Vector3 from = t.position;
			return add(t, duration, p => t.position = from + new Vector3(next(), next()) * (strength * (1 - p)));
		}
		static float next() { return (float)UnityEngine.Random.rng.NextDouble() * 2 - 1; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween {
			t.ease = ease;
			return t;
		}
		public static T OnComplete<T>(this T t, Action action) where T : Tween {
			t.onComplete = action;
			return t;
		}
	}
}
