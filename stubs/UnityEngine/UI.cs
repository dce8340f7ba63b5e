// Stand-in for the Unity engine, not Unity itself: the two text components the game's scripts name,
// which hold their text and draw nothing.
namespace UnityEngine
{
	public class GUIText
	{
		public string text;
	}
}

namespace UnityEngine.UI
{
	public class Text
	{
		public string text;
	}
}
