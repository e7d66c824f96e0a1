using UnityEngine;

/// <summary>
/// The white orb, blackorb's mirror: it catches white pieces and loses the round on a black one.
/// The counts go through gameController.EncryptedPlayerPrefs, as the game reads them.
/// </summary>
public class whiteorb : MonoBehaviour 
{
	public GameObject black;	
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "black")
        {
            PlayerPrefs.SetInt("gameover", 1);
            Destroy(coll.gameObject);
        }
        else if (coll.tag == "white")
        {
            gameController.EncryptedPlayerPrefs.SetInt("whites", gameController.EncryptedPlayerPrefs.GetInt("whites", 0) + 1);
            gameController.EncryptedPlayerPrefs.SetInt("currScore", gameController.EncryptedPlayerPrefs.GetInt("currScore") + 1);
            // The black orb loses the same scale this orb gains.
            transform.localScale += coll.transform.localScale;
            GetComponent<TrailRenderer>().startWidth += 0.02f;
            black.transform.localScale -= coll.transform.localScale;
            black.GetComponent<TrailRenderer>().startWidth -= 0.02f;
            if (black.transform.localScale.x <= 0.01f)
            {
                PlayerPrefs.SetInt("gameover", 1);
            }
            Destroy(coll.gameObject);
        }
    }
}
