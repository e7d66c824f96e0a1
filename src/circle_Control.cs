/*
 * Turns this object about z by a changing angle and swaps the local positions of c1 and c2 on a
 * two-key or two-touch gesture. Each frame Update branches on the scene build index: scenes 3, 4
 * and 5 take input freely, scene 2 takes the same input only while the gameover flag is 0 and
 * spins steadily once it is 1, and every other scene just spins. Turning input moves angle by a
 * speed that ramps up while one direction is held and restarts when the direction flips. Start
 * must run before touch steering so the screen halves exist.
 */
using UnityEngine;

/// <summary>
/// Rotates this object to angle each frame. How angle changes depends on the loaded scene index
/// and on the gameover and invert flags.
/// </summary>
public class circle_Control : MonoBehaviour
{
    /// <summary>
    /// The two objects whose local positions are exchanged by a swap gesture; nothing else here
    /// moves them.
    /// </summary>
    public GameObject c1;
    public GameObject c2;
    TrailRenderer c1t;
    TrailRenderer c2t;
    float save;
    float x, y;
	// Use this for initialization
    void Start()
    {
        save = 0f;
        // Screen.width/2 is integer division, so a 1081-pixel-wide screen splits at 540.
        // Rect.Contains treats xMax as exclusive, so a touch at x 540 lands only in right.
        left = new Rect(0, 0, Screen.width/2, Screen.height);
        right = new Rect(Screen.width/2, 0, Screen.width, Screen.height);
    }
    /// <summary>
    /// Starting rotation in degrees, written to the transform on the first Update.
    /// </summary>
    float angle = 90f;
    /// <summary>
    /// Both restart flags start true, so the first turn in either direction resets speed to 0.5 and
    /// this 0.8 is never added to angle; the spin paths overwrite it with 2.
    /// </summary>
    float speed = 0.8f;
    bool restartCounterclockwise = true, restartClockwise = true;
    /// <summary>
    /// Start reads the screen size once, as the engine allows no such call while the component
    /// is created. A later resolution change does not move the split.
    /// </summary>
    Rect left;
    Rect right;
    void Update()
    {
        // Application.loadedLevel is the build index of the active scene; scene 2 below adds
        // gameover checks.
        if (Application.loadedLevel == 5 || Application.loadedLevel ==3 || Application.loadedLevel ==4)
        {
          
            // && binds before ||, so the swap fires on the frame one key goes down while the other
            // is already held; holding both does not repeat it.
            if (Input.GetKeyDown(KeyCode.Z) && Input.GetKey(KeyCode.X) || Input.GetKeyDown(KeyCode.X) && Input.GetKey(KeyCode.Z))
            {
                Vector3 v3Temp = c2.transform.localPosition;
                c2.transform.localPosition = c1.transform.localPosition;
                c1.transform.localPosition = v3Temp;
            }
			// The arrow pair is tested separately from Z and X, so either pair triggers the same
			// swap.
			if (Input.GetKeyDown(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow))
			{
				Vector3 v3Temp = c2.transform.localPosition;
				c2.transform.localPosition = c1.transform.localPosition;
				c1.transform.localPosition = v3Temp;
			}
			// A swap happens on any frame where either of the first two touches begins; a third
			// touch beginning is not looked at.
			if (Input.touchCount > 1)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
				{
					Vector3 v3Temp = c2.transform.localPosition;
					c2.transform.localPosition = c1.transform.localPosition;
					c1.transform.localPosition = v3Temp;
				}
			}
			// An unset invert key reads as 0, so normal steering is the default.
			if (PlayerPrefs.GetInt("invert") == 0)
			{
                // Single-touch steering: the left half of the screen adds to angle and the right
                // half subtracts.
                if(Input.touchCount == 1)
                {
                if (left.Contains(Input.GetTouch(0).position))
                {
                    restartClockwise = true;
                        // restartCounterclockwise is set by turning the other way. The first
                        // frame of a turn after a direction change restarts speed at 0.5, while
                        // continuing the same way keeps the built-up speed.
                        if (restartCounterclockwise)
                        {
                            speed = 0.5f;
                            restartCounterclockwise = false;
                        }
                    // Ramp trace: reset to 0.5, then each frame adds 0.15 while below 2.5, giving
                    // 0.65, 0.80 and so on; the fourteenth frame goes from 2.45 to 2.60 and stays
                    // there, so the top speed is 2.6 degrees per frame.
                    if (speed < 2.5f)
                    {
                        speed += 0.15f;
                    }

                    angle += speed;
                }
                  
                // Since the left branch set restartClockwise, the first right-half frame after a
                // left turn drops speed back to 0.5 before ramping.
                if (right.Contains(Input.GetTouch(0).position))
                {
                        restartCounterclockwise = true;
                        if (restartClockwise)
                        {
                            speed = .5f;
                            restartClockwise = false;

                        }
                    if (speed < 2.5f)
                    {
                        speed += 0.15f;
                    }
                    angle -= speed;
                }
                }
                // Keys are read after touch in the same frame, so a touch and a held key both add
                // to angle.
                if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.LeftArrow))
                {
                    restartClockwise = true;
                    if (restartCounterclockwise)
                    {
                        speed = 0.5f;
                        restartCounterclockwise = false;
                    }
                    if (speed < 2.5f)
                    {
                        speed += 0.15f;
                    }

                    angle += speed;
                }
                if (Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.RightArrow))
                {
                    restartCounterclockwise = true;
                    if (restartClockwise)
                    {
                        speed = .5f;
                        restartClockwise = false;

                    }
                    if (speed < 2.5f)
                    {
                        speed += 0.15f;
                    }
                    angle -= speed;
                }
            }
            else
            {
                // Inverted mode swaps the key roles and reads no single-touch steering; touch
                // still drives only the swap gesture above.
                if (Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.RightArrow))
                {
                    restartClockwise = true;
                    if (restartCounterclockwise)
                    {
                        speed = 0.5f;
                        restartCounterclockwise = false;
                    }
                    if (speed < 2.5f)
                    {
                        speed += 0.15f;
                    }

                    angle += speed;
                }
                if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.LeftArrow))
                {
                    restartCounterclockwise = true;
                    if (restartClockwise)
                    {
                        speed = .5f;
                        restartClockwise = false;

                    }
                    if (speed < 2.5f)
                    {
                        speed+= 0.15f;
                    }
                    angle -= speed;
                }
            }
              
           

           


        }
        else if (Application.loadedLevel == 2)
        {
            // Scene 2 repeats the swaps and steering of the branch above, each gated on gameover
            // being 0.
            if (Input.GetKeyDown(KeyCode.Z) && Input.GetKey(KeyCode.X) || Input.GetKeyDown(KeyCode.X) && Input.GetKey(KeyCode.Z))
            {
                if (PlayerPrefs.GetInt("gameover") == 0)
                {
                    Vector3 v3Temp = c2.transform.localPosition;
                    c2.transform.localPosition = c1.transform.localPosition;
                    c1.transform.localPosition = v3Temp;
                }
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow))
            {
                if (PlayerPrefs.GetInt("gameover") == 0)
                {
                    Vector3 v3Temp = c2.transform.localPosition;
                    c2.transform.localPosition = c1.transform.localPosition;
                    c1.transform.localPosition = v3Temp;
                }
            }
            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    if (PlayerPrefs.GetInt("gameover") == 0)
                    {
                        Vector3 v3Temp = c2.transform.localPosition;
                        c2.transform.localPosition = c1.transform.localPosition;
                        c1.transform.localPosition = v3Temp;
                    }
                }
            }
            if (PlayerPrefs.GetInt("invert") == 0)
            {
               
                // This test has no braces, so it governs the whole single-touch block that
                // follows.
                if (PlayerPrefs.GetInt("gameover") == 0)
                    if (Input.touchCount == 1)
                    {
                        {
                            if (left.Contains(Input.GetTouch(0).position))
                            {
                                restartClockwise = true;
                                if (restartCounterclockwise)
                                {
                                    speed = 0.5f;
                                    restartCounterclockwise = false;
                                }
                                if (speed < 2.5f)
                                {
                                    speed += 0.15f;
                                }
                                angle += speed;
                            }

                            if (right.Contains(Input.GetTouch(0).position))
                            {
                                restartCounterclockwise = true;
                                if (restartClockwise)
                                {
                                    speed = .5f;
                                    restartClockwise = false;

                                }
                                if (speed < 2.5f)
                                {
                                    speed += 0.15f;
                                }
                                angle -= speed;
                            }
                        }
                    }
                if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.LeftArrow))
                {
                    if (PlayerPrefs.GetInt("gameover") == 0)
                    {
                        restartClockwise = true;
                        if (restartCounterclockwise)
                        {
                            speed = 0.5f;
                            restartCounterclockwise = false;
                        }
                        if (speed < 2.5f)
                        {
                            speed += 0.15f;
                        }

                        angle += speed;
                    }
                }
                if (Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.RightArrow))
                {
                    if (PlayerPrefs.GetInt("gameover") == 0)
                    {
                        restartCounterclockwise = true;
                        if (restartClockwise)
                        {
                            speed = .5f;
                            restartClockwise = false;
                            
                        }
                        if (speed < 2.5f)
                        {
                            speed += 0.15f;
                        }
                        angle -= speed;
                    }
                }
            }
            else
            {
                if (Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.RightArrow))
                {
                    if (PlayerPrefs.GetInt("gameover") == 0)
                    {
                        restartClockwise = true;
                        if (restartCounterclockwise)
                        {
                            speed = 0.5f;
                            restartCounterclockwise = false;
                        }
                        if (speed < 2.5f)
                        {
                            speed += 0.15f;
                        }

                        angle += speed;
                    }
                }
                if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.LeftArrow))
                {
                    if (PlayerPrefs.GetInt("gameover") == 0)
                    {
                        restartCounterclockwise = true;
                        if (restartClockwise)
                        {
                            speed = .5f;
                            restartClockwise = false;

                        }
                        if (speed < 2.5f)
                        {
                            speed += 0.15f;
                        }
                        angle -= speed;
                    }
                }

            }
          
            // After gameover input is ignored and angle grows by a fixed 2 per frame. speed stays
            // 2 afterwards, so if gameover returns to 0, a turn in the same direction as the last
            // one continues from 2 instead of 0.5.
            if (PlayerPrefs.GetInt("gameover") == 1)
            {
                speed = 2f;
                angle += speed;
            }
        }
        else
        {
            // Scenes other than 2 to 5 read no input and only get this steady spin.
            speed = 2f;
            angle += speed;
        }

        // angle is never wrapped. Euler accepts any angle, so values past 360 only add whole turns.
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
