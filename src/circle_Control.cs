using UnityEngine;

/// <summary>
/// Rotates this object to angle a each frame. How a changes depends on the loaded scene index and
/// on the gameover and invert flags.
/// </summary>
public class circle_Control : MonoBehaviour
{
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
        left = new Rect(0, 0, Screen.width/2, Screen.height);
        right = new Rect(Screen.width/2, 0, Screen.width, Screen.height);
    }
    /// <summary>
    /// Starting angle on z, in degrees.
    /// </summary>
    float a = 90f;
    float speed = 0.8f;
    bool q = true, w = true;
    /// <summary>
    /// Start reads the screen size once, as the engine allows no such call while the component
    /// is created. A later resolution change does not move the split.
    /// </summary>
    Rect left;
    Rect right;
    void Update()
    {
        // Scenes 3, 4 and 5 steer without looking at gameover, scene 2 stops steering after game
        // over, and any other scene only spins.
        if (Application.loadedLevel == 5 || Application.loadedLevel ==3 || Application.loadedLevel ==4)
        {
          
            // GetKeyDown is true for one frame only. The swap fires once, when the second key of
            // the pair goes down, and not on every frame both are held.
            if (Input.GetKeyDown(KeyCode.Z) && Input.GetKey(KeyCode.X) || Input.GetKeyDown(KeyCode.X) && Input.GetKey(KeyCode.Z))
            {
                Vector3 v3Temp = c2.transform.localPosition;
                c2.transform.localPosition = c1.transform.localPosition;
                c1.transform.localPosition = v3Temp;
            }
			if (Input.GetKeyDown(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow))
			{
				Vector3 v3Temp = c2.transform.localPosition;
				c2.transform.localPosition = c1.transform.localPosition;
				c1.transform.localPosition = v3Temp;
			}
			if (Input.touchCount > 1)
			{
				// Swaps when either of the first two touches begins this frame. A third touch is
				// not looked at.
				if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
				{
					Vector3 v3Temp = c2.transform.localPosition;
					c2.transform.localPosition = c1.transform.localPosition;
					c1.transform.localPosition = v3Temp;
				}
			}
			if (PlayerPrefs.GetInt("invert") == 0)
			{
                // Single-touch steering: the left half of the screen adds to a and the right half
                // subtracts.
                if(Input.touchCount == 1)
                {
                if (left.Contains(Input.GetTouch(0).position))
                {
                    w = true;
                        // q is set by turning the other way. The first frame of a turn after a
                        // direction change restarts speed at 0.5, while continuing the same way
                        // keeps the built-up speed.
                        if (q)
                        {
                            speed = 0.5f;
                            q = false;
                        }
                    // Speed grows by 0.15 per frame while under 2.5, so it tops out at 2.6 after
                    // 14 frames (0.5 + 14 × 0.15). The turn rate is in degrees per frame.
                    if (speed < 2.5f)
                    {
                        speed += 0.15f;
                    }

                    a += speed;
                }
                  
                if (right.Contains(Input.GetTouch(0).position))
                {
                        q = true;
                        if (w)
                        {
                            speed = .5f;
                            w = false;

                        }
                    if (speed < 2.5f)
                    {
                        speed += 0.15f;
                    }
                    a -= speed;
                }
                }
                // Keys are read after touch in the same frame, so a touch and a held key both add
                // to a.
                if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.LeftArrow))
                {
                    w = true;
                    if (q)
                    {
                        speed = 0.5f;
                        q = false;
                    }
                    if (speed < 2.5f)
                    {
                        speed += 0.15f;
                    }

                    a += speed;
                }
                if (Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.RightArrow))
                {
                    q = true;
                    if (w)
                    {
                        speed = .5f;
                        w = false;

                    }
                    if (speed < 2.5f)
                    {
                        speed += 0.15f;
                    }
                    a -= speed;
                }
            }
            else
            {
                // With invert set, X and Right take the turn that Z and Left give otherwise.
                if (Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.RightArrow))
                {
                    w = true;
                    if (q)
                    {
                        speed = 0.5f;
                        q = false;
                    }
                    if (speed < 2.5f)
                    {
                        speed += 0.15f;
                    }

                    a += speed;
                }
                if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.LeftArrow))
                {
                    q = true;
                    if (w)
                    {
                        speed = .5f;
                        w = false;

                    }
                    if (speed < 2.5f)
                    {
                        speed+= 0.15f;
                    }
                    a -= speed;
                }
            }
              
           

           


        }
        else if (Application.loadedLevel == 2)
        {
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
               
                // This gameover test covers only the touch block. The key blocks below test it
                // themselves.
                if (PlayerPrefs.GetInt("gameover") == 0)
                    if (Input.touchCount == 1)
                    {
                        {
                            if (left.Contains(Input.GetTouch(0).position))
                            {
                                w = true;
                                if (q)
                                {
                                    speed = 0.5f;
                                    q = false;
                                }
                                if (speed < 2.5f)
                                {
                                    speed += 0.15f;
                                }
                                a += speed;
                            }

                            if (right.Contains(Input.GetTouch(0).position))
                            {
                                q = true;
                                if (w)
                                {
                                    speed = .5f;
                                    w = false;

                                }
                                if (speed < 2.5f)
                                {
                                    speed += 0.15f;
                                }
                                a -= speed;
                            }
                        }
                    }
                if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.LeftArrow))
                {
                    if (PlayerPrefs.GetInt("gameover") == 0)
                    {
                        w = true;
                        if (q)
                        {
                            speed = 0.5f;
                            q = false;
                        }
                        if (speed < 2.5f)
                        {
                            speed += 0.15f;
                        }

                        a += speed;
                    }
                }
                if (Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.RightArrow))
                {
                    if (PlayerPrefs.GetInt("gameover") == 0)
                    {
                        q = true;
                        if (w)
                        {
                            speed = .5f;
                            w = false;
                            
                        }
                        if (speed < 2.5f)
                        {
                            speed += 0.15f;
                        }
                        a -= speed;
                    }
                }
            }
            else
            {
                if (Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.RightArrow))
                {
                    if (PlayerPrefs.GetInt("gameover") == 0)
                    {
                        w = true;
                        if (q)
                        {
                            speed = 0.5f;
                            q = false;
                        }
                        if (speed < 2.5f)
                        {
                            speed += 0.15f;
                        }

                        a += speed;
                    }
                }
                if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.LeftArrow))
                {
                    if (PlayerPrefs.GetInt("gameover") == 0)
                    {
                        q = true;
                        if (w)
                        {
                            speed = .5f;
                            w = false;

                        }
                        if (speed < 2.5f)
                        {
                            speed += 0.15f;
                        }
                        a -= speed;
                    }
                }

            }
          
            // After game over the ring turns on its own at a fixed 2 degrees per frame. It also
            // sets speed to 2, so the next steering frame continues from 2 unless a direction
            // change resets it.
            if (PlayerPrefs.GetInt("gameover") == 1)
            {
                speed = 2f;
                a += speed;
            }
        }
        else
        {
            // Other scenes spin at 2 degrees per frame with no input.
            speed = 2f;
            a += speed;
        }

        // a is never wrapped. Euler accepts any angle, so values past 360 only add whole turns.
        transform.rotation = Quaternion.Euler(0, 0, a);
    }
}
