// Stand-in for the Unity engine: immediate-mode GUI (buttons pressed by the host) and Gizmos (draw nothing)

namespace UnityEngine
{
	public class GUI
	{
		public static bool Button(Rect position, string text) { return EngineHost.GuiButton(text); }
		public static void Label(Rect position, string text) { EngineHost.GuiTexts.Add(text); }
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
