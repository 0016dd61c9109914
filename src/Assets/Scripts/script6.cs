/*
 * Rotates each btn object to one of four directions using random per-direction counts, gives each
 * a random colour, and runs a countdown until Select is called with a direction code or time runs
 * out. Start keeps copies of the counts for Select, which shows win or lose. Update turns a win
 * plus a click into a stored score increase and a scene reload. Retry and BackToMenu store the
 * best score under levelmax5 and clear the run's keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class script6 : MonoBehaviour
{
    /// <summary>
    /// Static flag polled by Update; setting it to 1 makes the next frame store watch as 1 and
    /// reload the scene.
    /// </summary>
    public static int ads;

    public GameObject[] btn;
    private int a;
    private int sag;
    private int sol;
    private int up;
    private int down;
    private int max;
    private int sag1;
    private int sol1;
    private int up1;
    private int down1;
    public GameObject win;
    public GameObject lose;
    public GameObject timer;
    public GameObject watch;
    public float time;
    private float time1;
    public Text txt;

    private void Start()
    {
        time1 = time;
        // Int Random.Range excludes its upper bound, so with 10 buttons sag and sol each fall in
        // 0..4; max is what remains, e.g. sag 3 and sol 2 give max 5, up in 0..4 and down = 5 -
        // up, so the four counts always add up to btn.Length.
        sag = Random.Range(0, btn.Length / 2);
        sol = Random.Range(0, btn.Length / 2);
        max = btn.Length - (sag + sol);
        up = Random.Range(0, max);
        down = max - up;
        // The loop below uses up sag, sol, up and down, so Select reads these copies instead.
        sag1 = sag;
        sol1 = sol;
        down1 = down;
        up1 = up;
        for (int i = 0;i<btn.Length;i++)
        {
            a = Random.Range(0, 4);
            if (a==0 && sag>0)
            {
                sag--;
                btn[i].transform.Rotate(0, 0, 0);
            }else if(a==1 && up>0)
            {
                up--;
                btn[i].transform.Rotate(0, 0, 90);
            }
            else if (a == 2 && sol>0)
            {
                sol--;
                btn[i].transform.Rotate(0, 0, 180);
            }
            else if (a == 3 && down>0)
            {
                down--;
                btn[i].transform.Rotate(0, 0, -90);
            }else
            {
                // The drawn direction has no count left, so the same index is drawn again; this
                // ends because the counts sum to the array length.
                i--;
            }


        }
        for (int i=0;i<btn.Length;i++)
        {
            btn[i].GetComponent<Image>().color = Random.ColorHSV(0, 1, 1, 1, 1, 1);
        }

        txt.text = "Score: " + PlayerPrefs.GetInt("score");
        if (PlayerPrefs.GetInt("watch") == 1)
        {
            watch.SetActive(false);
        }
    }

    private void Update()
    {
        if (ads == 1)
        {
            ads = 0;
            PlayerPrefs.SetInt("watch", 1);
            Scene theScene = SceneManager.GetActiveScene();
            SceneManager.LoadScene(theScene.buildIndex);
        }
        if (win.activeSelf)
        {
            txt.text = "Score: " + (PlayerPrefs.GetInt("score") + 1);
        }

        if(win.activeSelf && Input.GetMouseButtonDown(0))
        {
            int a = PlayerPrefs.GetInt("score");
            PlayerPrefs.SetInt("score", a + 1);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        // While neither panel shows, the bar shrinks as time / time1; at zero time is clamped so
        // the bar ends at width 0 and lose appears.
        if(!lose.activeSelf && !win.activeSelf)
        {
            time -= Time.deltaTime;
            if(time<=0)
            {
                lose.SetActive(true);
                time = 0;
            }
            timer.transform.localScale = new Vector2(time / time1, 1);
        }
    }
    /// <summary>
    /// Codes 0, 1, 2 and 3 win when up1, sag1, down1 or sol1 respectively is at least every other
    /// count; on ties several codes win.
    /// </summary>
    public void Select(int a)
    {
        if(a==0 && up1>=sag1 && up1>=sol1 && up1>=down1)
        {
            win.SetActive(true);
        }else if(a==1 && up1 <= sag1 && sag1 >= sol1 && sag1 >= down1)
        {
            win.SetActive(true);
        }
        else if (a == 2 && down1 >= sag1 && down1 >= sol1 && up1 <= down1)
        {
            win.SetActive(true);
        }
        else if (a == 3 && sol1 >= sag1 && up1 <= sol1 && sol1 >= down1)
        {
            win.SetActive(true);
        }
        else
        {
            lose.SetActive(true);
        }
        
    }

    public void Retry()
    {
        // Records score + 1 in levelmax5 when it beats the stored value, before score and watch
        // are cleared.
        if (PlayerPrefs.GetInt("levelmax5") < PlayerPrefs.GetInt("score") + 1)
        {
            PlayerPrefs.SetInt("levelmax5", PlayerPrefs.GetInt("score") + 1);
        }
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("watch", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
       
    }
    public void BackToMenu()
    {
        if (PlayerPrefs.GetInt("levelmax5") < PlayerPrefs.GetInt("score") + 1)
        {
            PlayerPrefs.SetInt("levelmax5", PlayerPrefs.GetInt("score") + 1);
        }
        // Only when daily is nonzero, dailymission is given the next build index.
        if (PlayerPrefs.GetInt("daily") != 0)
        {
            PlayerPrefs.SetInt("dailymission", SceneManager.GetActiveScene().buildIndex + 1);
        }

        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("watch", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);
    }

}
