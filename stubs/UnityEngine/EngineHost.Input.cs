// Host-facing members of the engine stand-in (not part of Unity): input, screen size and collisions fed by the host.
namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Presses a key now: GetKeyDown is true in the current frame, GetKey until ReleaseKey.</summary>
		public static void PressKey(KeyCode key) { Input.Set(Input.Id(key), true); }
		/// <summary>Releases a key: GetKeyUp is true in the current frame.</summary>
		public static void ReleaseKey(KeyCode key) { Input.Set(Input.Id(key), false); }
		public static void PressMouseButton(int button) { PressKey(KeyCode.Mouse0 + button); }
		public static void ReleaseMouseButton(int button) { ReleaseKey(KeyCode.Mouse0 + button); }
		/// <summary>Presses a virtual button of the input manager ("Jump", "Fire1", ...).</summary>
		public static void PressButton(string buttonName) { Input.Set("button:" + buttonName, true); }
		public static void ReleaseButton(string buttonName) { Input.Set("button:" + buttonName, false); }
		public static void SetAxis(string axisName, float value) { Input.SetAxis(axisName, value); }
		public static void SetMousePosition(Vector3 position) { Input.mouse = position; }
		/// <summary>The touches of the current frame (Input.touchCount is 0 in later frames unless set again).</summary>
		public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }
		public static void SetScreenSize(int width, int height) { Input.SetScreen(width, height); }

		/// <summary>A collision as the physics engine would report it to the scripts of one side:
		/// `other` is the collider that was hit (Collision2D.collider), with the given contact points.</summary>
		public static Collision2D MakeCollision2D(Collider2D other, params Vector2[] contactPoints)
		{
			Collision2D c = new Collision2D();
			c.other = other;
			c.points = contactPoints ?? new Vector2[0];
			return c;
		}
	}
}
