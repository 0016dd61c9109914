/*
 * Runs a timed round where the player taps numbers in order. Start shuffles 1..N onto the buttons,
 * select checks each tap against the next expected number, and Update drains the timer and shows
 * the win or lose panel. A confirmed win adds one to the stored "score". Retry and BackToMenu save
 * the best run as "levelmax3" and reset the score. When the static ads flag is 1, a lost round
 * comes back with extra time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class script4 : MonoBehaviour
{
    public static int ads;

    public GameObject[] btn;
    private Text[] txt;
    private int rand;

    public GameObject win;
    public GameObject lose;
    public GameObject timer;
    public float t;
    /// <summary>
    /// Next number the player must tap, starting at 1.
    /// </summary>
    private int p=1;
    private float t1;

    public Text score;
    public GameObject nextlvl;
    public GameObject panel;
    public GameObject retry;
    public GameObject next;

    private void Start()
    {
        txt = new Text[btn.Length];
        for(int i=0;i<btn.Length;i++)
        {
            txt[i] = btn[i].GetComponentInChildren<Text>();
        }

        for (int i = 0; i < txt.Length; i++)
        {
             // Expects every label to start as "0". Picking a slot that is already filled undoes
             // the i increment, so the same number is tried again until it lands in an empty slot.
             rand = Random.Range(0, txt.Length);
            if(txt[rand].text=="0")
            {
                txt[rand].text = (i + 1).ToString();
            }
            else
            {
                i--;
            }
        }
        score.text = "Score " + PlayerPrefs.GetInt("score");
        t1 = t;
        if(PlayerPrefs.GetInt("daily")==1)
        {
            next.SetActive(true);
            retry.SetActive(false);
        }
        else
        {
            next.SetActive(false);
            retry.SetActive(true);
        }
    }
    private void Update()
    {
        if(ads==1)
        {
            lose.SetActive(false);
            // A revive at t = 0 gives 10 seconds, but the total is capped at the starting time t1
            // so the bar never goes past full width.
            t += 10;
            if(t>t1)
            {
                t = t1;
            }
            ads = 0;
        }
        if(t>=0 && !win.activeSelf && !lose.activeSelf)
        {
            t -= Time.deltaTime;
        }
        if(t>0 && !win.activeSelf && !lose.activeSelf)
        {
            timer.transform.localScale = new Vector3(t / t1, 1, 1);
        }
        else if(!win.activeSelf)
        {
            lose.SetActive(true);
        }
        if(win.activeSelf)
        {
            // Shows the score as it will be once a click confirms the win.
            score.text = "Score " + (PlayerPrefs.GetInt("score") + 1);
        }
        if(win.activeSelf && Input.GetMouseButtonDown(0))
        {
            int a = PlayerPrefs.GetInt("score");
            PlayerPrefs.SetInt("score", a+1);
            panel.SetActive(false);
            nextlvl.SetActive(true);
        }

    }
    public void select(int a)
    {
        if(txt[a].text==p.ToString())
        {
            // Hitting the label equal to the button count means every number was tapped in order.
            if (txt[a].text == btn.Length.ToString())
                win.SetActive(true);
            p++;
            btn[a].SetActive(false);

        }else
        {
            lose.SetActive(true);
        }
    }
    public void Retry()
    {
        // The best run is the finished score plus the round just played.
        if(PlayerPrefs.GetInt("levelmax3")< PlayerPrefs.GetInt("score") + 1)
        {
            PlayerPrefs.SetInt("levelmax3", PlayerPrefs.GetInt("score") + 1);
        }
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void BackToMenu()
    {
        if (PlayerPrefs.GetInt("levelmax3") < PlayerPrefs.GetInt("score") + 1)
        {
            PlayerPrefs.SetInt("levelmax3", PlayerPrefs.GetInt("score") + 1);
        }
        if (PlayerPrefs.GetInt("daily") != 0)
        {
            PlayerPrefs.SetInt("dailymission", SceneManager.GetActiveScene().buildIndex + 1);
        }
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);
    }
}
