// Stand-in for the Unity engine: assets, renderers and Animator. They hold what is set on them; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Sprite : Object { public Sprite() { } }
	public class Material : Object { public Material() { } }

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		Material[] m_Materials = new Material[0];

		// Like Unity, the array handed out and the one stored are copies.
		public Material[] materials
		{
			get => (Material[])m_Materials.Clone();
			set => m_Materials = (Material[])value.Clone();
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Animator : Behaviour
	{
		readonly HashSet<string> triggers = new HashSet<string>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1f;

		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetBool(string name, bool value) { bools[name] = value; }
	}
}
