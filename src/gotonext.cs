using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
public class gotonext : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The next scene loads, but the rest of Start still runs. "logined" becomes 1 only when
		// sign-in succeeds.
		Application.LoadLevel (Application.loadedLevel + 1);
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
			if(success)
			{
				PlayerPrefs.SetInt("logined",1);
			}
			
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
