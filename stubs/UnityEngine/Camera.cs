// Stands in for UnityEngine.Camera (main camera, orthographic size, aspect, viewport rect) with a plain
// orthographic screen<->world mapping around the camera's position, and RectTransformUtility's conversions.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		float m_Aspect = -1f;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
		public float aspect { get { return m_Aspect > 0f ? m_Aspect : PixelW / PixelH; } set { m_Aspect = value; } }

		float PixelX { get { return m_Rect.x * Screen.width; } }
		float PixelY { get { return m_Rect.y * Screen.height; } }
		float PixelW { get { return m_Rect.width * Screen.width; } }
		float PixelH { get { return m_Rect.height * Screen.height; } }
		// world units per pixel, horizontally and vertically
		float UnitsX { get { return 2f * m_OrthographicSize * aspect / PixelW; } }
		float UnitsY { get { return 2f * m_OrthographicSize / PixelH; } }

		/// <summary>
		/// Always orthographic and blind to the camera's rotation; Unity also maps perspective and
		/// rotated cameras.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - PixelX - PixelW / 2f) * UnitsX,
				c.y + (position.y - PixelY - PixelH / 2f) * UnitsY, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(PixelX + PixelW / 2f + (position.x - c.x) / UnitsX,
				PixelY + PixelH / 2f + (position.y - c.y) / UnitsY, position.z - c.z);
		}
	}

	public sealed class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			float z = rect.position.z;
			worldPoint = cam == null ? new Vector3(screenPoint.x, screenPoint.y, z)
				: cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, z - cam.transform.position.z));
			// Always true here; Unity returns false when the ray from the screen point misses the
			// rectangle's plane.
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 world;
			ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world);
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}
	}
}
