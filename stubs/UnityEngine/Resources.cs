// Stand-in for the Unity engine: Resources.Load reads Resources/<path>.<ext> beside the program as a TextAsset.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)).OrderBy(f => f).FirstOrDefault() : null;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(full) };
			if (typeof(Component).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(GameObject) || systemTypeInstance.IsAbstract) return null;
			// Any other concrete type comes back as a new empty instance even with no file, while
			// Unity returns null for a missing asset.
			var asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
			asset.name = Path.GetFileName(full);
			return asset;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}
}
