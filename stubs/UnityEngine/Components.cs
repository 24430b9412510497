// A plain stand-in for the Unity engine (not Unity itself): renderers, audio, camera and 2D physics as plain data.
namespace UnityEngine
{
	public enum KeyCode
	{
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3,
		JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7
	}
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }
	public enum LineAlignment { View, TransformZ }
	public enum CollisionDetectionMode2D { Discrete, Continuous }

	public class Renderer : Component
	{
		public string sortingLayerName = string.Empty;
		public int sortingOrder;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		/// <summary>
		/// In this stub the bounds are centered on the transform position and ignore rotation. In
		/// Unity, bounds also follow the sprite's pivot and the rotation.
		/// </summary>
		public Bounds bounds
		{
			get {
				var s = transform.lossyScale;
				var size = sprite == null ? Vector3.zero : sprite.bounds.size;
				return new Bounds(transform.position, new Vector3(size.x * s.x, size.y * s.y, 0));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public LineAlignment alignment;
		public int positionCount;
		public float startWidth;
		public float endWidth;
		public int numCapVertices;
		public Vector3[] positions = new Vector3[0];
		public void SetPosition(int index, Vector3 position)
		{
			if (positions.Length < positionCount) { System.Array.Resize(ref positions, positionCount); }
			positions[index] = position;
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public int fontSize;
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = Vector2.one;
	}

	public class Rigidbody2D : Component
	{
		public bool freezeRotation;
		public float angularDrag;
		public float gravityScale = 1;
		public CollisionDetectionMode2D collisionDetectionMode;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// In this stub isPlaying stays true once Play has a clip. In Unity it turns false when the
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic = true;
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get {
				foreach (var go in Engine.objects) {
					if (go.tag != "MainCamera" || !go.activeInHierarchy) { continue; }
					var cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) { return cam; }
				}
				return null;
			}
		}

		/// <summary>
		/// Uses orthographic math whatever the orthographic flag says, and ignores camera rotation,
		/// unlike Unity.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			float h = orthographicSize * 2f;
			float w = h * (Screen.width * rect.width) / (Screen.height * rect.height);
			var c = transform.position;
			return new Vector3((position.x - c.x) / w + 0.5f, (position.y - c.y) / h + 0.5f, position.z - c.z);
		}
	}
}
