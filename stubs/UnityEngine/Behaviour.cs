// Stand-in for the Unity engine: Behaviour (a component that can be enabled and disabled).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledField = true;
		internal bool awoken, started, enableCalled;
		internal int addedFrame;

		public bool enabled { get { return enabledField; } set { if (enabledField == value) return; enabledField = value; Engine.Refresh(this); } }
		public bool isActiveAndEnabled { get { return enabledField && owner != null && owner.activeInHierarchy; } }
	}
}
