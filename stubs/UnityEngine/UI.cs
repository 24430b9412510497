// A plain stand-in for the Unity engine (not Unity itself): UI components and events as plain data.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke()
		{
			foreach (var call in listeners.ToArray()) { call(); }
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public Font font;
		public int fontSize = 14;
		public TextAnchor alignment;
		public bool resizeTextForBestFit;
		public int resizeTextMaxSize = 40;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public struct Navigation
	{
		public enum Mode { None, Horizontal, Vertical, Automatic, Explicit }
		public Mode mode;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		/// <summary>
		/// Nothing here raises onClick on its own: it fires only through Invoke, unlike Unity,
		/// where a click or submit triggers it.
		/// </summary>
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public Navigation navigation;
	}
}
