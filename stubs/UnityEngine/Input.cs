// Stands in for UnityEngine.Input (keys, buttons, axes, mouse, touches), KeyCode, Touch and TouchPhase.
// The host feeds it through EngineHost (EngineHost.Input.cs); a key is "down" only in the frame it was pressed in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		LeftShift = 304, LeftControl = 306,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		class State { public bool held; public int down = -1, up = -1; }

		static readonly Dictionary<string, State> states = new Dictionary<string, State>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touches = new Touch[0];
		static int touchFrame = -1;
		internal static Vector3 mouse;

		static Input() { EngineHost.Resetting += Clear; }

		internal static void Clear() { states.Clear(); axes.Clear(); touches = new Touch[0]; touchFrame = -1; mouse = Vector3.zero; SetScreen(Screen.DefaultWidth, Screen.DefaultHeight); }
		internal static void SetScreen(int width, int height) { Screen.w = width; Screen.h = height; }

		internal static void Set(string id, bool pressed)
		{
			State s;
			if (!states.TryGetValue(id, out s)) states[id] = s = new State();
			if (s.held == pressed) return;
			s.held = pressed;
			if (pressed) s.down = Time.frameCount; else s.up = Time.frameCount;
		}

		internal static void SetAxis(string name, float value) { axes[name] = value; }
		internal static void SetTouches(Touch[] value) { touches = value ?? new Touch[0]; touchFrame = Time.frameCount; }

		static State Get(string id) { State s; return states.TryGetValue(id, out s) ? s : null; }
		static bool Held(string id) { State s = Get(id); return s != null && s.held; }
		static bool Down(string id) { State s = Get(id); return s != null && s.down == Time.frameCount; }
		static bool Up(string id) { State s = Get(id); return s != null && s.up == Time.frameCount; }
		internal static string Id(KeyCode key) { return "key:" + key; }

		// Unity's key names: "a", "1", "escape", "space", "up", "mouse 0", ...
		static string Id(string name)
		{
			string n = (name ?? "").Trim().ToLowerInvariant();
			KeyCode key;
			if (n.Length == 1 && char.IsDigit(n[0])) key = KeyCode.Alpha0 + (n[0] - '0');
			else if (n.StartsWith("mouse ") && n.Length == 7 && char.IsDigit(n[6])) key = KeyCode.Mouse0 + (n[6] - '0');
			else if (n == "up" || n == "down" || n == "left" || n == "right") key = (KeyCode)Enum.Parse(typeof(KeyCode), n + "arrow", true);
			else if (n == "enter") key = KeyCode.Return;
			else if (n.Length == 0 || char.IsDigit(n[0]) || !Enum.TryParse(n.Replace(" ", ""), true, out key))
				throw new ArgumentException("Input Key named: " + name + " is unknown");
			return Id(key);
		}

		public static bool GetKey(KeyCode key) { return Held(Id(key)); }
		public static bool GetKey(string name) { return Held(Id(name)); }
		public static bool GetKeyDown(KeyCode key) { return Down(Id(key)); }
		public static bool GetKeyDown(string name) { return Down(Id(name)); }
		public static bool GetKeyUp(KeyCode key) { return Up(Id(key)); }
		public static bool GetKeyUp(string name) { return Up(Id(name)); }
		/// <summary>
		/// An unknown button name gives false here, unlike Unity, which throws for a button not set
		/// up in the Input Manager.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return Down("button:" + buttonName); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>
		/// The value set by the host comes back as it is, with 0 for an axis never set. Unity
		/// instead smooths keyboard axes over time and throws for an axis not set up in the Input
		/// Manager.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touchFrame == Time.frameCount ? touches.Length : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return touches[index];
		}
	}
}
