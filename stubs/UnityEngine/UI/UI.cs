// Stand-in for Unity's UI (UnityEngine.UI): the components keep what the game sets; the host reads and clicks them.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
	public class MaskableGraphic : Graphic { }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public FontStyle fontStyle;
		public TextAnchor alignment;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Sprite overrideSprite;
		public Type type;
		public float fillAmount = 1f;
		public bool preserveAspect;
		public void SetNativeSize () { }
	}

	public class RawImage : MaskableGraphic { public Texture texture; }

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image ?? GetComponent<Image> (); } }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent ();
		bool m_bOn;
		public bool isOn { get { return m_bOn; } set { if (m_bOn == value) return; m_bOn = value; onValueChanged.Invoke (value); } }
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent ();
		public float minValue, maxValue = 1f;
		public bool wholeNumbers;
		public RectTransform fillRect, handleRect;
		float m_fValue;
		public float value
		{
			get { return m_fValue; }
			set
			{
				float v = Mathf.Clamp (wholeNumbers ? Mathf.Round (value) : value, minValue, maxValue);
				if (v == m_fValue) return;
				m_fValue = v;
				onValueChanged.Invoke (v);
			}
		}
		public float normalizedValue { get { return maxValue == minValue ? 0 : (value - minValue) / (maxValue - minValue); } set { this.value = minValue + value * (maxValue - minValue); } }
	}

	public class ScrollRect : MonoBehaviour
	{
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
		public RectTransform content, viewport;
		public bool horizontal = true, vertical = true;
		public Vector2 velocity;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent ();
		Vector2 m_Pos = new Vector2 (0, 1);
		public Vector2 normalizedPosition { get { return m_Pos; } set { m_Pos = value; onValueChanged.Invoke (value); } }
		public float horizontalNormalizedPosition { get { return m_Pos.x; } set { normalizedPosition = new Vector2 (value, m_Pos.y); } }
		public float verticalNormalizedPosition { get { return m_Pos.y; } set { normalizedPosition = new Vector2 (m_Pos.x, value); } }
		public void StopMovement () { velocity = Vector2.zero; }
	}

	public class BaseMeshEffect : MonoBehaviour { }
	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = new Color (0, 0, 0, 0.5f);
		public Vector2 effectDistance = new Vector2 (1, -1);
		public bool useGraphicAlpha = true;
	}
	public class Outline : Shadow { }

	public class CanvasScaler : MonoBehaviour { }
	public class GraphicRaycaster : MonoBehaviour { }
	public class LayoutGroup : MonoBehaviour { }
	public class GridLayoutGroup : LayoutGroup { }
}

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour { public RenderMode renderMode; public Camera worldCamera; public int sortingOrder; }
	public class CanvasGroup : Behaviour { public float alpha = 1f; public bool interactable = true, blocksRaycasts = true; }
}
