/*
 * Handles scene changes, ads timing and Firebase analytics for a level-based game. Start begins
 * the Firebase dependency check and sets full audio volume. It then finds the object tagged "Ads"
 * if none is assigned, and half a second later its MainMenu2 component loads rewarded ads, also
 * showing a banner unless the "removeads" preference is 1. The public load methods turn on the
 * loading overlay and load a build index derived from GameManager.instance.levelID, some after an
 * ad or a delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Firebase;
using Firebase.Analytics;
using Firebase.Extensions;

public class LevelLoader : MonoBehaviour {

	public GameObject loading;

	public GameObject Ads;

	private void Start()
	{
		FirebaseLoad ();

		AudioListener.volume = 1f;

		// Only exactly 1 skips the banner; any other value, including an unset key read as 0,
		// takes the banner path.
		if (PlayerPrefs.GetInt ("removeads") == 1) {
			
			if (Ads == null)
			{
				
				// FindGameObjectWithTag returns an active object carrying the tag, or null when
				// there is none.
				Ads = GameObject.FindGameObjectWithTag("Ads");

			}

			StartCoroutine ("waitAds2");
		} else {

			if (Ads == null)
			{
				
				Ads = GameObject.FindGameObjectWithTag("Ads");

			}

			StartCoroutine ("waitAds");
		}
	} 

	/////////////////////////////////// Firebase ///////////////////////////////////

	DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
	/// <summary>
	/// Set true only at the end of InitializeFirebase, after the dependency check reports
	/// Available.
	/// </summary>
	protected bool firebaseInitialized = false;

	public virtual void FirebaseLoad () 
	{
		
		// The continuation runs on Unity's main thread, so it can assign fields and call Unity
		// APIs, but it finishes some time after Start has returned.
		Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task =>
			{
				dependencyStatus = task.Result;
				if (dependencyStatus == DependencyStatus.Available) {
					InitializeFirebase();
				} else {
					Debug.LogError(
						"Could not resolve all Firebase dependencies: " + dependencyStatus);
				}
			});
	}

	private void InitializeFirebase()
	{
		Debug.Log("Enabling data collection.");
		Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

		// Set initial user properties.
		Debug.Log("Set user properties.");
		// Set the user's sign up method.
		Firebase.Analytics.FirebaseAnalytics.SetUserProperty(
			Firebase.Analytics.FirebaseAnalytics.UserPropertySignUpMethod,
			"Google");
		// Set the user ID.
		Firebase.Analytics.FirebaseAnalytics.SetUserId(SystemInfo.deviceUniqueIdentifier);

		// Set default session duration values.
		Firebase.Analytics.FirebaseAnalytics.SetMinimumSessionDuration(new System.TimeSpan(0, 0, 10));
		// Sessions shorter than 10 seconds are not counted, and 30 minutes of inactivity ends a
		// session.
		Firebase.Analytics.FirebaseAnalytics.SetSessionTimeoutDuration(new System.TimeSpan(0, 30, 0));

		firebaseInitialized = true;
	}

	public void AnalyticsLevelUp()
	{
		Debug.Log("Logging a level up event.");
		Firebase.Analytics.FirebaseAnalytics.LogEvent(
			Firebase.Analytics.FirebaseAnalytics.EventLevelUp,
			new Firebase.Analytics.Parameter[] {
			new Firebase.Analytics.Parameter(
				Firebase.Analytics.FirebaseAnalytics.ParameterLevel, GameManager.instance.levelID + 1),
			new Firebase.Analytics.Parameter(
				Firebase.Analytics.FirebaseAnalytics.ParameterCharacter, "Mr. Ninja Star"),
			new Firebase.Analytics.Parameter("hit_accuracy", 3.14f)
		});
	}	

	IEnumerator waitAds ()
	{
		yield return new WaitForSeconds(0.5f);

		// Shows the banner before requesting rewarded ads; waitAds2 follows the same path without
		// the banner.
		Ads.GetComponent<MainMenu2>().ShowBanner();

		Ads.GetComponent<MainMenu2>().LoadReWardAds();

		StopCoroutine("waitAds");
	}

	IEnumerator waitAds2 ()
	{
		yield return new WaitForSeconds(0.5f);

		Ads.GetComponent<MainMenu2>().LoadReWardAds();

		StopCoroutine("waitAds2");
	}

	public void Reload()
	{
		
		loading.SetActive (true);

		// The current level's scene index is levelID + 1, so levelID 4 reloads scene 5; next-level
		// loads use + 2.
		SceneManager.LoadScene (GameManager.instance.levelID + 1);
	}

	public void Skiplevel()
	{
		StartCoroutine ("SkipLevels");
	}

	public void AnalyticsHint()
	{
		Debug.Log("Logging a Hint event.");
	}

	IEnumerator SkipLevels ()
	{
		// The skip is logged before the rewarded interstitial is requested.
		FirebaseAnalytics.LogEvent ("SkipClicked", "Number", 1);

		loading.SetActive (true);

		if (Ads == null)
		{
			
			Ads = GameObject.FindGameObjectWithTag("Ads");

		}


		Ads.GetComponent<MainMenu2>().PreloadOrShowRewardedInterstitial(); 

		// The two 0.3-second waits give 0.6 seconds between the ad request and the scene load.
		yield return new WaitForSeconds(0.3f);

		yield return new WaitForSeconds(0.3f);

		loading.SetActive (true);

		SceneManager.LoadScene (GameManager.instance.levelID + 2);

		StopCoroutine("SkipLevels");
	}

	public void LevelCheck()
	{
		
		// Only IDs 1 to 20 log a per-level event named Level_N; any other ID falls through, and
		// only the level-up event below is logged.
		if (GameManager.instance.levelID == 1) {
			FirebaseAnalytics.LogEvent ("Level_1", "Number", 1);
		} else if (GameManager.instance.levelID == 2) {
			FirebaseAnalytics.LogEvent ("Level_2", "Number", 1);
		} else if (GameManager.instance.levelID == 3) {
			FirebaseAnalytics.LogEvent ("Level_3", "Number", 1);
		} else if (GameManager.instance.levelID == 4) {
			FirebaseAnalytics.LogEvent ("Level_4", "Number", 1);
		} else if (GameManager.instance.levelID == 5) {
			FirebaseAnalytics.LogEvent ("Level_5", "Number", 1);
		} else if (GameManager.instance.levelID == 6) {
			FirebaseAnalytics.LogEvent ("Level_6", "Number", 1);
		} else if (GameManager.instance.levelID == 7) {
			FirebaseAnalytics.LogEvent ("Level_7", "Number", 1);
		} else if (GameManager.instance.levelID == 8) {
			FirebaseAnalytics.LogEvent ("Level_8", "Number", 1);
		} else if (GameManager.instance.levelID == 9) {
			FirebaseAnalytics.LogEvent ("Level_9", "Number", 1);
		} else if (GameManager.instance.levelID == 10) {
			FirebaseAnalytics.LogEvent ("Level_10", "Number", 1);
		} else if (GameManager.instance.levelID == 11) {
			FirebaseAnalytics.LogEvent ("Level_11", "Number", 1);
		} else if (GameManager.instance.levelID == 12) {
			FirebaseAnalytics.LogEvent ("Level_12", "Number", 1);
		} else if (GameManager.instance.levelID == 13) {
			FirebaseAnalytics.LogEvent ("Level_13", "Number", 1);
		} else if (GameManager.instance.levelID == 14) {
			FirebaseAnalytics.LogEvent ("Level_14", "Number", 1);
		} else if (GameManager.instance.levelID == 15) {
			FirebaseAnalytics.LogEvent ("Level_15", "Number", 1);
		} else if (GameManager.instance.levelID == 16) {
			FirebaseAnalytics.LogEvent ("Level_16", "Number", 1);
		} else if (GameManager.instance.levelID == 17) {
			FirebaseAnalytics.LogEvent ("Level_17", "Number", 1);
		} else if (GameManager.instance.levelID == 18) {
			FirebaseAnalytics.LogEvent ("Level_18", "Number", 1);
		} else if (GameManager.instance.levelID == 19) {
			FirebaseAnalytics.LogEvent ("Level_19", "Number", 1);
		} else if (GameManager.instance.levelID == 20) {
			FirebaseAnalytics.LogEvent ("Level_20", "Number", 1);
		}  


		AnalyticsLevelUp ();
	}

	public void LoadeNext()
	{
		
		// Any nonzero "removeads" value loads the next scene at once, with no ad and no delay.
		if (PlayerPrefs.GetInt ("removeads") != 0) {
			loading.SetActive (true);

			SceneManager.LoadScene (GameManager.instance.levelID + 2);
		} else {

			if ( PlayerPrefs.GetInt ("removeads") != 1) {
				// "ShowAds" counts next-level loads and is reset to 0 on reaching 3, so from a
				// count of 0 an interstitial shows on the 3rd, 6th and 9th loads.
				PlayerPrefs.SetInt ("ShowAds", (PlayerPrefs.GetInt ("ShowAds") + 1));

				if (PlayerPrefs.GetInt ("ShowAds") == 3) {
					PlayerPrefs.SetInt ("ShowAds", 0);
				
					Ads.GetComponent<MainMenu2> ().ShowInterstitial ();
				}
			}
			StartCoroutine ("LoadNexts");
		}
	}

	IEnumerator LoadNexts ()
	{
		// The 1.2-second wait runs whether or not an interstitial was shown.
		yield return new WaitForSeconds(1.2f);

		loading.SetActive (true);

		SceneManager.LoadScene (GameManager.instance.levelID + 2);

		StopCoroutine("LoadNexts");
	}

	public void LoadScene(int index)
	{
		
		loading.SetActive (true);

		SceneManager.LoadScene (index);
	}

	public void OpenLast()
	{
		loading.SetActive (true);
		Debug.Log ("Level : " + (PlayerPrefs.GetInt ("Last Level") + 1));
		// Opens the scene after "Last Level", capped at 21: Last Level 7 opens scene 8, Last Level
		// 25 opens scene 21, and a missing key reads as 0 and opens scene 1.
		int ind = (PlayerPrefs.GetInt ("Last Level") + 1);
		if (ind >= 21) {
			ind = 21;
		}
		Debug.Log ("Level : " + ind);
		SceneManager.LoadScene (ind);
	}
}
