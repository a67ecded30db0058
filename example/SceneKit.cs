// The example's builders for scene objects: the host's part, standing in for the scenes and
// prefabs that Unity's editor would hold. Sprites are blank placeholders.
using System.Collections.Generic;
using UnityEngine;

public static class SceneKit
{
	public static readonly Sprite Blank = new Sprite();

	/// <summary>An object named name under parent at the local place x, y, z.</summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	/// <summary>An object with a placeholder sprite.</summary>
	public static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = Obj(name, parent, x, y, z, active);
		go.AddComponent<SpriteRenderer>().sprite = Blank;
		return go;
	}

	/// <summary>A text label.</summary>
	public static TextMesh Label(string name, GameObject parent, float x, float y, string text = "")
	{
		TextMesh label = Obj(name, parent, x, y).AddComponent<TextMesh>();
		label.text = text;
		return label;
	}

	/// <summary>A tappable sprite: a BoxCollider2D of w by h world units and a click sound.</summary>
	public static BoxCollider2D Button(string name, GameObject parent, float x, float y, float w = 1, float h = 1, bool active = true)
	{
		GameObject go = Sprite(name, parent, x, y, 0, active);
		go.AddComponent<AudioSource>();
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		return box;
	}

	/// <summary>The scene's main camera, orthographic, looking along +z.</summary>
	public static Camera MainCamera(float size = 5, float z = -10)
	{
		GameObject go = Obj("Main Camera", null, 0, 0, z);
		go.tag = "MainCamera";
		Camera camera = go.AddComponent<Camera>();
		camera.orthographicSize = size;
		return camera;
	}

	/// <summary>n children of parent named prefix1..prefixN, in a row.</summary>
	public static List<GameObject> Row(string prefix, GameObject parent, int n, float y, bool active = true)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < n; i++)
		{
			list.Add(Sprite(prefix + (i + 1), parent, -2 + i, y, 0, active));
		}
		return list;
	}
}
