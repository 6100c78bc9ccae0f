// Stand-in for Unity's uGUI: the few widgets the scripts touch, keeping their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition, sizeDelta;
		/// <summary>
		/// Unlike Unity, anchors and pivot are ignored: the rect is sizeDelta placed at the origin.
		/// </summary>
		public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
		internal override Component CloneFor(GameObject owner) { RectTransform r = new RectTransform(); r.gameObjectValue = owner; r.anchoredPosition = anchoredPosition; r.sizeDelta = sizeDelta; return r; }
	}
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour { public RenderMode renderMode; public Camera worldCamera; }
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		public void AddListener(Action a) { listeners.Add(a); }
		public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { }
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic { public Sprite sprite; }
	public class Selectable : Behaviour { }
	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public Image image { get { return GetComponent<Image>(); } }
	}
	public class ScrollRect : Behaviour
	{
		public RectTransform content;
		public Vector2 velocity;
	}
}
