// Stand-in for the Unity engine's animation, audio and rendering: Animator keeps the parameters
// set on it and plays no clips; audio, renderers, cameras and gizmos keep their values and make no
// output, and the screen takes no resolution.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1;
		internal override Component Clone()
		{
			Animator copy = (Animator)base.Clone();
			copy.parameters = new Dictionary<string, object>(parameters);
			return copy;
		}
		/// <summary>
		/// A trigger stays true until SetBool or SetTrigger overwrites it, because no transition
		/// consumes it; in Unity it resets once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0; }
		/// <summary>No clips play here: one blank clip of length 0.</summary>
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new[] { new AnimatorClipInfo { clip = new AnimationClip() } }; }
	}

	public struct AnimatorClipInfo { public AnimationClip clip; }
	public class AnimationClip : Object { public float length; }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, since nothing plays; in Unity it turns false when the
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public int sortingOrder;
		public string sortingLayerName = "Default";
		internal override Component Clone()
		{
			Renderer copy = (Renderer)base.Clone();
			copy.material = new Material { mainTextureOffset = material.mainTextureOffset };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public static class Screen
	{
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
