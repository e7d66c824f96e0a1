/*
 * Stores values in PlayerPrefs next to an MD5 tag, and grows this orb as it absorbs colliding
 * objects while shrinking a linked white object. Each typed setter writes the raw value, then
 * hashes its type, privateKey, one randomly chosen entry of keys and the value, and stores the
 * hash and the chosen index under suffixed keys. Typed getters rebuild the hash from the stored
 * index and return the caller's default when the tag is absent or differs. The trigger handler
 * counts pickups through these getters and setters and raises a plain gameover flag that
 * circle_Control reads.
 */
using UnityEngine;

public class blackorb : MonoBehaviour 
{
    public class EncryptedPlayerPrefs
    {
        static string privateKey = "PRIVATE_KEY_PLACEHOLDER";
        /// <summary>
        /// Only the index into keys is stored, so changing or reordering entries makes values saved
        /// with an affected index fail their check.
        /// </summary>
        public static string[] keys = new string[]{
            "KEY_PLACEHOLDER_1",
            "KEY_PLACEHOLDER_2",
            "KEY_PLACEHOLDER_3",
            "KEY_PLACEHOLDER_4",
            "KEY_PLACEHOLDER_5",
            "KEY_PLACEHOLDER_6"
        };
        /// <summary>
        /// UTF-8 bytes are hashed to 16 bytes, each written as two lowercase hex digits (byte 10
        /// gives "a", padded to "0a"), so the result is 32 characters long.
        /// </summary>
        public static string Md5 (string strToEncrypt){
            System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
            byte[] bytes = ue.GetBytes(strToEncrypt);
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] hashBytes = md5.ComputeHash(bytes);
            string hashString = "";
            for (int i = 0; i < hashBytes.Length; i++){

                hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
            }
            
            return hashString.PadLeft(32, '0');
        }
         
        public static void SaveEncryption(string key, string type, string value){

            // Random.value can return 1.0, making Floor(1.0 * length) equal length; Min pulls that
            // back to the last index. With five keys, 0.5 gives Floor(2.5) = 2.
            int randomKeyIndex        = Mathf.Min((int)Mathf.Floor(Random.value * keys.Length), keys.Length - 1);
            string randomKey        = keys[randomKeyIndex];
            // The type label keeps SetInt(k, 5) and SetString(k, "5") from producing the same
            // hash.
            string encryptedValue    = Md5(type + "_" + privateKey + "_" + randomKey + "_" + value);
            // Each key gets two companion entries, the hash under _encryption_check and the index
            // under _used_key; DeleteKey removes both along with the value.
            PlayerPrefs.SetString(key + "_encryption_check", encryptedValue);
            PlayerPrefs.SetInt(key + "_used_key", randomKeyIndex);
         }
        
        public static bool CheckEncryption(string key, string type, string value){

            // An absent index reads as 0, and one outside keys fails the check.
            int usedKeyIndex        = PlayerPrefs.GetInt(key + "_used_key");
            if(usedKeyIndex < 0 || usedKeyIndex >= keys.Length){return false;}
            string usedKey            = keys[usedKeyIndex];
            string checkEncrypted    = Md5(type + "_" + privateKey + "_" + usedKey + "_" + value);
            
            if(PlayerPrefs.HasKey(key + "_encryption_check") == false){
                return false;
            }
            
            string realEncrypted        = PlayerPrefs.GetString(key + "_encryption_check");
            
            return (realEncrypted == checkEncrypted);
         }
         
         
         
        
        public static void SetInt(string key, int value){
            PlayerPrefs.SetInt(key, value);
            SaveEncryption(key, "int", value.ToString());
        }
        
        public static void SetFloat(string key, float value){
            PlayerPrefs.SetFloat(key, value);
            // Floats are tagged by value times 1000, floored: 1.2345 becomes 1234, so two values
            // that floor to the same thousandths share a tag.
            SaveEncryption(key, "float", Mathf.Floor(value * 1000).ToString());
         }
        
        public static void SetString(string key, string value){
            PlayerPrefs.SetString(key, value);
            SaveEncryption(key, "string", value);
         }
        
        
        public static int GetInt(string key){return GetInt(key, 0);}
        public static float GetFloat(string key){return GetFloat(key, 0.0f);}
        public static string GetString(string key){return GetString(key, "");}
        
        public static int GetInt(string key, int defaultValue){
            // An absent key reads as 0, but it has no tag either, so the check fails and the
            // default comes back.
            int value = PlayerPrefs.GetInt(key);
            if(CheckEncryption(key, "int", value.ToString()) == false){return defaultValue;}
            return value;
         }
        
        public static float GetFloat(string key, float defaultValue){
            float value = PlayerPrefs.GetFloat(key);
            if(CheckEncryption(key, "float", Mathf.Floor(value * 1000).ToString()) == false){return defaultValue;}
            return value;
         }
        
        
        public static string GetString(string key, string defaultValue){
            string value = PlayerPrefs.GetString(key);
            if(CheckEncryption(key, "string", value) == false){return defaultValue;}
            return value;
         }
        
        /// <summary>
        /// Only the raw value entry is tested, so this can be true for a value the typed getters
        /// reject.
        /// </summary>
        public static bool HasKey(string key){
            return PlayerPrefs.HasKey(key);
        }
        
        public static void DeleteKey(string key){
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.DeleteKey(key + "_encryption_check");
            PlayerPrefs.DeleteKey(key + "_used_key");
        }
    }
	public GameObject white;	
	// Use this for initialization
	void Start () {
        // Replaces the array for every instance with five entries; after this, SaveEncryption
        // picks indices 0 to 4 and a stored index of 5 fails the range test.
        EncryptedPlayerPrefs.keys = new string[5];
        EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_3";
        EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_4";
        EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_5";
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Finish")
        {
            coll.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
    
        }
        else if (coll.tag == "white")
        {
            // A white-tagged object ends the game through the unchecked gameover flag that
            // circle_Control polls.
            PlayerPrefs.SetInt("gameover", 1);
            Destroy(coll.gameObject);
        }
        else if (coll.tag == "black")
        {
            // If blacks has no valid tag, GetInt returns 0 and the count restarts at 1.
            EncryptedPlayerPrefs.SetInt("blacks", EncryptedPlayerPrefs.GetInt("blacks", 0) + 1);
            EncryptedPlayerPrefs.SetInt("currScore", EncryptedPlayerPrefs.GetInt("currScore") + 1);
            // Both objects change by the same scale vector, so this orb gains exactly what white
            // loses, and the trails move by 0.02 per pickup.
            transform.localScale += coll.transform.localScale;
            GetComponent<TrailRenderer>().startWidth += 0.02f;
            white.transform.localScale -= coll.transform.localScale;
            white.GetComponent<TrailRenderer>().startWidth -= 0.02f;
            // Only the x axis is tested: with white at x 0.3 and pickups of x 0.1, the third
            // pickup brings it to about 0 and sets gameover.
            if (white.transform.localScale.x <= 0.01f)
            {
                PlayerPrefs.SetInt("gameover", 1);
            }
            Destroy(coll.gameObject);

        }

    }
}
