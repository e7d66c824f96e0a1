/*
 * While "gameover" is 0, grows the object by speed each frame and destroys it once x exceeds 1.
 * After a loss, it shrinks by speed*time*5, so the shrink speeds up.
 */
using UnityEngine;

public class gc_control : MonoBehaviour {
	public static float speed = 0.002f;
	private float time;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (PlayerPrefs.GetInt ("gameover") == 0) {
						if (this.transform.localScale.x > 1f) {
								Destroy (this.gameObject);
						}
						if (time > 1f && Random.Range (0, 5) == 0) {
								time = 0;
						}
						this.transform.localScale += new Vector3 (speed, speed, 0f);
				} else {
						if (this.transform.localScale.x >= 0.01f) {
								this.transform.localScale -= new Vector3 (speed * time * 5f, speed * time * 5f, 0f);
						}
				}
	}
}
