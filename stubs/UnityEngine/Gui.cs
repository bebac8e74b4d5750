// Stand-in for the Unity engine: immediate-mode GUI (buttons pressed by the host) and Gizmos (draw nothing)
using System;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text;
		public string tooltip;
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; } }
	}

	public sealed class GUILayoutOption { }

	public class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static bool Button(Rect position, string text) { return EngineHost.GuiButton(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return EngineHost.GuiButton(text); }
		public static bool Button(Rect position, GUIContent content) { return EngineHost.GuiButton(content?.text); }
		public static void Label(Rect position, string text) { EngineHost.GuiTexts.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { EngineHost.GuiTexts.Add(text); }
		public static void Label(Rect position, GUIContent content) { EngineHost.GuiTexts.Add(content?.text); }
		public static void Box(Rect position, string text) { EngineHost.GuiTexts.Add(text); }
		public static bool Toggle(Rect position, bool value, string text) { return EngineHost.GuiButton(text) ? !value : value; }
		public static string TextField(Rect position, string text) { return text; }
	}

	public class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return EngineHost.GuiButton(text); }
		public static void Label(string text, params GUILayoutOption[] options) { EngineHost.GuiTexts.Add(text); }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}
}
