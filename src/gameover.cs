/*
 * Drives the player sprite's black-or-white state and ends the game on a mismatched collision.
 * Update flips the SpriteRenderer between white and black on a two-key chord or a second touch,
 * and mirrors the result in the "lol" pref. Outside scenes 3 to 5, the flip is allowed only while
 * "gameover" is 0. OnTriggerEnter2D compares the sprite's red channel with the tag of what it
 * hits, sets "gameover" to 1 on a mismatch, and destroys the other object either way. The nested
 * EncryptedPlayerPrefs stores values beside an MD5 check string, and Start sets its keys.
 */
using UnityEngine;
public class gameover : MonoBehaviour
{
    void Start()
    {
        // Replaces the six-entry default with five entries before any read or write, so saved
        // indexes run 0 to 4. A value checked against a different keys array reads as the caller's
        // default.
        EncryptedPlayerPrefs.keys = new string[] { "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5" };
    }
    void Update () {
        // Scenes 3 to 5 are the ones howtoplay steps through, and its Start sets "gameover" to 1,
        // so this branch toggles without the gameover test used below.
        if (Application.loadedLevel==3||Application.loadedLevel==4||Application.loadedLevel==5) {
            // Fires once, on the frame the second key of the pair goes down while the other is
            // held. Pressing both in the same frame also counts once. The Z/X and arrow chords are
            // tested separately, so both in one frame flip twice and leave the colour unchanged.
            if(((Input.GetKeyDown (KeyCode.Z)) && (Input.GetKey (KeyCode.X)))||
                ((Input.GetKeyDown (KeyCode.X)) && (Input.GetKey (KeyCode.Z)))){
                // "lol" records the colour last set, 1 for black and 0 for white, and each toggle
                // reads it rather than the renderer.
                if(PlayerPrefs.GetInt("lol")==1){
                    GetComponent<SpriteRenderer>().color =
                        new Color(1f, 1f, 1f);
                    PlayerPrefs.SetInt("lol",0);
                }else{
                    GetComponent<SpriteRenderer>().color =
                        new Color(0f, 0f, 0f);
                    PlayerPrefs.SetInt("lol",1);
                } 
            }
            if(((Input.GetKeyDown (KeyCode.RightArrow)) && (Input.GetKey (KeyCode.LeftArrow)))||
                ((Input.GetKeyDown (KeyCode.LeftArrow)) && (Input.GetKey (KeyCode.RightArrow)))){
                if(PlayerPrefs.GetInt("lol")==1){
                    GetComponent<SpriteRenderer>().color =
                        new Color(1f, 1f, 1f);
                    PlayerPrefs.SetInt("lol",0);
                }else{
                    GetComponent<SpriteRenderer>().color =
                        new Color(0f, 0f, 0f);
                    PlayerPrefs.SetInt("lol",1);
                } 
            }
            // Needs two or more touches and fires when either of the first two began this frame,
            // so a finger landing beside a held one toggles once.
            if (Input.touchCount > 1) {
                if (
                    ((Input.GetTouch (0).phase == TouchPhase.Began) || (Input.GetTouch (1).phase == TouchPhase.Began))
                ) {
                    if(PlayerPrefs.GetInt("lol")==1){
                        GetComponent<SpriteRenderer>().color =
                            new Color(1f, 1f, 1f);
                        PlayerPrefs.SetInt("lol",0);
                    }else{
                        GetComponent<SpriteRenderer>().color =
                            new Color(0f, 0f, 0f);
                        PlayerPrefs.SetInt("lol",1);
                    } 
                }
            }
        } else {
        if(((Input.GetKeyDown (KeyCode.Z)) && (Input.GetKey (KeyCode.X)))||
            ((Input.GetKeyDown (KeyCode.X)) && (Input.GetKey (KeyCode.Z)))){
            // Here toggling stops once "gameover" is 1, so the colour stays fixed after a loss.
            if (PlayerPrefs.GetInt ("gameover") == 0) {
            if(PlayerPrefs.GetInt("lol")==1){
                GetComponent<SpriteRenderer>().color =
                    new Color(1f, 1f, 1f);
                PlayerPrefs.SetInt("lol",0);
            }else{
                GetComponent<SpriteRenderer>().color =
                    new Color(0f, 0f, 0f);
                PlayerPrefs.SetInt("lol",1);
            } 
        }
        }
        if(((Input.GetKeyDown (KeyCode.RightArrow)) && (Input.GetKey (KeyCode.LeftArrow)))||
            ((Input.GetKeyDown (KeyCode.LeftArrow)) && (Input.GetKey (KeyCode.RightArrow)))){
            if (PlayerPrefs.GetInt ("gameover") == 0) {
            if(PlayerPrefs.GetInt("lol")==1){
                GetComponent<SpriteRenderer>().color =
                    new Color(1f, 1f, 1f);
                PlayerPrefs.SetInt("lol",0);
            }else{
                GetComponent<SpriteRenderer>().color =
                    new Color(0f, 0f, 0f);
                PlayerPrefs.SetInt("lol",1);
            } 
        }
        }
        if (Input.touchCount > 1) {
            if (
                ((Input.GetTouch (0).phase == TouchPhase.Began) || (Input.GetTouch (1).phase == TouchPhase.Began))
            ) {
                    if (PlayerPrefs.GetInt ("gameover") == 0) {
                        if(PlayerPrefs.GetInt("lol")==1){
                            GetComponent<SpriteRenderer>().color =
                                new Color(1f, 1f, 1f);
                            PlayerPrefs.SetInt("lol",0);
                        }else{
                            GetComponent<SpriteRenderer>().color =
                                new Color(0f, 0f, 0f);
                            PlayerPrefs.SetInt("lol",1);
                        } 
                    }
                }
        }}
    }
    /// <summary>
    /// The sprite must match what it hits. A white object meeting a black sprite (red 0), or a
    /// black object meeting a white sprite (red 1), sets "gameover" to 1. Any other tag is ignored.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll){
        if (coll.tag == "white")
        {
            // Update assigns red only 0 or 1, so the exact comparison matches its output; any
            // other red value triggers neither test.
            if (GetComponent<SpriteRenderer>().color.r == 0f)
            {
                PlayerPrefs.SetInt("gameover",1);
            }
            // Destroyed whether or not the colours matched, so a matching object is absorbed
            // without ending the game.
            Destroy(coll.gameObject);
        }
        if (coll.tag == "black")
        {
            if (GetComponent<SpriteRenderer>().color.r == 1f)
            {
                PlayerPrefs.SetInt("gameover",1);
            }
            Destroy(coll.gameObject);
        }
    }
    /// <summary>
    /// Keeps each value in PlayerPrefs as given, plus key_encryption_check and key_used_key
    /// entries. Reads return the caller's default when the value no longer hashes to the stored
    /// check. menuController has its own copy reading the same entries, so a value passes there
    /// only while privateKey and the key at that index agree.
    /// </summary>
    public class EncryptedPlayerPrefs{
        private static string privateKey = "PRIVATE_KEY_PLACEHOLDER";
        public static string[] keys = new string[]{"DEFAULT_KEY_PLACEHOLDER_1" , "DEFAULT_KEY_PLACEHOLDER_2" , "DEFAULT_KEY_PLACEHOLDER_3" , "DEFAULT_KEY_PLACEHOLDER_4" , "DEFAULT_KEY_PLACEHOLDER_5" , "DEFAULT_KEY_PLACEHOLDER_6"};
        /// <summary>
        /// Builds lowercase hex, two digits per byte (0x0a gives "0a"), so the 16-byte digest
        /// already yields 32 characters and the final PadLeft changes nothing.
        /// </summary>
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
            // Random.value can reach 1, giving floor(1 * 5) = 5, one past the end; the Min clamps
            // that to 4.
            int randomNumber = Mathf.Min((int)Mathf.Floor(Random.value*keys.Length), keys.Length - 1);
            string plainKey = keys[randomNumber];
            string encryption = Md5(type+"_"+privateKey+"_"+plainKey+"_"+value);
            PlayerPrefs.SetString(key+"_encryption_check",encryption);
            PlayerPrefs.SetInt(key+"_used_key",randomNumber);
        }
        public static bool CheckEncryption(string key, string type, string value){
            // A missing index reads as 0, and the HasKey test below then rejects the value anyway.
            // An index outside keys fails at once.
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
            // Only the floored value times 1000 is hashed: 1.2345 becomes "1234", so changes
            // within the same thousandth pass the check.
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
        /// A missing key reads 0 and has no check entry, so it returns defaultValue, as does any
        /// value whose check fails.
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
