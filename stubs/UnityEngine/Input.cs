// Stand-in for the Unity engine (namespace UnityEngine): the phone's touches, tilt and the keyboard
// axes, as the host feeds them for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		/// <summary>In screen pixels from the bottom-left.</summary>
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		static readonly List<Touch> fingers = new List<Touch>();
		static readonly Dictionary<int, Vector2> downAt = new Dictionary<int, Vector2>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 acceleration;

		public static Touch[] touches { get { return fingers.ToArray(); } }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		/// <summary>A finger comes down this frame.</summary>
		public static void Press(int fingerId, Vector2 position)
		{
			fingers.RemoveAll(t => t.fingerId == fingerId);
			fingers.Add(new Touch { fingerId = fingerId, phase = TouchPhase.Began, position = position });
			downAt[fingerId] = position;
		}

		/// <summary>A held finger moves this frame; false where no such finger is down.</summary>
		public static bool Move(int fingerId, Vector2 position) { return Change(fingerId, TouchPhase.Moved, position); }

		/// <summary>A held finger lifts this frame; false where no such finger is down.</summary>
		public static bool Release(int fingerId) { return Change(fingerId, TouchPhase.Ended, null); }

		/// <summary>The held finger's new phase, at the position given or where it is.</summary>
		static bool Change(int fingerId, TouchPhase phase, Vector2? position)
		{
			int i = fingers.FindIndex(t => t.fingerId == fingerId && t.phase != TouchPhase.Ended);
			if (i < 0)
				return false;
			Vector2 to = position ?? fingers[i].position;
			fingers[i] = new Touch { fingerId = fingerId, phase = phase, position = to, deltaPosition = to - fingers[i].position };
			return true;
		}

		public static void Clear()
		{
			fingers.Clear();
			axes.Clear();
			acceleration = Vector3.zero;
		}

		/// <summary>Hands a touch that ends this frame to the GUI, as Unity's mouse emulation does; false where none ends.</summary>
		internal static bool Click()
		{
			int i = fingers.FindIndex(t => t.phase == TouchPhase.Ended);
			if (i < 0)
				return false;
			Vector2 down = downAt[fingers[i].fingerId], up = fingers[i].position;
			GUI.Click(new Vector2(down.x, Screen.height - down.y), new Vector2(up.x, Screen.height - up.y));
			return true;
		}

		/// <summary>After a frame: ended fingers are gone, and the others are held still until they move.</summary>
		internal static void EndFrame()
		{
			fingers.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < fingers.Count; i++)
				fingers[i] = new Touch { fingerId = fingers[i].fingerId, phase = TouchPhase.Stationary, position = fingers[i].position };
		}
	}
}
