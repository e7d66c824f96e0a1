using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class gameController : MonoBehaviour {
	public GameObject[] clrcir;
	int circleIndex;
	int lastCircleIndex = 1;
	public GameObject black_part;
	public GameObject white_part;
	public GameObject replay_black;
	public GameObject replay_blue;
	public GameObject replay_3;
	public GameObject dark;
	public GameObject audio;
	public GameObject audio1;
	public GameObject nice;
	public Text score;
	public Text bestscore;
	public Text repul;
	public Text dbs;
	public Text t1;
	public Text t2;
	public Text blacks;
	public Text whites;
	public Text continuetext;
	public Text countdown;
	public Text contigameover;

	public Text xnum;
	public Text xnum1;
	public Button restrt;
	int rateofdispatch = 140;
	int circleCount=0;

	public Texture[] t;

	bool replay=false;
	bool replayPending=true;
	bool lastblack=false;
	float time;
	float timer=7f;

	public class EncryptedPlayerPrefs 
	{ 
		static string privateKey = "PRIVATE_KEY_PLACEHOLDER"; 
		public static string[] keys = new string[]{"KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5", "KEY_PLACEHOLDER_6"}; 
		/// <summary>
		/// Hex string of the MD5 of the UTF-8 bytes. PadLeft(2) keeps each byte at two digits, so
		/// byte 0x0a gives "0a", and 16 bytes always give 32 characters.
		/// </summary>
		public static string Md5 (string strToEncrypt) 
		{ 
			System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding(); byte[] bytes = ue.GetBytes(strToEncrypt); System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider(); byte[] hashBytes = md5.ComputeHash(bytes); string hashString = "";
			for (int i = 0; i < hashBytes.Length; i++) {
				hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0'); }
			return hashString.PadLeft(32, '0'); }
		public static void SaveEncryption(string key, string type, string value) {
			// Picks one of the keys at random and stores its index next to the hash. Reading back
			// needs the same keys array order, since CheckEncryption looks the key up by that
			// stored index.
			int rnd = Mathf.Min((int)Mathf.Floor(UnityEngine.Random.value * keys.Length), keys.Length - 1); string creationKey = keys[rnd];
			string encryptionCheck = Md5 (type + "_" + privateKey + "_" + creationKey + "_" + value); 
			PlayerPrefs.SetString (key + "_encryption_check", encryptionCheck);
			PlayerPrefs.SetInt (key + "_used_key", rnd); 
		} 
		public static bool CheckEncryption (string key, string type, string value) {
			// With no stored index GetInt returns 0, so keys[0] is used. A missing hash entry
			// still fails the check on the next line. An index outside keys fails at once.
			int savedKey = PlayerPrefs.GetInt (key + "_used_key"); if (savedKey < 0 || savedKey >= keys.Length) { return false; } string creationKey = keys [savedKey]; string encryptionCheck = Md5 (type + "_" + privateKey + "_" + creationKey + "_" + value);
			if (!PlayerPrefs.HasKey (key + "_encryption_check")) { return false; }
			string savedEncryptionCheck = PlayerPrefs.GetString (key + "_encryption_check");		
			return savedEncryptionCheck == encryptionCheck;
		}
		public static void SetInt(string key, int value) 
		{ 
			PlayerPrefs.SetInt(key, value);
			SaveEncryption (key, "int", value.ToString());
		}
		public static void SetFloat(string key, float value) 
		{ 
			PlayerPrefs.SetFloat(key, value);
			// Only floor(value*1000) is hashed, so 1.2345 is checked as "1234". Values within the
			// same thousandth pass the same check.
			SaveEncryption(key, "float", Mathf.Floor(value * 1000).ToString());
		}
		public static void SetString(string key, string value) 
		{ 
			PlayerPrefs.SetString(key, value);
			SaveEncryption(key, "string", value);
		}
		public static int GetInt(string key)   
		{ 
			return GetInt(key, 0); 
		}
		public static float GetFloat(string key)   
		{ 
			return GetFloat(key, 0F); 
		}
		public static string GetString(string key)   
		{ 
			return GetString(key, string.Empty); 
		}
		public static int GetInt(string key, int defaultValue)  
		{ 
			// A missing key reads as 0 and has no hash entry, so it fails the check and the
			// default is returned.
			int value = PlayerPrefs.GetInt(key);
			bool isValid = CheckEncryption(key, "int", value.ToString());
			if (!isValid) { value = defaultValue; }
			return value;
		}
		public static float GetFloat(string key, float defaultValue)  
		{ 
			float value = PlayerPrefs.GetFloat(key);
			bool isValid = CheckEncryption(key, "float", Mathf.Floor(value * 1000).ToString());
			if (!isValid) { value = defaultValue; }
			return value;
		}
		public static string GetString(string key, string defaultValue)  
		{ 
			string value = PlayerPrefs.GetString(key);
			bool isValid = CheckEncryption(key, "string", value);
			if (!isValid) { value = defaultValue; }
			return value; 
		}
		public static bool HasKey(string key) 
		{ 
			return PlayerPrefs.HasKey(key); 
		} 
		public static void DeleteKey(string key)  
		{
			// Removes the value and both of its check entries, so a later Set starts fresh.
			PlayerPrefs.DeleteKey(key);
			PlayerPrefs.DeleteKey(key + "_encryption_check");
			PlayerPrefs.DeleteKey(key + "_used_key");
		} 
	} 


	//a finished ad lets the player continue from the current score
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished: //user gets reward only with this response
			Debug.Log("The ad was successfully shown.");
			// Saves the score to resume from and counts this continue. Start reads both after the
			// reload, and seeing contiCount other than 1 it restores this score.
			PlayerPrefs.SetInt ("scoregoeson", gameController.EncryptedPlayerPrefs.GetInt("currScore",0));
			PlayerPrefs.SetInt ("contiCount", PlayerPrefs.GetInt ("contiCount") + 1);

			Application.LoadLevel (Application.loadedLevel);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			// Without the reward the round stays over; only the music muted in Update while the ad
			// shows is turned back on.
			if (PlayerPrefs.GetInt ("sound") == 1) {
				audio1.gameObject.SetActive (true);
			}
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			if (PlayerPrefs.GetInt ("sound") == 1) {
				audio1.gameObject.SetActive (true);
			}
			break;
		}
	}
	//an Ad needs to be ready BEFORE you can show the Ad and get the reward
	//use this method to show (rewarded) video Ads after you've confirmed that
	//it's ready to be shown (rewarded)
	public void ShowRewardedAd()
	{
		// When no ad is ready nothing happens, and the game over screen stays as it is.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}

	}

	void Start () {
		//activating google anaytics
		if (GoogleAnalyticsV3.instance) {
			GoogleAnalyticsV3.instance.LogScreen("Game");
		}

		EncryptedPlayerPrefs.keys = new string[]{"KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5"};
		//randomly changing background for this level
		dark.GetComponent<RawImage>().texture=t[Random.Range(0,11)];
		// Cleared on every load; Update sets it again once the game is over.
		PlayerPrefs.SetInt ("notenuf", 0);

		//continue button
		restrt.onClick.AddListener(() =>
			{

				//if gameover and there is either no currscore that means you can close the game without effecting coins or continueCount greater that 2 - closing the game
				if (timer < 0f || gameController.EncryptedPlayerPrefs.GetInt ("currScore", 0) == 0 || PlayerPrefs.GetInt ("contiCount") > 2) {
					Application.LoadLevel ("Menu");

				} else {
					//if enough orbs, pay with them and continue; otherwise close the layer and watch ad
					if (PlayerPrefs.GetInt ("notenuf") == 0) {
						// Cost is score times contiCount of each colour. With score 15 on the
						// second continue, 30 black and 30 white are taken.
						gameController.EncryptedPlayerPrefs.SetInt ("blacks", gameController.EncryptedPlayerPrefs.GetInt ("blacks", 0) - gameController.EncryptedPlayerPrefs.GetInt ("currScore") * PlayerPrefs.GetInt ("contiCount"));
						gameController.EncryptedPlayerPrefs.SetInt ("whites", gameController.EncryptedPlayerPrefs.GetInt ("whites", 0) - gameController.EncryptedPlayerPrefs.GetInt ("currScore") * PlayerPrefs.GetInt ("contiCount"));

						//after loading the level the new score will have scoregoeson(current score) as its start, so too remember the variable
						PlayerPrefs.SetInt ("scoregoeson", gameController.EncryptedPlayerPrefs.GetInt ("currScore", 0));
						//incrementing after number of times continue has been used
						PlayerPrefs.SetInt ("contiCount", PlayerPrefs.GetInt ("contiCount") + 1);

					
					
						contigameover.text = "Starting!";
						xnum.text = string.Empty;
						xnum1.text = string.Empty;
						continuetext.text = "";
						countdown.text = "";
					
						Application.LoadLevel (Application.loadedLevel);
					} else {
						contigameover.text = "Cacheing!";
						xnum.text = string.Empty;
						xnum1.text = string.Empty;
						continuetext.text = "";
						countdown.text = "";
					
						ShowRewardedAd ();
					}

				}

			});


		replay = false;
		//if contiCount is one, no continue has been used yet - initialize current score as zero - new game
		if (PlayerPrefs.GetInt ("contiCount") == 1) {
			gameController.EncryptedPlayerPrefs.SetInt ("currScore", 0);
			gameController.EncryptedPlayerPrefs.SetInt ("prvScore", 0);
		} else {
			//otherwise, new game starts at the point of the score where you started last
			gameController.EncryptedPlayerPrefs.SetInt ("currScore", PlayerPrefs.GetInt ("scoregoeson"));
			contigameover.text = "Starting!";
			xnum.text = string.Empty;
			xnum1.text = string.Empty;
			continuetext.text = "";
			countdown.text = "";

			t1.gameObject.SetActive (false);
			t2.gameObject.SetActive (false);
		
		}

		//sound off disable the sound objects
		if (PlayerPrefs.GetInt ("sound") == 0) {
			audio.gameObject.SetActive (false);
			audio1.gameObject.SetActive (false);
		} else {
			audio.gameObject.SetActive (true);
			audio1.gameObject.SetActive (true);
		}
		


		StartCoroutine (DispatchCircles ());
		StartCoroutine (DispatchOrbs ());
		PlayerPrefs.SetInt ("gameover", 0);
	}


	void Update () {

		if (Advertisement.isShowing) {
			audio1.gameObject.SetActive(false);
		}
			
			// Runs every frame while a condition holds, so the same achievement is reported again
			// on each frame.
			if (PlayerPrefs.GetInt ("logined") == 1) {
		//social achievments progress with player score
		if (gameController.EncryptedPlayerPrefs.GetInt("currScore",0) == 1) {
		Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_1", 100, success => {	});
		}
		if (gameController.EncryptedPlayerPrefs.GetInt("currScore",0) == 5) {
		Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_5", 100, success => {	});
		}

		//social achievments progress with player orbs
		if (gameController.EncryptedPlayerPrefs.GetInt("whites",0) >= 100) {
		Social.ReportProgress ("ACHIEVEMENT_ID_WHITES_100", 100, success => {	});
		}
		if (gameController.EncryptedPlayerPrefs.GetInt("blacks",0) >= 100) {
		Social.ReportProgress ("ACHIEVEMENT_ID_BLACKS_100", 100, success => {	});
		}
		if (gameController.EncryptedPlayerPrefs.GetInt("currScore",0) == 10) {
		Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_10", 100, success => {	});
		}
		if (gameController.EncryptedPlayerPrefs.GetInt("currScore",0) == 20) {
		Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_20", 100, success => {	});
		}
		if (gameController.EncryptedPlayerPrefs.GetInt("currScore",0) == 50) {
		Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_50", 100, success => {	});
		}
		if (gameController.EncryptedPlayerPrefs.GetInt("currScore",0) == 100) {
		Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_100", 100, success => {	});
		}
		if (gameController.EncryptedPlayerPrefs.GetInt("currScore",0) == 500) {
		Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_500", 100, success => {	});
		}
		if (gameController.EncryptedPlayerPrefs.GetInt("currScore",0) == 1000) {
		Social.ReportProgress ("ACHIEVEMENT_ID_SCORE_1000", 100, success => {	});
		}
		if (gameController.EncryptedPlayerPrefs.GetInt("blacks",0) >= 1000 && gameController.EncryptedPlayerPrefs.GetInt("whites",0) >= 1000) {
		Social.ReportProgress ("ACHIEVEMENT_ID_ORBS_1000", 100, success => {	});
		}
			}
		//displaying orbs count
		blacks.text = string.Empty + gameController.EncryptedPlayerPrefs.GetInt("blacks",0);
		whites.text = string.Empty + gameController.EncryptedPlayerPrefs.GetInt("whites",0);

		//android back button properly mapped to go back to the menu
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("Menu");
		}

		//best score updating logic
		if (gameController.EncryptedPlayerPrefs.GetInt("BestScore",0) < gameController.EncryptedPlayerPrefs.GetInt("currScore")) {
			gameController.EncryptedPlayerPrefs.SetInt("BestScore", gameController.EncryptedPlayerPrefs.GetInt("currScore"));
			bestscore.text = string.Empty + gameController.EncryptedPlayerPrefs.GetInt("BestScore",0);
		}

		if (gameController.EncryptedPlayerPrefs.GetInt ("currScore") == 1) {
			t1.gameObject.SetActive (false);
			t2.gameObject.SetActive (false);
		}

		//fading dark layer coz of too more distraction
		if (dark.transform.localScale.x > 0.0f) {
			// Shrinks by 0.03 each frame and stops once x reaches 0 or less.
			dark.transform.localScale -= new Vector3( 0.03f , 0.03f, 0f);
		}
		//This condition is if thr is gameover
		if (PlayerPrefs.GetInt ("gameover") == 1) {
			// timer starts at 7, so the shown countdown goes 6.. down to 0.. because the int cast
			// truncates. Below 0 the continue button leads to the menu.
			timer -= Time.deltaTime;
			//when you over have enough orbs to continue in this level and also persondaya basis means contiCount
			if (gameController.EncryptedPlayerPrefs.GetInt ("currScore") * PlayerPrefs.GetInt ("contiCount") <= gameController.EncryptedPlayerPrefs.GetInt ("blacks", 0) && gameController.EncryptedPlayerPrefs.GetInt ("currScore") * PlayerPrefs.GetInt ("contiCount") <= gameController.EncryptedPlayerPrefs.GetInt ("whites", 0)) {
				PlayerPrefs.SetInt ("notenuf", 0);
			} else {
				PlayerPrefs.SetInt ("notenuf", 1);
			}
			//although have enough orbs, if not a contiCount <= 2 gonna show no
			if (timer > 0.0f && PlayerPrefs.GetInt ("notenuf") == 0 && gameController.EncryptedPlayerPrefs.GetInt ("currScore", 0) != 0 && PlayerPrefs.GetInt ("contiCount") <= 2) {
				contigameover.text = "Continue?";
				xnum.text = "X" + PlayerPrefs.GetInt ("contiCount");
				xnum1.text = "X" + PlayerPrefs.GetInt ("contiCount");
				continuetext.text = "For " + (gameController.EncryptedPlayerPrefs.GetInt ("currScore") * PlayerPrefs.GetInt ("contiCount")) + " White and " + (gameController.EncryptedPlayerPrefs.GetInt ("currScore") * PlayerPrefs.GetInt ("contiCount")) + " Black";
				countdown.text = (int)timer + "..";
			} else if (timer > 0.0f && gameController.EncryptedPlayerPrefs.GetInt ("currScore", 0) != 0 && PlayerPrefs.GetInt ("contiCount") <= 2) {
				contigameover.text = "Watch Ad?";
				xnum.text = string.Empty;
				xnum1.text = string.Empty;
				continuetext.text = "Not Enough Orbs!";
				countdown.text = (int)timer + "..";
			} else {
				contigameover.text = "Gameover!";
				xnum.text = string.Empty;
				xnum1.text = string.Empty;
				continuetext.text = "Click To Restart!";
				countdown.text = "";
			}
			t1.gameObject.SetActive (false);
			t2.gameObject.SetActive (false);
			audio.SetActive (false);
			nice.SetActive (false);

			//showing replay animation and after that showing the rest objects(restart, repulsion, doublescore, countdown and continue or restart text)
			if (replay == false) {
				time += Time.deltaTime;
				// replayPending makes the replay objects appear only once, 1.2 s after game over.
				// The buttons follow at 1.4 s, and replay=true stops this block.
				if (time > 1.2f && replayPending) {
					Instantiate (replay_black);
					Instantiate (replay_blue);
					Instantiate (replay_3);
					replayPending = false;
				}
				if (time > 1.4f) {

					countdown.gameObject.SetActive (true);
					restrt.gameObject.SetActive (true);
					continuetext.gameObject.SetActive (true);

					repul.gameObject.SetActive (true);
					dbs.gameObject.SetActive (true);
					replay = true;
				}
			}

			//defining score when not game over
		} else {
			score.text = string.Empty + gameController.EncryptedPlayerPrefs.GetInt ("currScore");
			bestscore.text = string.Empty + gameController.EncryptedPlayerPrefs.GetInt ("BestScore");
			// prvScore makes each score increase count once. Dispatch speeds up by one frame per
			// point, from 140 down to a floor of 70 frames.
			if (gameController.EncryptedPlayerPrefs.GetInt ("prvScore") < gameController.EncryptedPlayerPrefs.GetInt ("currScore")) {
				if(rateofdispatch>70)
				{rateofdispatch-=1;}
				gameController.EncryptedPlayerPrefs.SetInt ("prvScore", gameController.EncryptedPlayerPrefs.GetInt ("currScore"));
			}
		}
	}


	IEnumerator DispatchCircles(){
		while (true) {
			// Circles come every 70 frames whatever the score; only DispatchOrbs speeds up.
			for (int i = 1; i <=70  ; i++) {
						yield return new WaitForEndOfFrame ();
			}

			// Int Range excludes 9, so circleIndex is 0 to 8 and clrcir needs at least 9
			// entries.
			circleIndex = Random.Range (0, 9);


			// Never repeats the last colour: 0 rerolls to 1 to 8, any other value steps down by
			// one.
			if (lastCircleIndex == circleIndex) {
				if (circleIndex == 0) {
					circleIndex = Random.Range (1, 9);
				} else {
					circleIndex--;
				}
			}

			circleCount += 1;
			// Each spawn sits 0.00001 lower in z than the one before, so no two circles share a
			// depth.
			float distance=-circleCount*0.00001f;
			if (PlayerPrefs.GetInt ("gameover") == 0) {
				Instantiate (clrcir [circleIndex], new Vector3 (0f, 0f, distance), Quaternion.identity);
			}

			// Updated even during game over, when nothing is spawned.
			lastCircleIndex = circleIndex;
					

	}
	}

	IEnumerator DispatchOrbs(){
		while (true) {
						// Read on each pass, so a lower rateofdispatch takes effect from the next
						// wait.
						for (int i = 1; i <=rateofdispatch  ; i++) {
								yield return new WaitForEndOfFrame ();
						}

			if (PlayerPrefs.GetInt ("gameover") == 0) {
				// Scores 10 to 20 spawn both orbs on even scores and alternate on odd ones. Above
				// 20 both always spawn, and below 10 they alternate.
				if ((gameController.EncryptedPlayerPrefs.GetInt ("currScore") >= 10 && gameController.EncryptedPlayerPrefs.GetInt ("currScore")%2 == 0) || gameController.EncryptedPlayerPrefs.GetInt ("currScore")>20) {

					Instantiate (black_part, new Vector3 (0f, 0f, -0.2f), Quaternion.identity);
					Instantiate (white_part, new Vector3 (0f, 0f, -0.2f), Quaternion.identity);
				} else if (gameController.EncryptedPlayerPrefs.GetInt ("currScore") < 10 || gameController.EncryptedPlayerPrefs.GetInt ("currScore")%2 == 1) {
								// lastblack flips on each single spawn, so a black orb is always
								// followed by a white one.
								if (lastblack==false) {
										Instantiate (black_part, new Vector3 (0f, 0f, -0.2f), Quaternion.identity);
							 			lastblack=true;
						}
								else {
						lastblack=false;
						Instantiate (white_part, new Vector3 (0f, 0f, -0.2f), Quaternion.identity);
								}
				}
			}

		}
	}
}
