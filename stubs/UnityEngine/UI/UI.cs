// Stand-in for the Unity engine: UnityEngine.UI controls. They hold their values and invoke their events; nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public TextAnchor alignment = TextAnchor.UpperLeft;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		/// <summary>
		/// Here fillAmount is a plain field, so values outside 0 to 1 are kept as given. Unity's
		/// fillAmount clamps them into that range.
		/// </summary>
		public float fillAmount = 1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool m_IsOn;

		public bool isOn
		{
			get => m_IsOn;
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		float m_MinValue, m_MaxValue = 1f, m_Value;

		public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
		public float value { get => m_Value; set => Set(value); }

		void Set(float input)
		{
			float v = Mathf.Clamp(input, minValue, maxValue);
			if (m_Value == v) return;
			m_Value = v;
			onValueChanged.Invoke(v);
		}
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public bool readOnly;
		string m_Text = "";

		public string text
		{
			get => m_Text;
			set { value ??= ""; if (m_Text == value) return; m_Text = value; onValueChanged.Invoke(value); }
		}
	}

	public class Shadow : UIBehaviour
	{
	}

	public class Outline : Shadow
	{
	}
}
