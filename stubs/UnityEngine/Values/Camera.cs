// Stand-in for Unity's UnityEngine.Camera: keeps its settings and does the projection maths
// (world <-> screen through its transform, perspective or orthographic) against its target texture
// or the Screen; Render draws nothing.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		// viewport rectangle, in parts of the target (0..1)
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		// The first enabled camera of the active scene objects tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
				{
					if (go.activeInHierarchy && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled)
						{
							return c;
						}
					}
				}
				return null;
			}
		}

		// The camera being drawn with: none, as nothing is drawn.
		public static Camera current
		{
			get { return null; }
		}

		private int TargetWidth { get { return (object)targetTexture != null ? targetTexture.width : Screen.width; } }
		private int TargetHeight { get { return (object)targetTexture != null ? targetTexture.height : Screen.height; } }

		public Rect pixelRect
		{
			get
			{
				return new Rect(rect.x * TargetWidth, rect.y * TargetHeight, rect.width * TargetWidth, rect.height * TargetHeight);
			}
		}

		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		public float aspect
		{
			get
			{
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		// Half the view's height at distance z in front of the camera.
		private float HalfHeightAt(float z)
		{
			return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		// Screen pixels from the bottom-left; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float halfH = HalfHeightAt(local.z);
			float halfW = halfH * aspect;
			Rect r = pixelRect;
			float nx = halfW != 0f ? local.x / halfW : 0f;
			float ny = halfH != 0f ? local.y / halfH : 0f;
			return new Vector3(r.x + (nx + 1f) * 0.5f * r.width, r.y + (ny + 1f) * 0.5f * r.height, local.z);
		}

		// The world point at screen pixel (x, y) and distance z in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			float nx = r.width != 0f ? (position.x - r.x) / r.width * 2f - 1f : 0f;
			float ny = r.height != 0f ? (position.y - r.y) / r.height * 2f - 1f : 0f;
			float halfH = HalfHeightAt(position.z);
			Vector3 local = new Vector3(nx * halfH * aspect, ny * halfH, position.z);
			Transform t = transform;
			return t.position + t.rotation * local;
		}

		// A ray from the near plane through the screen pixel.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}

		// Draws the view into the target: nothing is drawn here.
		public void Render()
		{
		}
	}
}
