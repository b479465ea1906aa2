/*
 * Starts Unity Analytics on Start and sets the user ID to the profile prefix followed by the
 * device's unique identifier.
 */
using UnityEngine;


using UnityEngine.Cloud.Analytics;


public class UnityAnalyticsIntegration : MonoBehaviour {

	
	void  Start (){
        UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_APP_ID");
		UnityAnalytics.SetUserId(ProfileManager.Instance.UserIDPrefix()+SystemInfo.deviceUniqueIdentifier);
	}
}
