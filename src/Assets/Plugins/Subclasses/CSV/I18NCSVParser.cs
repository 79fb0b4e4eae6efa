/*
 * Parses tab-separated localisation text into the static LanguageBag, keyed by integer id. SetCSV
 * stores the raw text and marks it unloaded, and the first read of Instance runs the constructor,
 * which calls Load to fill the bag. All of this state is static, so SetCSV has to run before the
 * first Instance access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class I18NCSVParser {

	static protected I18NCSVParser m_instance = null;
	
	public static I18NCSVParser Instance {
		get{
			if(m_instance == null){
				m_instance = new I18NCSVParser();
			}
			return m_instance;
		}
	}

	private static string m_csvText;	
	private static bool isLoad = false;
	public static Dictionary<int, LanguageData> LanguageBag = new Dictionary<int, LanguageData>();
	public static void SetCSV(string text){
		m_csvText = text;
		// Clearing the flag lets the next Load call rebuild the bag from this text.
		isLoad = false;
	}
	
	protected I18NCSVParser() {
		Load();
		
	}

	public static bool IsLoad{
		get{
			return isLoad;
		}
	}

	public void Load(){
		if(!isLoad){
			LanguageBag.Clear();
			
			// Removing carriage returns makes Windows line endings split like Unix ones, and empty
			// lines are dropped.
			string[] lines = m_csvText.Replace("\r", "").Split(new char[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);
			
			// Starts at 1, so row 0 is skipped as a header.
			for(int i=1; i < lines.Length; ++i)
			{
				
				string[] values = lines[i].Split('\t');
				
				for (int m = 1; m < values.Length; m++) {
					values[m] = CreateMultiLine(values[m]);
				}
				
				// Column order is id, English, Korean, Japanese, Chinese. A repeated id makes
				// Dictionary.Add throw, and a row with fewer than five columns fails when indexed.
				LanguageBag.Add(int.Parse(values[0]), new LanguageData(values[1], values[2], values[3], values[4]));
			}
			
			isLoad = true;
		}
	}

	/// <summary>
	/// Turns each ^ into a line break, e.g. "A^B^C" becomes "A\nB\nC". Text without ^ comes back
	/// unchanged.
	/// </summary>
	private string CreateMultiLine(string text)
	{
		string result = null;
		
		if(text.Contains("^"))
		{
			string[] parts = text.Split('^');
			
			for (int b = 0; b < parts.Length; b++) {
				result += parts[b];
				if(b != parts.Length - 1)
				{
					result += "\n";
				}
			}
		}
		else
		{
			result = text;
		}
		
		return result;
	}

	public class LanguageData
	{
		public string korean;
		public string english;
		public string japan;
		public string china;
		

		public LanguageData(string eng, string kor, string jap, string chn)
		{
			english = eng;
			korean = kor;
			japan = jap;
			china = chn;
		}
	}
}
