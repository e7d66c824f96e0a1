/*
 * Pulses the object's x and y scale once per frame: it grows by speed until x reaches max, then
 * shrinks until x falls to min, and stops there.
 */
using UnityEngine;

public class Bounce_backtoMin : MonoBehaviour {

	int count;
	public float speed = 0.02f;
	public float max = 4.5f;
	public float min = 3.0f;
	public bool flag = true;
	public bool flag1 = true;

	// Use this for initialization
	void Start () {
	
	}

    public void reset()
    {

        flag = true;
        flag1 = true;

    }
	
	// Update is called once per frame
	void Update () {
		
		if (flag1) {
			if (this.transform.localScale.x >= max) {
				flag = false;
				count = 1;
			}
			if (flag) {
				this.transform.localScale += new Vector3 (speed, speed, 0);
			} else {
				this.transform.localScale -= new Vector3 (speed, speed, 0);
			}
			// count is set only once max is reached, so min stops the pulse on the way down but
			// not on the way up.
			if (this.transform.localScale.x <= min && count == 1) {

				flag1 = false;

			}

		}
	}
}
