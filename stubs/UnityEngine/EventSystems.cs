// Stand-in for the Unity engine: UnityEngine.EventSystems (UIBehaviour, EventSystem, event data and handler interfaces).
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem current_;

		// No scene object is needed: a free-standing instance serves when none was set.
		public static EventSystem current
		{
			get => current_ ??= new EventSystem();
			set => current_ = value;
		}

		// Nothing is drawn, so the pointer is never over a UI object.
		public bool IsPointerOverGameObject() => false;
	}

	public class BaseEventData
	{
	}

	public interface IEventSystemHandler { }

	public interface ISelectHandler : IEventSystemHandler
	{
		void OnSelect(BaseEventData eventData);
	}
}
