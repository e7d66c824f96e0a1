/*
 * Draws a direction per axis between -2 and 3 and pushes nonzero parts below magnitude 1 outward
 * by 1 (0.4 becomes 1.4). Divides by 550, then drifts that much per frame while "gameover" is 0.
 */
using UnityEngine;

public class particle : MonoBehaviour {
	float dir_x,dir_y;
	// Use this for initialization
	void Start () {
		dir_x = Random.Range(-2f,3f);
		dir_y = Random.Range(-2f,3f);
		if (dir_x < 0f && dir_x >-1f) {
						dir_x --;
				}
		if (dir_x > 0f && dir_x <1f) {
						dir_x ++;
				}
		if (dir_y < 0f && dir_y >-1f) {
						dir_y --;
				}
		if (dir_y > 0f && dir_y <1f) {
						dir_y ++;
				}
		dir_x /= 550f;
		dir_y /= 550f;
	}
	
	// Update is called once per frame
	void Update () {
		if( PlayerPrefs.GetInt("gameover")==0){
			this.transform.localPosition+=new Vector3(dir_x,dir_y,0f);
		}
	}
}
