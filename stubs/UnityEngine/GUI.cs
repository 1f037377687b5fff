// Stand-in for the Unity engine (namespace UnityEngine): the immediate-mode GUI, which records what
// each frame draws so that the host can print the screen, and the GUI's styles and textures.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>One thing drawn: its kind, the texture's name or the label's text, its screen rect and rotation.</summary>
		public struct Drawn
		{
			public string kind;
			public string what;
			public Rect rect;
			public float angle;

			public override string ToString()
			{
				return kind + " " + what + " " + rect + (angle == 0 ? "" : string.Format(System.Globalization.CultureInfo.InvariantCulture, " rotated {0:0.#}", angle));
			}
		}

		/// <summary>What the last frame drew, in drawing order.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();

		static readonly Stack<(Rect, Vector2)> clips = new Stack<(Rect, Vector2)>();
		static Vector2 offset;
		static Rect clip;
		static bool repainting;
		static bool clickPending;
		static Vector2 clickDown;
		static Vector2 clickUp;

		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>A touch that began at one point and ended at another, both from the top-left of the screen.</summary>
		internal static void Click(Vector2 down, Vector2 up)
		{
			clickPending = true;
			clickDown = down;
			clickUp = up;
		}

		internal static void BeginRepaint()
		{
			clickPending = false;
			repainting = true;
			drawn.Clear();
		}

		internal static void EndRepaint() { repainting = false; }

		/// <summary>Before each OnGUI, as Unity does: no group, no rotation.</summary>
		internal static void Reset()
		{
			clips.Clear();
			offset = Vector2.zero;
			clip = new Rect(0, 0, Screen.width, Screen.height);
			matrix = Matrix4x4.identity;
		}

		static Rect ToScreen(Rect rect) { return new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height); }

		internal static void Record(string kind, string what, Rect screenRect)
		{
			bool outside = screenRect.x >= clip.x + clip.width || screenRect.x + screenRect.width <= clip.x
				|| screenRect.y >= clip.y + clip.height || screenRect.y + screenRect.height <= clip.y;
			if (repainting && !outside)
				drawn.Add(new Drawn { kind = kind, what = what, rect = screenRect, angle = matrix.angle });
		}

		static string NameOf(Texture texture) { return texture ? texture.name : "(none)"; }

		public static void DrawTexture(Rect position, Texture image) { Record("texture", NameOf(image), ToScreen(position)); }

		public static void Label(Rect position, string text, GUIStyle style) { Record("label", "\"" + text.Replace("\n", "\\n") + "\"", ToScreen(position)); }

		/// <summary>True once, on the frame that a touch which began and ended inside it ends; the first button called takes it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect screenRect = ToScreen(position);
			Record("button", style.normal.background ? style.normal.background.name : "\"" + text + "\"", screenRect);
			if (!clickPending || !clip.Contains(clickDown) || !clip.Contains(clickUp) || !screenRect.Contains(clickDown) || !screenRect.Contains(clickUp))
				return false;
			clickPending = false;
			return true;
		}

		public static void BeginGroup(Rect position) { BeginClip(ToScreen(position), Vector2.zero); }

		public static void BeginGroup(Rect position, GUIStyle style)
		{
			if (style.normal.background)
				DrawTexture(position, style.normal.background);
			BeginGroup(position);
		}

		public static void EndGroup() { EndClip(); }

		/// <summary>Offsets what is inside by the view's place less the scroll, and clips it to the view; returns the scroll kept inside the content.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			scrollPosition.x = System.Math.Clamp(scrollPosition.x, 0, System.Math.Max(0, viewRect.width - position.width));
			scrollPosition.y = System.Math.Clamp(scrollPosition.y, 0, System.Math.Max(0, viewRect.height - position.height));
			BeginClip(ToScreen(position), scrollPosition);
			return scrollPosition;
		}

		public static void EndScrollView() { EndClip(); }

		static void BeginClip(Rect screenRect, Vector2 scroll)
		{
			clips.Push((clip, offset));
			float left = System.Math.Max(clip.x, screenRect.x), top = System.Math.Max(clip.y, screenRect.y);
			float right = System.Math.Min(clip.x + clip.width, screenRect.x + screenRect.width), bottom = System.Math.Min(clip.y + clip.height, screenRect.y + screenRect.height);
			clip = new Rect(left, top, System.Math.Max(0, right - left), System.Math.Max(0, bottom - top));
			offset = new Vector2(screenRect.x - scroll.x, screenRect.y - scroll.y);
		}

		static void EndClip()
		{
			(clip, offset) = clips.Pop();
		}
	}

	public static class GUIUtility
	{
		/// <summary>Turns GUI.matrix by the angle, in degrees clockwise, around the pivot, which is in the group's space.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			double radians = angle * System.Math.PI / 180;
			float cos = (float)System.Math.Cos(radians), sin = (float)System.Math.Sin(radians);
			GUI.matrix = new Matrix4x4 { m00 = cos, m01 = -sin, m10 = sin, m11 = cos,
				m03 = pivotPoint.x - cos * pivotPoint.x + sin * pivotPoint.y, m13 = pivotPoint.y - sin * pivotPoint.x - cos * pivotPoint.y } * GUI.matrix;
		}
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public int fontSize;
		public TextAnchor alignment;
		public FontStyle fontStyle;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class RectOffset
	{
		public int right;
	}

	public class GUISkin : Object { }

	public enum TextAnchor { UpperLeft, MiddleCenter, MiddleRight }

	public enum FontStyle { Normal, Bold }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	/// <summary>A texture drawn on the screen at its pixel inset, beneath the OnGUI drawing.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
	}
}
