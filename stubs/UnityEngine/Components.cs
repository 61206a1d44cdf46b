// Stand-in for the Unity engine (not Unity itself): the engine's own components. Nothing is drawn
// and no sound is played; each keeps the state a renderer, camera, collider or speaker would use.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { rect = rect };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's pixels at 100 a unit, centred on the position.</summary>
		public Bounds bounds
		{
			get
			{
				var half = new Vector3(sprite.rect.width / 200, sprite.rect.height / 200, 0);
				return new Bounds { min = transform.position - half, max = transform.position + half };
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				var go = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy);
				return go == null ? null : go.GetComponent(typeof(Camera)) as Camera;
			}
		}

		/// <summary>Pixels of the 640x1136 screen, origin at the bottom left, to world units.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var unit = 2 * orthographicSize / 1136;
			var centre = transform.position;
			return new Vector3(centre.x + (position.x - 320) * unit, centre.y + (position.y - 568) * unit, centre.z);
		}
	}

	public class GUILayer : Behaviour
	{
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class AudioClip : Object
	{
	}

	/// <summary>A speaker stand-in: no sound, but the clip, mute, playing and the last clip played once are kept.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying;
		public AudioClip lastOneShot;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			lastOneShot = clip;
		}
	}
}
