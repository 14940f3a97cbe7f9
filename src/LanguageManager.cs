/*
 * Parses each XML language file on Awake into a Language with key/value pairs. It also picks the
 * current language from the saved LANGUAGE_ID or, if none is saved, from the system language.
 * GetText then looks up strings for that language, and ChangeLanguageButton cycles languages and
 * makes visible localized texts reload.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Xml.Linq;


[System.Serializable]
public class Language {
	public string languageString;
	public int languageID;
	public List<TextKeyValue> textKeyValueList = new List<TextKeyValue>();
}
[System.Serializable]
public class TextKeyValue {
	public string key;
	public string value;
}

public class LanguageManager : MonoBehaviour {
	public int currentLanguageID;
	private static LanguageManager instance;
	public Sprite[] LangIcons;
	public string[] LangName;

	public Image ButtonLanguageImage;
	public Text ButtonLanguageName;
	public static LanguageManager Instance {
		get {
			return instance; 
		}
	}
	
	
	[SerializeField]
	public List<TextAsset> languageFiles = new List<TextAsset>();
	public List<Language> languages = new List<Language>();
	
	
	void Awake () {

		// Check Language on start
		if (PlayerPrefs.GetInt ("LANGUAGE_ID", -1) == -1) {
				switch (Application.systemLanguage) {
				case SystemLanguage.English:
				case SystemLanguage.ChineseSimplified:
						currentLanguageID = 0;
						break;

				case SystemLanguage.Polish:
						currentLanguageID = 1;
						break;
				case SystemLanguage.Russian:
				case SystemLanguage.Ukrainian:
				case SystemLanguage.Belarusian:
						currentLanguageID = 2;
						break;

				case SystemLanguage.German:
						currentLanguageID = 3;
						break;
				case SystemLanguage.French:
						currentLanguageID = 4;
						break;

			}
				} else {
				currentLanguageID = PlayerPrefs.GetInt ("LANGUAGE_ID", 0);
		
		
		}		
		// LangIcons and LangName are indexed by language id, so each needs an entry for every id
		// from 0 to 4.
		ButtonLanguageImage.sprite = LangIcons [currentLanguageID];
		ButtonLanguageName.text = LangName [currentLanguageID];
		
		instance = this;
		DontDestroyOnLoad(this);
		foreach(TextAsset textAsset in languageFiles) {
			XDocument xmlDoc = XDocument.Parse(textAsset.text);
			Language language = new Language();
			// Expects a root Language element with ID and LANG attributes. Each child element
			// needs a key attribute, and its text is the value; a missing attribute throws here.
			language.languageID = int.Parse(xmlDoc.Element("Language").Attribute("ID").Value);
			language.languageString = xmlDoc.Element("Language").Attribute("LANG").Value;
			
			foreach(XElement el in xmlDoc.Element("Language").Elements()) {
				TextKeyValue textKeyValue = new TextKeyValue();
				textKeyValue.key = el.Attribute("key").Value;
				textKeyValue.value = el.Value;
				language.textKeyValueList.Add(textKeyValue);
			}
			languages.Add(language);
		}
	}

	//Change Language when button languages is clicked
	public void ChangeLanguageButton()
	{

		currentLanguageID++;
		// Cycles through ids 0 to 4, so 4 wraps back to 0.
		if (currentLanguageID == 5) {
			currentLanguageID = 0;		
		}
		ButtonLanguageImage.sprite = LangIcons [currentLanguageID];
		ButtonLanguageName.text = LangName [currentLanguageID];
		FindObjectOfType<StartSceneScript>().RefreshTexts();
		PlayerPrefs.SetInt ("LANGUAGE_ID",currentLanguageID);				
		LocalizationUIText[] LocalizationUITexts = (LocalizationUIText[]) FindObjectsOfType(typeof(LocalizationUIText)) ;
		for(int i=0;i<LocalizationUITexts.Length;i++)
		{
			// Disabling and re-enabling each LocalizationUIText runs its OnEnable, which fetches
			// the text again in the new language.
			LocalizationUITexts[i].enabled = false;
			LocalizationUITexts[i].enabled = true;
		}		
		
	}

	private void RefreshLanguage()
	{

	}
	/// <summary>
	/// Linear search: the first matching key in the current language wins. "Undefined" is returned
	/// when the key or the language id is not found.
	/// </summary>
	public string GetText(string key) {
		foreach(Language language in languages) {			
			if(language.languageID == currentLanguageID) {				
				foreach(TextKeyValue textKeyValue in language.textKeyValueList) {					
					if(textKeyValue.key == key) {						
						return textKeyValue.value;					
					}				
				}			
			}
		}
		return "Undefined";
	}

}
