// Stand-in for Unity's UI (UnityEngine.UI): the components keep what the game sets; the host reads and clicks them.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : MonoBehaviour
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class Slider : MonoBehaviour
	{
		float m_fValue;
		public float value { get { return m_fValue; } set { m_fValue = Mathf.Clamp01 (value); } }
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public Vector2 velocity;
		public float verticalNormalizedPosition = 1f;
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}
