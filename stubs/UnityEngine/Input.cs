// Stand-in for the Unity engine: Input, fed by the Engine for one frame at a time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static bool down, up, pendingDown, pendingUp;
		static Vector3 pendingPos;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 is fed; Unity's right and middle buttons, 1 and 2, always give false here.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }

		static KeyCode Parse(string name)
		{
			if (name.Length == 1 && char.IsDigit(name[0])) name = "Alpha" + name;
			if (name == "enter") name = "Return";
			if (Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		internal static void Feed(float x, float y, bool press)
		{
			pendingPos = new Vector3(x, y, 0f);
			if (press) pendingDown = true; else pendingUp = true;
		}

		internal static void FeedKey(KeyCode key) { pendingKeys.Add(key); }

		internal static void BeginFrame()
		{
			down = pendingDown;
			up = pendingUp;
			if (pendingDown || pendingUp) mousePosition = pendingPos;
			pendingDown = pendingUp = false;
			keysUp.Clear();
			keysUp.UnionWith(keysDown);
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void EndFrame() { down = up = false; }

		internal static void Reset()
		{
			down = up = pendingDown = pendingUp = false;
			mousePosition = pendingPos = new Vector3(0f, 0f, 0f);
			keysDown.Clear(); keysUp.Clear(); pendingKeys.Clear();
		}
	}

	/// <summary>
	/// Only part of Unity's KeyCode, so other key names, such as "f1", throw in Parse though Unity
	/// accepts them.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323
	}
}
