// Stand-in for the engine's UI: graphics, texts, and controls whose events the host fires as a player would.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		List<UnityAction> m_lstListeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_lstListeners.Add(call); }
		public void Invoke() { foreach (UnityAction objCall in m_lstListeners.ToArray()) objCall(); }
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> m_lstListeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_lstListeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> objCall in m_lstListeners.ToArray()) objCall(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic { }

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		// A new value is kept and heard by the listeners; the same value again is not.
		internal static void Change<T>(ref T objField, T objValue, UnityEvent<T> objEvent)
		{
			if (!EqualityComparer<T>.Default.Equals(objField, objValue))
			{
				objField = objValue;
				objEvent.Invoke(objValue);
			}
		}
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	// Held between minValue and maxValue, whole where wholeNumbers is set.
	public class Slider : Selectable
	{
		float m_sngValue;
		public float minValue, maxValue = 1;
		public bool wholeNumbers;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		public float value
		{
			get { return m_sngValue; }
			set { Change(ref m_sngValue, Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue), onValueChanged); }
		}
	}

	public class Toggle : Selectable
	{
		bool m_blnOn;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public bool isOn
		{
			get { return m_blnOn; }
			set { Change(ref m_blnOn, value, onValueChanged); }
		}
	}

	public class InputField : Selectable
	{
		string m_strText = "";
		public UnityEvent<string> onValueChange = new UnityEvent<string>();
		/// <summary>
		/// Nothing in this stub raises onEndEdit, and setting text raises only onValueChange; Unity
		/// raises onEndEdit when the player finishes an edit.
		/// </summary>
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();

		public string text
		{
			get { return m_strText; }
			set { Change(ref m_strText, value, onValueChange); }
		}
	}
}
