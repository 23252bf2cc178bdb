// Stand-in for the Unity engine (the host, not rebuilt): animator, sound, camera, line and UI
// components. There is no renderer and no sound device: they keep the values that they are given.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public class Animator : Behaviour
	{
		readonly Dictionary<object, object> values = new Dictionary<object, object>();

		T Get<T>(object key) => values.TryGetValue(key, out var value) ? (T)value : default;

		public void SetFloat(string name, float value) => values[name] = value;
		public float GetFloat(string name) => Get<float>(name);
		public void SetBool(string name, bool value) => values[name] = value;
		public bool GetBool(string name) => Get<bool>(name);
		/// <summary>
		/// IK weights and goals are only stored and read back; Unity's Animator would pose the
		/// avatar's hands and feet with them.
		/// </summary>
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => values[("position weight", goal)] = value;
		public float GetIKPositionWeight(AvatarIKGoal goal) => Get<float>(("position weight", goal));
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) => values[("rotation weight", goal)] = value;
		public float GetIKRotationWeight(AvatarIKGoal goal) => Get<float>(("rotation weight", goal));
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => values[goal] = goalPosition;
		public Vector3 GetIKPosition(AvatarIKGoal goal) => Get<Vector3>(goal);
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) => values[("rotation", goal)] = goalRotation;
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying is only ever set, never cleared, while in Unity it turns false once the clip
		/// has played to its end.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class Camera : Behaviour { }

	public class Texture2D : Object { }

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[0];

		public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }

		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition(int index) => positions[index];
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class CanvasRenderer
	{
		float alpha = 1;

		public void SetAlpha(float alpha) => this.alpha = alpha;
		public float GetAlpha() => alpha;
	}

	public class Image : MonoBehaviour
	{
		public CanvasRenderer canvasRenderer = new CanvasRenderer();

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => StartCoroutine(Fade(alpha, duration, ignoreTimeScale));

		IEnumerator Fade(float alpha, float duration, bool ignoreTimeScale)
		{
			float from = canvasRenderer.GetAlpha();
			for (float t = 0; t < duration;) {
				yield return null;
				t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				canvasRenderer.SetAlpha(from + (alpha - from) * Math.Min(t / duration, 1));
			}
		}
	}
}
