/*
 * Builds a random arithmetic puzzle whose operands and result are shown in txt with the operator
 * left out, then counts down until Select is called with an operator code or time runs out. Start
 * widens the operand ranges and shortens the timer from the stored time and zaman keys, which each
 * won round raises in Update before reloading the scene. Retry and BackToMenu store the best score
 * under levelmax6 and reset the run's keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class script7 : MonoBehaviour
{
    public static int ads;

    public GameObject[] sahe;
    public GameObject[] red;
    public GameObject win;
    public GameObject lose;
    public GameObject timer;
    public GameObject watch;
    public GameObject reply;
    public Text[] txt;
    public int ilk;
    public int toplama;
    public int cixma;
    public int vurma;
    public int bolme;
    private int cem;
    private int a;
    private int s = -1;
    private int k;
    private int begin = 0;
    public float time;
    private float t;
    public Text score;
    private void Start()
    {
        // Creates zaman and time with 0 on first run so the reads below start from zero.
        if (!PlayerPrefs.HasKey("zaman"))
        {
            PlayerPrefs.SetFloat("zaman", 0);
        }
        if (!PlayerPrefs.HasKey("time"))
        {
            PlayerPrefs.SetInt("time", 0);
        }
        // Each win adds 5 to time, so after two wins begin is 10 and ilk, toplama and cixma grow
        // by 10 while vurma and bolme grow by 5.
        begin += PlayerPrefs.GetInt("time");
        ilk += PlayerPrefs.GetInt("time");
        toplama += PlayerPrefs.GetInt("time");
        cixma += PlayerPrefs.GetInt("time");
        vurma += PlayerPrefs.GetInt("time")/2;
        bolme += PlayerPrefs.GetInt("time")/2;
        for (int i = 0; i < txt.Length; i++)
        {
            // The first entry seeds the running value cem; middle entries each apply one random
            // operation to it; the last entry shows cem.
            if (i == 0)
            {
                 a = Random.Range(0, ilk);
                cem = a;
                txt[i].text = a.ToString();
            }
            else if (i < txt.Length - 1)
            {
                // s is cleared only after a successful draw, so a retried division keeps s at 3.
                if (s == -1)
                {
                    s = Random.Range(0, 4);
                }
                if (s == 0)
                {
                     // Operands for addition, subtraction and multiplication are drawn from
                     // begin/3 up to one below their limit; e.g. begin 10 gives a minimum of 3.
                     a = Random.Range(begin/3, toplama);
                     cem += a;
                    txt[i].text = a.ToString();
                    s = -1;
                }
                else if (s == 1)
                {
                     a = Random.Range(begin/3, cixma);
                     cem -= a;
                    txt[i].text = a.ToString();
                    s = -1;
                }
                else if (s == 2)
                {
                     a = Random.Range(begin/3, vurma);
                     cem *= a;
                    txt[i].text = a.ToString();
                    s = -1;
                }
                else if (s == 3)
                {
                     // Divisors start at 1 and are redrawn at the same index until cem divides
                     // evenly, so the shown result is an exact quotient; a cem of 0 accepts any
                     // divisor.
                     a = Random.Range(1, bolme);
                    if (cem % a == 0)
                    {
                        cem /= a;
                        txt[i].text = a.ToString();
                        s = -1;
                    }
                    else
                    {
                        i--;
                    }
                }
                                              
            }
            else if (i == txt.Length - 1) 
            {

                txt[i].text = cem.ToString();
            }
        }
        // Each win adds 0.5 to zaman and the timer loses that many seconds, capped at 4; e.g.
        // three wins give zaman 1.5 and a timer 1.5 seconds shorter.
        if (PlayerPrefs.GetFloat("zaman") >= 4)
        {
            time -= 4;
        }
        else
        {
            time -= PlayerPrefs.GetFloat("zaman");
        }
        // t keeps the starting length for the bar's scale.
        t = time;

        if (PlayerPrefs.GetInt("daily") == 1)
        {
            
            reply.SetActive(false);
        }
        score.text = "Score: " + PlayerPrefs.GetInt("score");
        if(PlayerPrefs.GetInt("watch")==1)
        {
            watch.SetActive(false);
        }
    }
    private void Update()
    {
        Debug.Log(PlayerPrefs.GetInt("daily"));
        if (ads == 1)
        {
            ads = 0;
            PlayerPrefs.SetInt("watch", 1);
            Scene theScene = SceneManager.GetActiveScene();
            SceneManager.LoadScene(theScene.buildIndex);
        }
        if (!win.activeSelf && !lose.activeSelf)
        {
            time -= Time.deltaTime;
        }
        else
        {
            score.text = "Score: " + (PlayerPrefs.GetInt("score") + 1);
        }

        // Once time goes below zero with no panel showing, the else branch turns on lose.
        if (time>=0 && !win.activeSelf && !lose.activeSelf)
        {
            timer.transform.localScale = new Vector2(time / t, 1);
        }
        else if (!win.activeSelf)
        {
            lose.SetActive(true);
        }
        // A click on win raises score by 1, time by 5 and zaman by 0.5, so the reloaded round has
        // wider ranges and a shorter timer.
        if (win.activeSelf && Input.GetMouseButtonDown(0))
        {
            int a = PlayerPrefs.GetInt("score");
            PlayerPrefs.SetInt("score", a + 1);
            int b = PlayerPrefs.GetInt("time");
            PlayerPrefs.SetInt("time", b + 5);
            float t = PlayerPrefs.GetFloat("zaman");
            PlayerPrefs.SetFloat("zaman", t + 0.5f);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
    /// <summary>
    /// Checks whether the chosen operator applied to txt[0] and txt[1] gives txt[2]; codes 0 to 3
    /// mean add, subtract, multiply and integer divide, and more than one code can match, e.g. 2,
    /// 2, 4 passes both add and multiply.
    /// </summary>
    public void Select(int a)
    {
        if(a==0 && int.Parse(txt[0].text)+ int.Parse(txt[1].text)== int.Parse(txt[2].text))
        {
            win.SetActive(true);
        }else if (a == 1 && int.Parse(txt[0].text) - int.Parse(txt[1].text) == int.Parse(txt[2].text))
        {
            win.SetActive(true);
        }
        else if (a == 2 && int.Parse(txt[0].text) * int.Parse(txt[1].text) == int.Parse(txt[2].text))
        {
            win.SetActive(true);
        }
        else if (a == 3 && int.Parse(txt[1].text) != 0 && int.Parse(txt[0].text) / int.Parse(txt[1].text) == int.Parse(txt[2].text))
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
        if (PlayerPrefs.GetInt("levelmax6") < PlayerPrefs.GetInt("score") + 1)
        {
            PlayerPrefs.SetInt("levelmax6", PlayerPrefs.GetInt("score") + 1);
        }
        // Besides score and watch, time and zaman are reset so the next run starts with the base
        // ranges and full timer.
        PlayerPrefs.SetInt("time", 0);
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("watch", 0);
        PlayerPrefs.SetFloat("zaman", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        
    }
    public void BackToMenu()
    {
        if (PlayerPrefs.GetInt("levelmax6") < PlayerPrefs.GetInt("score") + 1)
        {
            PlayerPrefs.SetInt("levelmax6", PlayerPrefs.GetInt("score") + 1);
        }
        // Only when daily is nonzero, dailymission is given the next build index.
        if (PlayerPrefs.GetInt("daily") != 0)
        {
            PlayerPrefs.SetInt("dailymission", SceneManager.GetActiveScene().buildIndex + 1);
        }
        PlayerPrefs.SetInt("time", 0);
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("watch", 0);
        PlayerPrefs.SetFloat("zaman", 0);
        PlayerPrefs.Save();
        SceneManager.LoadScene(0);
    }
}
