// Stand-in for Unity's UI, events and event-system types: not Unity. Graphics draw nothing; Engine
// gives Buttons their clicks and EventTriggers their pointer down and up, as Unity's event system does.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray())
				call(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public enum EventTriggerType { PointerDown, PointerUp }

	public class EventTrigger : MonoBehaviour
	{
		public List<Entry> triggers = new List<Entry>();

		public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		internal void Fire(EventTriggerType id)
		{
			foreach (Entry e in triggers.ToArray())
				if (e.eventID == id)
					e.callback.Invoke(new BaseEventData());
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// Empty in this stand-in; a namespace with no type would not reach the scripts' assembly.
	internal static class SceneManagementNamespace { }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Button : MonoBehaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent : Events.UnityEvent { }
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	/// <summary>A graphic's vertex modifier; it works only while its object is active and it is enabled.</summary>
	public abstract class BaseVertexEffect : MonoBehaviour
	{
		public abstract void ModifyVertices(List<UIVertex> verts);

		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}
