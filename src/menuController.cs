/*
 * Sets up the main menu. Start fills the counter and high-score labels from EncryptedPlayerPrefs,
 * applies first-run defaults, and wires each button to a scene load, an external page, the sound
 * toggle, or the Play Games leaderboard and achievements screens. Update quits on Escape, switches
 * audio1 on or off from the "sound" pref every frame, and shrinks the dark overlay away. Shared
 * state lives in PlayerPrefs keys also used by other scripts, such as "gameover", "logined" and
 * "sound".
 */
using UnityEngine;
using UnityEngine.UI;

using GooglePlayGames;

public class menuController : MonoBehaviour
{

    public Button play;
    public Button sound;
    public Button socialtwi;
    public Button howto;
    public Button getlite;
    public Button getpro;
    public Button leader;

    public Button ach;
    public Text invert_t;
    public Text highscore;
    public Text blacks;
    public Text whites;
    public GameObject invert_g;
    public GameObject revert_g;
    public GameObject tip1;
    public GameObject tip2;
    public GameObject tip3;
    public GameObject tip4;
    public GameObject dark;
    public Texture[] t;
    int a;
    public GameObject audio1;
    void Start()
    {
        if (GoogleAnalyticsV3.instance)
        {
            //Log a screen view when a new scene is loaded
            GoogleAnalyticsV3.instance.LogScreen("Main Menu");
        }

		// Must run before the reads below, since checks are rebuilt from whichever keys array is
		// set. It matches the array gameover.Start assigns.
		EncryptedPlayerPrefs.keys = new string[] { "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5" };
		PlayerPrefs.SetInt ("contiCount", 1);
        // Read through the checked store, so a missing or edited value shows 0. The one-argument
        // BestScore read falls back to 0 the same way.
        whites.text = "" + EncryptedPlayerPrefs.GetInt("whites",0);
        blacks.text = "" + EncryptedPlayerPrefs.GetInt("blacks",0);
        highscore.text = "HighScore : " + EncryptedPlayerPrefs.GetInt("BestScore");
        // When "logined" is still 0, this activates Play Games and starts authentication, whose
        // callback sets "logined" to 1 on success. The score report and leaderboard UI follow at
        // once, not inside that callback.
        leader.onClick.AddListener(() =>  { 
        		if(PlayerPrefs.GetInt("logined")==0){
				GooglePlayGames.PlayGamesPlatform.Activate();
                Social.localUser.Authenticate((bool success) => {
                    if(success){
						PlayerPrefs.SetInt("logined",1);
					}
                });
        		}
        	// Reports the checked best score, so a value that fails its check is sent as 0; the
        	// result callback does nothing.
        	Social.ReportScore(EncryptedPlayerPrefs.GetInt("BestScore"), "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
            });
        	Social.ShowLeaderboardUI();                            
        	});
		ach.onClick.AddListener(() => {
        		if(PlayerPrefs.GetInt("logined")==0){
				GooglePlayGames.PlayGamesPlatform.Activate();
                Social.localUser.Authenticate((bool success) => {
                    if(success){
						PlayerPrefs.SetInt("logined",1);
					}
                });
        		}
			Social.ShowAchievementsUI();
		});      

		getlite.onClick.AddListener(() => {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.renlenix.Repulsionlite");
			});  

		getpro.onClick.AddListener(() => {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.renlenix.RepulsionPro");
		});  
		howto.onClick.AddListener(() => {
                Application.LoadLevel(3);
            });

        // With "gameover" at 1, particle movement and gc_control growth halt, since both run only
        // while it is 0.
        PlayerPrefs.SetInt("gameover",1);
        // On first run "Z" is unset and reads 0, so sound starts on. Setting "Z" to 1 keeps later
        // choices from being reset.
        if(PlayerPrefs.GetInt("Z")==0){
            PlayerPrefs.SetInt("sound",1);
                
            PlayerPrefs.SetInt("Z",1);
        }
        // Int Random.Range excludes its maximum and picks index 0 to 10, so t needs at least 11
        // textures.
        dark.GetComponent<RawImage>().texture = t[UnityEngine.Random.Range(0,11)];
        socialtwi.onClick.AddListener(() => {
            Application.OpenURL("www.twitter.com/renlenix");
        }); 
        if(PlayerPrefs.GetInt("sound")==0){
            invert_t.text = "Sound OFF";
        }else{
            invert_t.text = "Sound ON";
        }

        // Flips only the label and the pref; Update then shows or hides audio1 from the pref on
        // the next frame.
        sound.onClick.AddListener(() => {
            if(PlayerPrefs.GetInt("sound")==0){
                invert_t.text = "Sound ON";
                PlayerPrefs.SetInt("sound",1);
            }else{
                invert_t.text = "Sound OFF";
                            PlayerPrefs.SetInt("sound",0);
            }
        }); 

        PlayerPrefs.SetInt("invert",0);
        play.onClick.AddListener(() => {
        	// A best score of 0 or 1, including a missing or failed-check value, opens scene 3,
        	// the first how-to-play page. Any higher score goes straight to "Game".
        	if(EncryptedPlayerPrefs.GetInt("BestScore",0)==0 || EncryptedPlayerPrefs.GetInt("BestScore",0)==1){
            	Application.LoadLevel(3);}
            else{
            	Application.LoadLevel("Game");
            }
           

        });    
        // Slerp with 0.05 turns only 5% of the way, once: for zAngle 100 the target is -100
        // degrees and the object ends near -5.
        float zAngle = UnityEngine.Random.Range (0, 360);
        Quaternion target = Quaternion.Euler (0, 0, -zAngle);
        transform.rotation = Quaternion.Slerp (transform.rotation, target, 0.05f);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        if(PlayerPrefs.GetInt("sound")==0){
			audio1.gameObject.SetActive(false);
		}else{
			audio1.gameObject.SetActive(true);
		}
        // Shrinks by 0.03 per frame until x is no longer positive. From 1 that takes 34 frames and
        // stops near -0.02, not exactly 0.
        if(dark.transform.localScale.x>0f){
            dark.transform.localScale -= new Vector3(0.03f,0.03f,0f);
        }
    }

    /// <summary>
    /// Saves each value with an MD5 of type, privateKey, a random entry of keys and the value text.
    /// Reads fall back to the default on mismatch.
    /// </summary>
    public class EncryptedPlayerPrefs{
        private static string privateKey = "PRIVATE_KEY_PLACEHOLDER";
        public static string[] keys = new string[]{"DEFAULT_KEY_PLACEHOLDER_1" , "DEFAULT_KEY_PLACEHOLDER_2" , "DEFAULT_KEY_PLACEHOLDER_3" , "DEFAULT_KEY_PLACEHOLDER_4" , "DEFAULT_KEY_PLACEHOLDER_5" , "DEFAULT_KEY_PLACEHOLDER_6"};
        public static string Md5(string strToEncrypt){
            System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
            byte[] bytes = ue.GetBytes(strToEncrypt);
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] hashBytes = md5.ComputeHash(bytes);
            string hashString = "";
            for (int i = 0; i < hashBytes.Length; i++) {
                hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
            }
            return hashString.PadLeft(32, '0');
        }
        public static void SaveEncryption(string key, string type, string value){
            // Picks a fresh index on every save and stores it in key_used_key so CheckEncryption
            // can rebuild the same hash.
            int randomNumber = Mathf.Min((int)Mathf.Floor(Random.value*keys.Length), keys.Length - 1);
            string plainKey = keys[randomNumber];
            string encryption = Md5(type+"_"+privateKey+"_"+plainKey+"_"+value);
            PlayerPrefs.SetString(key+"_encryption_check",encryption);
            PlayerPrefs.SetInt(key+"_used_key",randomNumber);
        }
        public static bool CheckEncryption(string key, string type, string value){
            int randomNumber = PlayerPrefs.GetInt(key+"_used_key");
            if(randomNumber < 0 || randomNumber >= keys.Length){
                return false;
            }
            string plainKey = keys[randomNumber];
            string encryption = Md5(type+"_"+privateKey+"_"+plainKey+"_"+value);
            if(!PlayerPrefs.HasKey(key+"_encryption_check")){
                return false;
            }
            string lastEncryption = PlayerPrefs.GetString(key+"_encryption_check");
            return lastEncryption == encryption;
        }
        public static void SetInt(string key, int value){
            PlayerPrefs.SetInt(key, value);
            SaveEncryption(key,"int",value.ToString());
        }
        public static void SetFloat(string key, float value){
            PlayerPrefs.SetFloat(key, value);
            // Floats are checked at three decimals: 2.5 hashes as "2500".
            SaveEncryption(key,"float",Mathf.Floor(value*1000f).ToString());
        }
        public static void SetString(string key, string value){
            PlayerPrefs.SetString(key, value);
            SaveEncryption(key,"string",value);
        }
        public static int GetInt(string key){
            return GetInt(key,0);
        }
        public static float GetFloat(string key){
            return GetFloat(key,0.0f);
        }
        public static string GetString(string key){
            return GetString(key,string.Empty);
        }
        /// <summary>
        /// Missing keys read 0 with no check entry and so return defaultValue.
        /// </summary>
        public static int GetInt(string key, int defaultValue){
            int value = PlayerPrefs.GetInt(key);
            if(!CheckEncryption(key,"int",value.ToString())){
                return defaultValue;
            }
            return value;
        }
        public static float GetFloat(string key, float defaultValue){
            float value = PlayerPrefs.GetFloat(key);
            if(!CheckEncryption(key,"float",Mathf.Floor(value*1000f).ToString())){
                return defaultValue;
            }
            return value;
        }
        public static string GetString(string key, string defaultValue){
            string value = PlayerPrefs.GetString(key);
            if(!CheckEncryption(key,"string",value)){
                return defaultValue;
            }
            return value;
        }
        public static bool HasKey(string key){
            return PlayerPrefs.HasKey(key);
        }
        public static void DeleteKey(string key){
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.DeleteKey(key + "_encryption_check");
            PlayerPrefs.DeleteKey(key + "_used_key" );
        }
    }
}
