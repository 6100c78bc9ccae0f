// Stand-in for Unity's uGUI: the few widgets the scripts touch, keeping their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition, sizeDelta, anchorMin, anchorMax, pivot, offsetMin, offsetMax;
		public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
		internal override Component CloneFor(GameObject owner) { RectTransform r = new RectTransform(); r.gameObjectValue = owner; r.anchoredPosition = anchoredPosition; r.sizeDelta = sizeDelta; return r; }
	}
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour { public int sortingOrder; public RenderMode renderMode; public Camera worldCamera; public string sortingLayerName = "Default"; }
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		public void AddListener(Action a) { listeners.Add(a); }
		public void RemoveListener(Action a) { listeners.Remove(a); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; public bool raycastTarget = true; public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } } }
	public class Text : Graphic { public string text = ""; public int fontSize = 14; public Font font; }
	public class Image : Graphic { public Sprite sprite, overrideSprite; public float fillAmount = 1; public bool preserveAspect; }
	public class RawImage : Graphic { public Texture texture; }
	public class Selectable : Behaviour { public bool interactable = true; }
	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public Image image { get { return GetComponent<Image>(); } }
	}
	public class ScrollRect : Behaviour
	{
		public RectTransform content;
		public Vector2 normalizedPosition, velocity;
		public float horizontalNormalizedPosition, verticalNormalizedPosition;
		public bool horizontal = true, vertical = true;
	}
	public class Slider : Selectable { public float value, minValue, maxValue = 1; }
}
