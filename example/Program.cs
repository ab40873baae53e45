// Plays the Unity player's part, not Unity itself: builds the scenes (Scenes.cs) and drives frames
// and input from commands typed one a line on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static List<Touch> _touches = new List<Touch>();

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Start()
	{
		Engine.Scenes = Scenes.Build;
		Application.LoadLevel(0);
		Engine.Frame();
	}

	public static void Do(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a.Length == 0 ? "" : a[0])
		{
			case "wait":
				for (int i = (int)Math.Round(F(a[1]) * 60f); i > 0; i--)
					Engine.Frame();
				break;
			case "mouse":
				Input.mousePosition = new Vector3(F(a[1]), F(a[2]));
				break;
			case "press":
				Input.button = Input.buttonDown = true;
				break;
			case "release":
				Input.button = false;
				break;
			case "touch":
			case "lift":
				int id = int.Parse(a[1]), k = _touches.FindIndex(t => t.fingerId == id);
				Touch touch = new Touch { fingerId = id, position = a.Length > 3 ? new Vector2(F(a[2]), F(a[3])) : Vector2.zero };
				if (a[0] == "lift")
					_touches.RemoveAll(t => t.fingerId == id);
				else if (k < 0)
					_touches.Add(touch);
				else
					_touches[k] = touch;
				Input.touches = _touches.ToArray();
				break;
			case "key":
				Input.keyDown = Enum.Parse<KeyCode>(a[1]);
				break;
			case "send":
				GameObject target = Find(a[1]);
				if (target == null)
					Console.WriteLine("no active object " + a[1]);
				else
					target.SendMessage(a[2], a.Length > 3 ? a[3] : null);
				break;
			case "load":
				Application.LoadLevel(int.Parse(a[1]));
				break;
			case "show":
				foreach (GameObject g in Engine.Roots.ToArray())
					Show(g.transform, "");
				break;
			case "":
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	// The active object of that name; NAME#N is the Nth of them.
	public static GameObject Find(string name)
	{
		string[] p = name.Split('#');
		return Engine.Roots.SelectMany(g => Active(g.transform)).Where(g => g.name == p[0]).ElementAtOrDefault(p.Length > 1 ? int.Parse(p[1]) - 1 : 0);
	}

	static IEnumerable<GameObject> Active(Transform t)
	{
		return t.gameObject.activeInHierarchy ? new[] { t.gameObject }.Concat(t.Cast<Transform>().SelectMany(Active)) : new GameObject[0];
	}

	static void Show(Transform t, string indent)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		RectTransform rect = t as RectTransform;
		Vector2 p = rect != null ? rect.anchoredPosition : (Vector2)t.position;
		float z = t.eulerAngles.z;
		string turn = N(z > 180f ? z - 360f : z);
		string line = indent + t.name + " (" + N(p.x) + ", " + N(p.y) + ")" + (turn == "0" ? "" : " turned " + turn);
		if (rect != null)
			line += " size " + N(rect.sizeDelta.x) + "x" + N(rect.sizeDelta.y);
		Text text = t.GetComponent<Text>();
		if (text != null)
			line += " \"" + text.text + "\"" + (text.color.a < 1f ? " alpha " + N(text.color.a) : "");
		Image image = t.GetComponent<Image>();
		if (image != null)
			line += " alpha " + N(image.color.a);
		RawImage raw = t.GetComponent<RawImage>();
		if (raw != null && raw.enabled)
			line += " texture " + (raw.texture == null ? "none" : raw.texture.name);
		SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.sprite != null)
			line += " sprite " + sprite.sprite.name;
		SkeletonAnimation skeleton = t.GetComponent<SkeletonAnimation>();
		if (skeleton != null)
		{
			Color c = skeleton.Skeleton.GetColor();
			line += " animation " + skeleton.AnimationName + " colour " + N(c.r) + "," + N(c.g) + "," + N(c.b) + "," + N(c.a);
		}
		Animator animator = t.GetComponent<Animator>();
		if (animator != null)
			line += string.Concat(animator.bools.Select(b => " " + b.Key + "=" + b.Value));
		Console.WriteLine(line);
		foreach (Transform child in t)
			Show(child, indent + "  ");
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static string N(float v) { return Math.Round(v, 2).ToString(CultureInfo.InvariantCulture); }
}
