/*
 * Runs the same memory round as the two-colour variant and adds a rotation step before input
 * opens. After the countdown and the whitening, Update enters phase 4. In that phase it spins the
 * panel by a random 90, 180 or 270 degrees, and the player then has to find the targets in their
 * rotated positions. Clicks reach select, which only reacts in phase 3. Score, say and level3 are
 * kept in PlayerPrefs, and the static ads flag set by Ads reloads the round while keeping the
 * score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class script3 : MonoBehaviour {
	public GameObject[] btn;
	public GameObject timer, lose, finish,panel,replay,watch,next;
	public int say;
	/// <summary>
	/// Indices into btn of the buttons to remember.
	/// </summary>
	int [] A;
	/// <summary>
	/// dovr is the number of quarter turns for the panel; a is the phase, with 4 as the spin phase.
	/// </summary>
	int a = 0, b = 0, found,dovr;
	float t1;
	public float t;

	public Text txt;

    public static int ads;
	// Use this for initialization
	void Start () {
		// The integer overload excludes the upper bound, so dovr is 1, 2 or 3.
		dovr = Random.Range (1, 4);
		A = new int[say];
		for (int i = 0; i < say; i++) {
			A [i] = Random.Range (0, btn.Length);
			if (i > 0 && A [i] == A [i - 1]) {
				A [i] = Random.Range (0, btn.Length);
			}
		}
		for (int i = 0; i < say; i++) {
			for (int j = i + 1; j < say; j++) {
				if (A [i] == A [j]) {
					A [j] = Random.Range (0, btn.Length);
				}
			}
		}
		show ();
		t1 = t;
		txt.text= "Score " + PlayerPrefs.GetInt ("score").ToString();

        // Missing keys read as 0, so with no daily key the replay button is shown.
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
        if (PlayerPrefs.GetInt("watch")==1)
        {
            watch.SetActive(false);
        }
        // After the ad reward, the reload keeps score, and the watch key hides the ad button.
        if (ads == 1)
        {

            ads = 0;

            PlayerPrefs.SetInt("watch", 1);
            Scene scene = SceneManager.GetActiveScene();
            SceneManager.LoadScene(scene.buildIndex);
        }
        if (a == 1) {
			timer.transform.localScale = new Vector3 (t / t1, 1, 1);
			t -= Time.deltaTime;
			if (t <= 0) {
				a = 2;
			}
		} else if (a == 2) {
			for (int i = 0; i < btn.Length; i++) {
				btn [i].GetComponent<Image> ().color = Color.white;
			}
			// Goes to the spin phase 4 instead of opening input straight away.
			a = 4;
		}

		else if (a == 4) {
		
			// Turns at 120 degrees per second; for dovr = 2 the 180 degree target is reached after
			// about 1.5 s.
			panel.transform.Rotate (0, 0, 120 * Time.deltaTime);

			if (panel.transform.eulerAngles.z>= dovr*90) {

				// Snaps to the exact multiple of 90, since the frame step usually overshoots the
				// target.
				panel.transform.rotation = Quaternion.Euler (0, 0, 90 * dovr);
				a = 3;
			}


		} 



		if (finish.activeSelf) {
			txt.text = "Score " + (PlayerPrefs.GetInt ("score")+1).ToString();
		}

		// Each click on the finish screen adds one to score and one to say before the scene
		// reloads.
		if (finish.activeSelf && Input.GetMouseButtonDown (0)) {
			a = PlayerPrefs.GetInt ("score");
			PlayerPrefs.SetInt ("score", a + 1);

			int b = PlayerPrefs.GetInt ("say");
			b++;
			PlayerPrefs.SetInt ("say", b);


			// Every third banked round raises level3 and starts say again from 0.
			if (PlayerPrefs.GetInt ("say") >= 3) {
				b = PlayerPrefs.GetInt ("level3");
				PlayerPrefs.SetInt ("level3", b + 1);
				PlayerPrefs.SetInt ("say", 0);
				PlayerPrefs.Save ();
			}

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

    }

    public void show(){
		for (int i = 0; i < btn.Length; i++) {
			for (int j = 0; j < say; j++) {
				// Lights the targets in red before the countdown; a is set to 1 afterwards.
				if (i == A [j] && a != 1) {
					btn [i].GetComponent<Image> ().color = Color.red;
				}
			}
		}
		a = 1;
	}
	/// <summary>
	/// found == say raises finish, and a miss before that raises lose.
	/// </summary>
	public void select(int q){
		if (a == 3) {
			for (int i = 0; i < say; i++) {
				if (A [i] == q) {
					b++;
					found++;
				}
			}
			if (b > 0) {
				btn [q].GetComponent<Button> ().interactable = false;
				btn [q].GetComponent<Image> ().color = Color.cyan;
				b = 0;
			} else if(b==0 && found!=say){
				btn [q].GetComponent<Image> ().color = Color.red;
				lose.SetActive (true);
			}

			if (found == say) {

				finish.SetActive (true);
			}
		}
	}
    public void Retry()
    {
        // Records score + 1 in levelmax2 when it beats the stored best.
        if (PlayerPrefs.GetInt("levelmax2") < PlayerPrefs.GetInt("score") + 1)
        {
            PlayerPrefs.SetInt("levelmax2", PlayerPrefs.GetInt("score") + 1);
        }
        PlayerPrefs.SetInt("level3", 0);
        PlayerPrefs.SetInt("say", 0);
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("watch", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void BackToMenu()
    {
        if (PlayerPrefs.GetInt("levelmax2") < PlayerPrefs.GetInt("score") + 1)
        {
            PlayerPrefs.SetInt("levelmax2", PlayerPrefs.GetInt("score") + 1);
        }
        // Daily mode moves dailymission on to the following build index.
        if (PlayerPrefs.GetInt("daily") != 0)
        {
            PlayerPrefs.SetInt("dailymission", SceneManager.GetActiveScene().buildIndex + 1);
        }
        PlayerPrefs.SetInt("level3", 0);
        PlayerPrefs.SetInt("say", 0);
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("watch", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);


    }
}
