// Stand-in for Unity's UnityEngine.UI: Text and Image, with only the members that the game's
// scripts use. Not Unity's code.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Font font;
	}

	public class Image : Component
	{
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}
}
