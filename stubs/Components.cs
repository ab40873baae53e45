// Stand-in for Unity's built-in components, not Unity itself: camera, 2D physics as boxes,
// sprites, sound that prints its speaker, an animator that keeps bools, and the UI graphics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Sprite : Object
	{
		public Texture texture;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// A 1920 x 1080 screen seen through an orthographic camera.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main { get { return Engine.All<Camera>().FirstOrDefault(); } }
		public float aspect { get { return 1920f / 1080f; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / 1920f * 2f - 1f) * orthographicSize * aspect, c.y + (p.y / 1080f * 2f - 1f) * orthographicSize, c.z + p.z);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	// A box of the given size around its object.
	public class Collider2D : Behaviour
	{
		public Vector2 size;
	}

	public struct RaycastHit2D
	{
		public Transform transform;
		public Vector2 point;
	}

	public static class Physics2D
	{
		static HashSet<(int, int)> _ignored = new HashSet<(int, int)>();

		static (int, int) Pair(int layer1, int layer2) { return (System.Math.Min(layer1, layer2), System.Math.Max(layer1, layer2)); }
		public static void IgnoreLayerCollision(int layer1, int layer2) { _ignored.Add(Pair(layer1, layer2)); }
		internal static bool Ignores(int layer1, int layer2) { return _ignored.Contains(Pair(layer1, layer2)); }

		// The nearest box on the ray, skipping layer 2 (Ignore Raycast).
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			RaycastHit2D hit = new RaycastHit2D();
			direction = direction * (1f / direction.magnitude);
			foreach (Collider2D c in Engine.All<Collider2D>().Where(c => c.enabled && c.gameObject.layer != 2))
			{
				Vector2 p = c.transform.position;
				float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { p.x - c.size.x / 2f, p.y - c.size.y / 2f }, hi = { p.x + c.size.x / 2f, p.y + c.size.y / 2f };
				float near = 0f, far = distance;
				for (int k = 0; k < 2; k++)
				{
					if (d[k] == 0f)
					{
						if (o[k] < lo[k] || o[k] > hi[k])
							far = -1f;
						continue;
					}
					float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near <= far)
				{
					hit.transform = c.transform;
					hit.point = origin + direction * near;
					distance = near;
				}
			}
			return hit;
		}
	}

	// Calls OnBecameInvisible on its object when it leaves the main camera's view.
	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		internal bool visible;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake;

		void OnEnable()
		{
			if (playOnAwake)
				Play();
		}

		public void Play() { System.Console.WriteLine("♪ " + name); }
	}

	// Clips are art and are not rebuilt; a bullet's flight clip stands as a forward speed.
	public class Animator : Behaviour
	{
		public float flightSpeed;
		public Dictionary<string, bool> bools { get; } = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }

	public class RawImage : Graphic
	{
		public Texture texture;

		public void SetNativeSize() { ((RectTransform)transform).sizeDelta = new Vector2(texture.width, texture.height); }
	}
}

namespace UnityEngine.EventSystems
{
	// There is no UI raycast here: UI presses arrive as messages.
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		void OnEnable() { current = this; }

		public bool IsPointerOverGameObject(int pointerId = -1) { return false; }
	}
}
