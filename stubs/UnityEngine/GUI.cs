// Part of the UnityEngine stand-in (the engine can't be had here): the immediate-mode GUI of the debug menus.
// Nothing is drawn: the text that a pass (the OnGUI calls of a frame) shows is kept for the host's screen print.
// No one clicks: GUI.Press(text) presses the control with that text in the next pass, GUI.Type(text) types into the
// next pass's text fields in order; else controls give back what they were given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public static implicit operator GUIStyle(string styleName) { return new GUIStyle(); }
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUI
	{
		static readonly List<string> drawing_ = new List<string>();
		static List<string> pressed_ = new List<string>(), pressing_ = new List<string>();
		static Queue<string> typed_ = new Queue<string>(), typing_ = new Queue<string>();

		/// <summary>What the last pass showed: labels' and fields' text, "[text]" for a button, toggle or grid entry.</summary>
		public static IList<string> shown { get; private set; } = new string[0];
		/// <summary>The Button, Toggle or SelectionGrid entry with this text answers pressed in the next pass.</summary>
		public static void Press(string text) { pressed_.Add(text); }
		/// <summary>The next pass's first TextField not yet typed into answers this text.</summary>
		public static void Type(string text) { typed_.Enqueue(text); }

		internal static void BeginPass()
		{
			pressing_ = pressed_; pressed_ = new List<string>();
			typing_ = typed_; typed_ = new Queue<string>();
			drawing_.Clear();
		}
		internal static void EndPass() { shown = drawing_.ToArray(); }

		internal static void Show(string text) { drawing_.Add(text); }
		internal static bool Pressed(string text) { drawing_.Add("[" + text + "]"); return pressing_.Contains(text); }
		internal static string Typed(string text)
		{
			if (typing_.Count > 0) text = typing_.Dequeue();
			drawing_.Add(text);
			return text;
		}

		public static void Label(Rect position, string text) { Show(text); }
		public static bool Button(Rect position, string text) { return Pressed(text); }
		public static string TextField(Rect position, string text, int maxLength) { return Typed(text); }
		public static bool Toggle(Rect position, bool value, string text) { return Pressed(text) ? !value : value; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Show(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Show(text); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Show(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Pressed(text) ? !value : value; }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Typed(text); }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.Typed(text); }
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			for (int i = 0; i < texts.Length; i++) if (GUI.Pressed(texts[i])) selected = i;
			return selected;
		}
		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) { return SelectionGrid(selected, texts, xCount, options); }
		public static void Space(float pixels) { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
