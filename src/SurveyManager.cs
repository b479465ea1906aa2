/*
 * On quit, opens the URL on the first line of survey.txt in Application.dataPath. Nothing opens
 * when CallUrlActive is false or the file is missing or empty.
 */
using UnityEngine;
using System.IO;

public class SurveyManager : MonoSingleton<SurveyManager> {
	private readonly string surveyWebsiteFile = "survey.txt";
	[SerializeField()]
	private bool _callUrlActive = true;
	
	public bool CallUrlActive {
		get { return _callUrlActive; }
		set { _callUrlActive = value; }
	}
	
	public void CallSurveyWebsite() {
		if(!CallUrlActive) {
			return;
		}
		
		StreamReader reader = null;
		string surveyUrl = null;
		try {
			// The file is optional; any read error leaves the URL null, so nothing is opened.
			reader = new StreamReader(Path.Combine(Application.dataPath, surveyWebsiteFile));
			surveyUrl = reader.ReadLine();
		} catch {
			//no biggie
		} finally {
			if(reader != null) {
				reader.Close();
			}
		}
		
		if(string.IsNullOrEmpty(surveyUrl)) {
			return;
		}
		
		Application.OpenURL(surveyUrl);
	}
	
	/// <summary>
	/// We call URL during ApplicationQuit
	/// </summary>
	public override void OnApplicationQuit() {
		CallSurveyWebsite();
	}
}
