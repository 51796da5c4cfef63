// Stands in for SmartLocalization's LanguageManager: loads Resources/Language.<code> (resx-style XML) and answers its keys.
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager : MonoBehaviour
	{
		private const string DefaultLanguage = "en-US";

		private static LanguageManager instance;

		private Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null) {
					new GameObject("LanguageManager").AddComponent<LanguageManager>();
				}
				return instance;
			}
		}

		public static bool HasInstance
		{
			get { return instance != null; }
		}

		// The code of the loaded language.
		public string LoadedLanguage { get; private set; }

		private void Awake()
		{
			instance = this;
			ChangeLanguage(DefaultLanguage);
		}

		private void OnDestroy()
		{
			if (instance == this) {
				instance = null;
			}
		}

		public static void SetDontDestroyOnLoad()
		{
			if (instance != null) {
				DontDestroyOnLoad(instance.gameObject);
			}
		}

		// A code without a language file leaves the loaded language as it is.
		public void ChangeLanguage(string languageCode)
		{
			TextAsset file = Resources.Load("Language." + languageCode, typeof(TextAsset)) as TextAsset;
			if (file == null || string.IsNullOrEmpty(file.text)) {
				Debug.LogError("LanguageManager: no language file for " + languageCode + ", keeping " + LoadedLanguage);
				return;
			}
			Dictionary<string, string> loaded = new Dictionary<string, string>();
			foreach (XElement data in XDocument.Parse(file.text).Root.Elements("data")) {
				loaded[(string)data.Attribute("name")] = (string)data.Element("value");
			}
			texts = loaded;
			LoadedLanguage = languageCode;
		}

		// The text of the key in the loaded language, null if the key is missing.
		public string GetTextValue(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : null;
		}
	}
}
