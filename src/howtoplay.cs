/*
 * Runs the how-to-play pages. Start logs a screen view, applies the first-run sound default, shows
 * a random overlay texture and wires next to the following page. Update handles Escape, audio1 and
 * the shrinking overlay the way menuController does.
 */
using UnityEngine;
using UnityEngine.UI;

public class howtoplay : MonoBehaviour
{
	public Button next;
    public GameObject dark;
	public Texture[] t;
	int a;
    public GameObject audio1;
	void Start ()
	{		
		if (GoogleAnalyticsV3.instance) {
                //Log a screen view when a new scene is loaded
                GoogleAnalyticsV3.instance.LogScreen("How To Play-"+Application.loadedLevel);
        }
		// Keeps gameplay scripts that wait for "gameover" 0 frozen on these pages.
		PlayerPrefs.SetInt ("gameover", 1);

         if(PlayerPrefs.GetInt("Z")==0){
            PlayerPrefs.SetInt("sound",1);
                
            PlayerPrefs.SetInt("Z",1);
        }
        dark.GetComponent<RawImage>().texture = t[UnityEngine.Random.Range(0,11)];
       
        // Scene 3 goes to 4 and 4 goes to 5; any other scene, 5 included, loads "Game".
        next.onClick.AddListener(() => {
            if(Application.loadedLevel==3){
            Application.LoadLevel(4);}
            else if(Application.loadedLevel==4){
                Application.LoadLevel(5);
            }
            else{
                Application.LoadLevel("Game");
            }
           

        });
        float zAngle = UnityEngine.Random.Range (0, 360);
        Quaternion target = Quaternion.Euler (0, 0, -zAngle);
        transform.rotation = Quaternion.Slerp (transform.rotation, target, 0.05f);
	}
	// Update is called once per frame
	void Update ()
	{
        // Escape returns to scene 0 rather than quitting.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }
		if(PlayerPrefs.GetInt("sound")==0){
			audio1.gameObject.SetActive(false);
		}else{
			audio1.gameObject.SetActive(true);
		}
        if(dark.transform.localScale.x>0f){
            dark.transform.localScale -= new Vector3(0.03f,0.03f,0f);
        }
	}
}
