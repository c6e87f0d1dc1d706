using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serves the menu texts in the language stored under "language_selected": 1 English, 2 Spanish,
/// 3 French, 4 German. Unknown texts are served as they are.
/// </summary>
public class Language_Changer_Manager : MonoBehaviour
{
	public static Language_Changer_Manager Instance;

	/// <summary>
	/// One row a text, one column a language, in the order of the language ids.
	/// </summary>
	string[][] texts = {
		new string[] { "MORE GAMES", "MAS JUEGOS", "PLUS DE JEUX", "MEHR SPIELE" },
		new string[] { "RATE US", "CALIFICANOS", "NOTEZ-NOUS", "BEWERTE UNS" },
		new string[] { "PLAY", "JUGAR", "JOUER", "SPIELEN" },
		new string[] { "STORE", "TIENDA", "BOUTIQUE", "LADEN" },
		new string[] { "SETTINGS", "AJUSTES", "PARAMETRES", "EINSTELLUNGEN" },
	};
	int language = 1;

	void Awake ()
	{
		Instance = this;
		language = PlayerPrefs.GetInt ("language_selected", 1);
	}

	public string GetText (string text)
	{
		foreach (string[] row in texts) {
			if (System.Array.IndexOf (row, text) >= 0 && language >= 1 && language <= row.Length) {
				return row [language - 1];
			}
		}
		return text;
	}

	/// <summary>
	/// Reads the stored language and turns every text on screen into it.
	/// </summary>
	public void language_has_been_changed ()
	{
		language = PlayerPrefs.GetInt ("language_selected", 1);
		foreach (Text label in FindObjectsOfType (typeof(Text)) as Text[]) {
			label.text = GetText (label.text);
		}
	}
}
