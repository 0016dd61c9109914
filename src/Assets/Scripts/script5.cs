/*
 * Runs a sum puzzle. Start gives each button a random number, picks say distinct buttons and shows
 * their total as the target. select then adds up the tapped labels until the sum equals the target
 * (a win) or goes past it (a loss). Each confirmed win adds one to "score" and 0.3 to a stored
 * "time" penalty that shortens the next timer, then reloads the scene. The "watch" preference
 * records that the ad revive was used. Retry and BackToMenu save the best score as "levelmax4",
 * then clear score, time and watch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class script5 : MonoBehaviour
{
    public static int ads;

    public GameObject[] btn;
    private Text[] txt;
    public Text text;
    public Text rekord;
    public int say;
    public float time;
    private float time1;

    private int[] a;
    private int cem;

    public GameObject win;
    public GameObject lose;
    public GameObject timer;
    public GameObject watch;
    public GameObject retry;
    public GameObject next;

    private void Start()
    {
        if (!PlayerPrefs.HasKey("time"))
        {
            PlayerPrefs.SetFloat("time", 0);
        }
        if (!PlayerPrefs.HasKey("score"))
        {
            PlayerPrefs.SetInt("score", 0);
        }
        // The stored penalty is subtracted from the inspector time, so time = 10 with a saved 0.6
        // gives 9.4 seconds; time1 keeps that value as the full-bar length.
        time -= PlayerPrefs.GetFloat("time");
        time1 = time;
        txt = new Text[btn.Length];
        for(int i=0;i<btn.Length;i++)
        {
            txt[i] = btn[i].GetComponentInChildren<Text>();
        }

        for(int i=0;i<txt.Length;i++)
        {
            // Integer Random.Range excludes its upper bound, so labels run from 1 to 19.
            txt[i].text = Random.Range(1, 20).ToString();
        }

        a = new int[say];

        // Requires say to be no larger than the button count. On a repeat, the index is redrawn
        // and f is set to -1, so the loop's increment restarts the comparison from the first pick.
        for(int i=0;i<a.Length;i++)
        {
            a[i] = Random.Range(0, btn.Length);
            for(int f=0;f<i;f++)
            {
               if(a[i]==a[f])
                {
                    a[i] = Random.Range(0, btn.Length);
                    f= -1;
                }
            }
        }

        // With picks labelled 4, 7 and 2, the target shown is 13. cem is then zeroed so select can
        // reuse it as the running sum.
        for (int i = 0; i < a.Length; i++)
        {
            cem += int.Parse(txt[a[i]].text);
        }
        text.text = cem.ToString();
        cem = 0;

        
        if (PlayerPrefs.GetInt("daily") == 1)
        {
            retry.SetActive(false);
            next.SetActive(true);
        }
        else
        {
            retry.SetActive(true);
            next.SetActive(false);
        }

        if (PlayerPrefs.GetInt("watch") == 1)
        {
            watch.SetActive(false);
        }
    }
    private void Update()
    {
        
        // The revive marks the ad as used and reloads the scene. Score and time penalty are kept,
        // so the level restarts at the same difficulty with the watch button hidden.
        if (ads == 1)
        {
            ads = 0;
            PlayerPrefs.SetInt("watch", 1);
            PlayerPrefs.Save();
            Scene theScene = SceneManager.GetActiveScene();
            SceneManager.LoadScene(theScene.buildIndex);
        }
        rekord.text = "Score " + PlayerPrefs.GetInt("score");
        if(!lose.activeSelf && !win.activeSelf)
        {
            time-= Time.deltaTime;
        }
        timer.transform.localScale = new Vector2(time / time1, 1);
        if(time <= 0)
        {
            lose.SetActive(true);
        }

        if (win.activeSelf && Input.GetMouseButtonDown(0))
        {
            say = PlayerPrefs.GetInt("score");
            PlayerPrefs.SetInt("score", say + 1);
            time = PlayerPrefs.GetFloat("time");
            // The penalty grows by 0.3 per win only while it is below 3.
            if (time < 3)
            {
                PlayerPrefs.SetFloat("time", time + 0.3f);
                PlayerPrefs.Save();
            }
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    public void select(int q)
    {
        cem += int.Parse(txt[q].text);
        btn[q].SetActive(false);
        if(cem==int.Parse(text.text))
        {
            win.SetActive(true);
        }else if(cem> int.Parse(text.text))
        {
            lose.SetActive(true);
        }
    }

    public void Retry()
    {
        if (PlayerPrefs.GetInt("levelmax4") < PlayerPrefs.GetInt("score") + 1)
        {
            PlayerPrefs.SetInt("levelmax4", PlayerPrefs.GetInt("score") + 1);
        }
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetFloat("time", 0);
        PlayerPrefs.SetInt("watch", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void BackToMenu()
    {
        if (PlayerPrefs.GetInt("levelmax4") < PlayerPrefs.GetInt("score") + 1)
        {
            PlayerPrefs.SetInt("levelmax4", PlayerPrefs.GetInt("score") + 1);
        }
        if (PlayerPrefs.GetInt("daily") != 0)
        {
            PlayerPrefs.SetInt("dailymission", SceneManager.GetActiveScene().buildIndex + 1);
        }
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetFloat("time", 0);
        PlayerPrefs.SetInt("watch", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);
    }
}
