/*
 * Lets a tester jump straight to a chapter: each of seven keys writes a chapter scene name into
 * the active profile, saves the profiles and loads the loading screen.
 */
using UnityEngine;

public class MainMenuChaptersCheat : MonoBehaviour {
	
	void  Start (){

	}
	


	void  Update (){
		// Keys A, S, D, F, G, H and J pick chapters one to seven in that order; because of the
		// else-if chain, only the first of these keys pressed in a frame takes effect.
		if (Input.GetKeyDown(KeyCode.A)) {
			ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter1";
			// The profiles are saved before LoadLevel, so the stored profile already holds the new
			// UnityScene when the scene changes.
			ProfileManager.Instance.SaveProfilesList();
			Application.LoadLevel("LoadingScreen");
		} else if (Input.GetKeyDown(KeyCode.S)) {
			ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter2";
			ProfileManager.Instance.SaveProfilesList();
			Application.LoadLevel("LoadingScreen");
		} else if (Input.GetKeyDown(KeyCode.D)) {
			ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter3";
			ProfileManager.Instance.SaveProfilesList();
			Application.LoadLevel("LoadingScreen");
		} else if (Input.GetKeyDown(KeyCode.F)) {
			ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter4";
			ProfileManager.Instance.SaveProfilesList();
			Application.LoadLevel("LoadingScreen");
		} else if (Input.GetKeyDown(KeyCode.G)) {
			ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter5FF";
			ProfileManager.Instance.SaveProfilesList();
			Application.LoadLevel("LoadingScreen");
		} else if (Input.GetKeyDown(KeyCode.H)) {
			ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter6BP";
			ProfileManager.Instance.SaveProfilesList();
			Application.LoadLevel("LoadingScreen");
		} else if (Input.GetKeyDown(KeyCode.J)) {
			ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter7End";
			ProfileManager.Instance.SaveProfilesList();
			Application.LoadLevel("LoadingScreen");
		}
	}

}
