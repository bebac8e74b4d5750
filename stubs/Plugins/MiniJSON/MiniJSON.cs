// Stand-in for MiniJSON: the game only imports the namespace (`using MiniJSON;` in RePlay) and calls nothing in it
namespace MiniJSON
{
	// A namespace reaches another assembly only through a type declared in it.
	internal static class Json { }
}
