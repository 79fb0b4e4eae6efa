/*
 * Returns the localised text for an id, in the language stored in PlayerPrefs under "Language",
 * with English as the default.
 */
using UnityEngine;

public class I18NTexts {	

	public static string Get(string id) 
	{
		I18NLanguage language = (I18NLanguage)PlayerPrefs.GetInt("Language" , (int)I18NLanguage.English);

		// An empty id or a None language throws. An id with no row in LanguageBag returns an empty
		// string.
		if (string.IsNullOrEmpty(id)) 
		{
			//empty I18N id
			throw (new System.Exception("[I18NLabel] id가 없음"));
		}

		if (language == I18NLanguage.None) {
			//no Language
			throw (new System.Exception("[I18NLabel] 언어설정이 안되어있음"));
		}

		string result = string.Empty;

		// int.Parse throws a FormatException for a non-numeric id.
		if (I18NCSVParser.LanguageBag.ContainsKey(int.Parse(id)))
		{
			switch (language) {
			case I18NLanguage.English:
				result = I18NCSVParser.LanguageBag[int.Parse(id)].english;
				break;
			case I18NLanguage.Korean:
				result = I18NCSVParser.LanguageBag[int.Parse(id)].korean;
				break;
			case I18NLanguage.Japanese:
				result = I18NCSVParser.LanguageBag[int.Parse(id)].japan;
				break;
			case I18NLanguage.China:
				result = I18NCSVParser.LanguageBag[int.Parse(id)].china;
				break;
			default:
				//I18N not define Language
				throw new System.Exception();
			}
		}

		return result;
	}

	public static string Get(int id) 
	{
		// The int is formatted and then parsed back, so both overloads go through the same lookup.
		return Get (id.ToString());

	}
}
