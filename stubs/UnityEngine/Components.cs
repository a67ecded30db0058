// Stand-in for the Unity engine (not Unity's code, written from the scripts' calls):
// Camera (orthographic model), Renderer, SpriteRenderer, Sprite, Material, TextMesh, AudioSource,
// Animator, TextAsset. Nothing is drawn; a sound played is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Orthographic, looking along its forward (+z unrotated); orthographicSize is the half-height of
	// the view in world units, the view is centred on the camera's position.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		const float Near = 0.3f;

		// The enabled camera of an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
				{
					if (!g.wasLive || g.tag != "MainCamera") continue;
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ViewportToWorldPoint(Vector3 v) =>
			transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * HalfWidth, (v.y - 0.5f) * 2 * orthographicSize, v.z);

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			return new Vector3(l.x / (2 * HalfWidth) + 0.5f, l.y / (2 * orthographicSize) + 0.5f, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) =>
			ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));

		public Ray ScreenPointToRay(Vector3 p) =>
			new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, Near)), transform.rotation * Vector3.forward);
	}

	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	// Play prints "Sound: NAME" (nothing is heard); a disabled source or one on an inactive object
	// does not play, as in Unity.
	public class AudioSource : Behaviour
	{
		public void Play()
		{
			if (enabled && gameObject.wasLive) Console.WriteLine("Sound: " + name);
		}
	}

	// Parameters and the played state; the host's AnimationEvents stand in for the clips' events.
	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

		// Host entry: the state last played, as the screen shows it.
		public string playedState { get; private set; }

		public void Play(string stateName)
		{
			if (enabled) playedState = stateName;
		}

		public void SetBool(string name, bool value)
		{
			bool old = GetBool(name);
			m_bools[name] = value;
			if (value && !old && enabled) Engine.FireAnim(gameObject, 1, name);
		}

		public bool GetBool(string name) => m_bools.TryGetValue(name, out bool b) && b;

		// Unity rebinds an Animator when its object is deactivated: the parameters go back to default.
		internal void ResetState() => m_bools.Clear();
	}

	public class TextAsset : Object
	{
		public string text { get; }
		internal TextAsset(string text) { this.text = text; }
	}
}
