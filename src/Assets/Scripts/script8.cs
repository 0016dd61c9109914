/*
 * Runs an untimed round where the player taps numbers in order. Start shuffles 1..N onto the
 * buttons, and select moves on only at the correct number, ignoring wrong taps, until the last one
 * shows the win panel. Start also creates "score1" and "score2" at zero, and BackToMenu resets
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class script8 : MonoBehaviour
{
    public GameObject[] btn;
    private Text[] txt;
    private int rand;

    public GameObject win;
    public GameObject nextlvl;
    private int p = 1;

    public string s;
    private void Start()
    {
        Debug.Log(PlayerPrefs.GetInt("score1"));
        if (!PlayerPrefs.HasKey("score1"))
        {
            PlayerPrefs.SetInt("score1", 0);
        }
        if (!PlayerPrefs.HasKey("score2"))
        {
            PlayerPrefs.SetInt("score2", 0);
        }

        txt = new Text[btn.Length];
        for (int i = 0; i < btn.Length; i++)
        {
            txt[i] = btn[i].GetComponentInChildren<Text>();
        }

        // Each label must start as "0" for its slot to be filled; hitting a taken slot makes the
        // same number try again.
        for (int i = 0; i < txt.Length; i++)
        {
            rand = Random.Range(0, txt.Length);
            if (txt[rand].text == "0")
            {
                txt[rand].text = (i + 1).ToString();
            }
            else
            {
                i--;
            }
        }

        
    }
    private void Update()
    {
    }
    public void select(int a)
    {
        if (txt[a].text == p.ToString())
        {
            if (txt[a].text == btn.Length.ToString())
                win.SetActive(true);
            p++;
            btn[a].SetActive(false);

        }
    }
    public void Retry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void BackToMenu()
    {
        PlayerPrefs.SetInt("score1", 0);
        PlayerPrefs.SetInt("score2", 0);
        SceneManager.LoadScene(0);
    }
}
