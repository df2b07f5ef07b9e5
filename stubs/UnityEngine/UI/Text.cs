// A plain stand-in for the Unity engine's UI Text: it holds what the label would show.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
		public Color color;
	}
}
