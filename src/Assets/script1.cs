/*
 * Runs a timed card-matching round. Start shuffles A, which maps each button to a face sprite, and
 * shows the replay or next button based on the "daily" flag. open records a tapped button only
 * while idle, and Update then steps a state machine in a. State 1 shrinks a face-down card to zero
 * width and swaps in its face, and state 2 grows it back and checks for a pair. States 5 and 6
 * turn a mismatched pair back over. When rek reaches the sprite count, a click raises "level1".
 * Setting the static ads field to 1 refills the timer and hides the lost panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class script1 : MonoBehaviour {
	public Sprite back;
	public Sprite[] sprite;
	public GameObject[] btn;
	/// <summary>
	/// a is the animation state, 0 meaning idle, and a1 and a2 hold the revealed button indices,
	/// with -1 meaning empty.
	/// </summary>
	int a = 0, a1 = -1, a2 = -1;
	/// <summary>
	/// say counts cards revealed in the current attempt, and rek counts matched pairs.
	/// </summary>
	int ran, id, say, rek, col;
	public float t;
	float t1;
	public int[] A;
	public GameObject panel, lost, nextlvl, timer, pause, replay, win,next;
	public Text score;

    public static int ads;
	// Use this for initialization
	void Start () {

        // t1 keeps the full duration for the timer bar and for refills.
        t1 = t;


		for (int i = 0; i < A.Length; i++) {
			ran = Random.Range (0, A.Length);
			// The add and subtract swap needs no temporary, for example 3 and 5 become 8, then 3,
			// then 5. It is skipped for equal values, because when i equals ran it would zero the
			// entry.
			if (A [i] != A [ran]) {
				A [i] = A [ran] + A [i];
				A [ran] = A [i] - A [ran];
				A [i] = A [i] - A [ran];
			}
		}


        if (PlayerPrefs.GetInt("daily") == 0)
        {
            replay.SetActive(true);
            next.SetActive(false);
        }
        else
        {
            replay.SetActive(false);
            next.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (ads == 1)
        {
            t = t1;
           
            lost.SetActive(false);
            ads = 0;
        }

    
        // The clock stops while any lost, pause or win overlay is showing.
        if (!lost.activeSelf && !pause.activeSelf && !win.activeSelf)
        {
            t -= Time.deltaTime;
        }

		score.text = ("Level: " + PlayerPrefs.GetInt ("level1"));
		// The bar width is the remaining fraction, for example t = 15 of t1 = 30 gives 0.5.
		timer.transform.localScale = new Vector3 (t / t1, 1, 1);


		if (t <= 0) {
			lost.SetActive (true);
		}
		if (rek == sprite.Length) {
			win.SetActive (true);
			if (Input.GetMouseButtonDown (0)) {
				int xm = PlayerPrefs.GetInt ("level1");
				PlayerPrefs.SetInt ("level1", xm + 1);
				PlayerPrefs.Save ();
				panel.SetActive (false);
				nextlvl.SetActive (true);
			}

		}

	
		// Tapping a card that already shows its face falls through to the final else, which
		// returns to idle.
		if (a == 1 && btn [id].GetComponent<Image> ().sprite == back) {
			btn [id].transform.localScale = new Vector3 (Mathf.Clamp (btn [id].transform.localScale.x - 4f * Time.deltaTime, 0, 1), 1, 1);
			// Clamp pins the scale at exactly 0, so this equality test is reached.
			if (btn [id].transform.localScale.x == 0) {
				if (col == 0) {
					col = 1;
				} else if (col == 1) {
					col = 2;
				} else if (col == 2) {
					col = 0;
				}
				btn [id].GetComponent<Image> ().sprite = sprite [A [id]];
				say++;
				a = 2;
				// The first revealed card fills a1 and the second fills a2.
				if (a1 == -1) {
					a1 = id;
				} else if (a2 == -1) {
					a2 = id;
				}
			}



		} else if (a == 2) {
			btn [id].transform.localScale = new Vector3 (Mathf.Clamp (btn [id].transform.localScale.x + 4f * Time.deltaTime, 0, 1), 1, 1);
			if (btn [id].transform.localScale.x == 1) {

				// With only one card revealed, say stays at 1 and the state returns to idle to
				// wait for the second.
				if (say == 2 && A [a1] == A [a2]) {
					rek++;
					a = 0;
					say = 0;
					a1 = -1;
					a2 = -1;
				} else if (say == 2) {
					a = 5;
				} else {
					a = 0;
				}

			}
		} else if (a == 5) {
			btn [a1].transform.localScale = new Vector3 (Mathf.Clamp (btn [a1].transform.localScale.x - 4f * Time.deltaTime, 0, 1), 1, 1);
			btn [a2].transform.localScale = new Vector3 (Mathf.Clamp (btn [a2].transform.localScale.x - 4f * Time.deltaTime, 0, 1), 1, 1);
			if (btn [a1].transform.localScale.x == 0 && btn [a2].transform.localScale.x == 0) {
				btn [a1].GetComponent<Image> ().sprite = back;
				btn [a2].GetComponent<Image> ().sprite = back;
				a = 6;
			}
		} else if (a == 6) {
			btn [a1].transform.localScale = new Vector3 (Mathf.Clamp (btn [a1].transform.localScale.x + 4f * Time.deltaTime, 0, 1), 1, 1);
			btn [a2].transform.localScale = new Vector3 (Mathf.Clamp (btn [a2].transform.localScale.x + 4f * Time.deltaTime, 0, 1), 1, 1);
			// Taps are accepted again only after both cards are back at full width.
			if (btn [a1].transform.localScale.x == 1) {
				if (btn [a2].transform.localScale.x == 1) {
					a = 0;
					a1 = -1;
					a2 = -1;
					say = 0;
				}
			}
		} else {
			a = 0;
		}
	}

	public void open(int i){
		// Taps made during an animation are ignored.
		if (a == 0) {
			id = i;
			a = 1;
		}
	}

	public void BackToMenu()
	{
        // The best level reached is kept in levelmax0 before level1 is reset to 0.
        if (PlayerPrefs.GetInt("levelmax0") < PlayerPrefs.GetInt("level1"))
        {
            PlayerPrefs.SetInt("levelmax0", PlayerPrefs.GetInt("level1"));
        }
        if (PlayerPrefs.GetInt("daily") != 0)
        {
            // In daily mode the next build index becomes the daily mission, so playing scene 3
            // stores 4.
            PlayerPrefs.SetInt("dailymission", SceneManager.GetActiveScene().buildIndex + 1);

        }
        PlayerPrefs.SetInt("level1", 0);

        SceneManager.LoadScene(0);

    }
	public void ReplayLevel()
	{
        if (PlayerPrefs.GetInt("levelmax0") < PlayerPrefs.GetInt("level1"))
        {
            PlayerPrefs.SetInt("levelmax0", PlayerPrefs.GetInt("level1"));
        }
        PlayerPrefs.SetInt("level1", 0);
		// Reloads the current scene with the level counter reset.
		SceneManager.LoadScene( SceneManager.GetActiveScene().buildIndex);

	}


    public void pauseAct()
    {
        // Showing the pause panel also freezes the timer in Update.
        if (pause.activeSelf)
        {
            pause.SetActive(false);
        }
        else
        {
            pause.SetActive(true);
        }
    }
   
}
