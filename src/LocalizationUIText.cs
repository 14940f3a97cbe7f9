/*
 * Fills the attached Text with LanguageManager's string for key on Start and on each OnEnable.
 * ChangeLanguageButton triggers OnEnable by toggling enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizationUIText : MonoBehaviour {
	public string key;

	// Use this for initialization
	void Start () {
		if(LanguageManager.Instance != null) {
			GetComponent<Text>().text = LanguageManager.Instance.GetText(key);
		}
	}
	
	void SetFontValues() {
	
		// Only ids 0 to 2 change the font size; ids 3 and 4 keep it.
		switch (LanguageManager.Instance.currentLanguageID) {
				case 0:
							GetComponent<Text>().fontSize = 16;
						break;

				case 1:
				case 2:
							GetComponent<Text>().fontSize = 12;
						break;

				
		}
		
	}
	
	void OnEnable() {
		if(LanguageManager.Instance==null)return;
		GetComponent<Text>().text = LanguageManager.Instance.GetText(key);
	}
}
