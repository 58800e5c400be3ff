// Stands in for the Unity engine (UnityEngine): KeyCode, Touch, Input (fed by the host) and Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	// The keys the scripts, the host and the tests name; None first, as an unset binding reads it. The mouse buttons
	// follow one another (the host maps Mouse0 to Mouse2 onto the buttons by their distance from Mouse0).
	public enum KeyCode {
		None,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Keypad0,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Escape, Tab, CapsLock, Space, Return, Backspace,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		UpArrow, DownArrow, LeftArrow, RightArrow, PageUp, PageDown, End,
		BackQuote, Minus, Equals, LeftBracket, RightBracket, Backslash, Semicolon, Quote, Comma, Period, Question,
		Mouse0, Mouse1, Mouse2,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static HashSet<int> mHeld = new HashSet<int>(), mDown = new HashSet<int>(), mUp = new HashSet<int>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] mTouches = new Touch[0];

		public static bool eatKeyPressOnTextFieldFocus = true;
		public static Vector3 acceleration { get; private set; }

		public static bool GetKey (KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown (KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp (KeyCode k) { return up.Contains(k); }
		public static bool GetMouseButton (int b) { return mHeld.Contains(b); }
		public static bool GetMouseButtonDown (int b) { return mDown.Contains(b); }
		public static bool GetMouseButtonUp (int b) { return mUp.Contains(b); }
		public static float GetAxis (string name) {
			float v;
			if (!axes.TryGetValue(name, out v)) throw new ArgumentException("No input axis named '" + name + "' is defined.");
			return v;
		}
		public static Touch[] touches { get { return (Touch[])mTouches.Clone(); } }
		public static int touchCount { get { return mTouches.Length; } }

		// stand-in's own: fed by the host
		public static void SetKey (KeyCode k, bool isHeld) {
			if (isHeld && held.Add(k)) down.Add(k);
			else if (!isHeld && held.Remove(k)) up.Add(k);
		}
		// stand-in's own: fed by the host
		public static void SetMouseButton (int b, bool isHeld) {
			if (isHeld && mHeld.Add(b)) mDown.Add(b);
			else if (!isHeld && mHeld.Remove(b)) mUp.Add(b);
		}
		// stand-in's own: fed by the host (also defines the axis)
		public static void SetAxis (string name, float v) { axes[name] = v; }
		// stand-in's own: fed by the host, the device's tilt as its accelerometer reads it
		public static void SetAcceleration (Vector3 a) { acceleration = a; }
		// stand-in's own: fed by the host. As on a device, Began/Moved touches turn Stationary after
		// their frame and Ended/Canceled ones are gone the frame after.
		public static void SetTouches (params Touch[] t) { mTouches = t ?? new Touch[0]; }

		// Called by Engine at the end of each frame.
		internal static void EndFrame () {
			down.Clear(); up.Clear(); mDown.Clear(); mUp.Clear();
			List<Touch> left = new List<Touch>();
			foreach (Touch t in mTouches) {
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				Touch n = t;
				n.phase = TouchPhase.Stationary;
				n.deltaPosition = Vector2.zero;
				left.Add(n);
			}
			mTouches = left.ToArray();
		}
		internal static void Reset () {
			held.Clear(); mHeld.Clear(); axes.Clear();
			EndFrame();
			mTouches = new Touch[0];
			acceleration = Vector3.zero;
			eatKeyPressOnTextFieldFocus = true;
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen, showCursor = true;
		public static void SetResolution (int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		internal static void Reset () { width = 1280; height = 720; fullScreen = false; showCursor = true; }
	}
}
