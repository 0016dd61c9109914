/*
 * Sets default PlayerPrefs values on start, shows a saved record per level in the text fields, and
 * tracks a stored play date so the daily mission counter resets after a full day. Button handlers
 * then load scenes. LoadScene clears the "daily" flag. DailyChallenge sets that flag and loads the
 * scene whose build index is stored in "dailymission", so the loaded level can tell which mode
 * started it. Info shows or hides the info panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
    public Text[] txt;
    public GameObject text;
    public GameObject info;
    int daily;

    // Use this for initialization
    void Start () {
      
        if (!PlayerPrefs.HasKey("dailymission"))
        {
            PlayerPrefs.SetInt("dailymission", 1);
        }
        if (!PlayerPrefs.HasKey("level1"))
        {
            PlayerPrefs.SetInt("level1", 1);
        }
        // Each text field has a matching "levelmax" + index record, so one missing record starts
        // at 0 before the display loop reads it.
        for (int i = 0; i < txt.Length; i++)
        {
            if (!PlayerPrefs.HasKey("levelmax" + i))
            {
                PlayerPrefs.SetInt("levelmax" + i, 0);
            }
           
        }
        for (int j = 0; j < txt.Length; j++)
        {
            txt[j].text = "Record: " + PlayerPrefs.GetInt("levelmax" + j).ToString();
        }

     if(!PlayerPrefs.HasKey("PlayDate"))
        {
            System.DateTime myDate = System.DateTime.Now;
            // The date is saved as a culture-formatted string, and Convert.ToDateTime below parses
            // it back with the same culture rules.
            string lastDay = System.Convert.ToString(myDate);
            PlayerPrefs.SetString("PlayDate", lastDay);
            daily = 1;
            PlayerPrefs.Save();
        }
     else
        {
            string oldDate = PlayerPrefs.GetString("PlayDate");

            System.DateTime dDate, cDate;
            dDate = System.Convert.ToDateTime(oldDate);
            cDate = System.DateTime.Now;

            Debug.Log("LastDay: " + dDate);
            Debug.Log("CurrDay: " + cDate);

            System.TimeSpan time = cDate.Subtract(dDate);
            // Days counts whole 24-hour spans, so a visit 23 hours later (20:00 to 19:00 next day)
            // gives 0 and no reset.
            if(time.Days >= 1)
            {
                daily = 1;
                PlayerPrefs.SetInt("dailymission", 1);
                string currDay = System.Convert.ToString(cDate);
                PlayerPrefs.SetString("PlayDate", currDay);
            }
        }
     // The final daily value depends only on whether the mission counter has reached 8, the same
     // bound DailyChallenge checks.
     if(PlayerPrefs.GetInt("dailymission") == 8)
        {
            daily = 0;
        }
     else
        {
            daily = 1;
        }


    }
	
	// Update is called once per frame
	void Update () {
        Debug.Log(Network.time);
    }
    public void LoadScene(int a)
    {
        if (a == 8)
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        // A level reads this 0 as normal play and shows its replay button instead of next.
        PlayerPrefs.SetInt("daily", 0);
        SceneManager.LoadScene(a);
        
    }
    public void DailyChallenge()
    {
        // Otherwise the text object is shown and no scene loads.
        if (daily == 1 && PlayerPrefs.GetInt("dailymission") < 8)
        {
            PlayerPrefs.SetInt("daily", 1);
            SceneManager.LoadScene(PlayerPrefs.GetInt("dailymission"));
        }
        else
        {
            text.SetActive(true);
        }
    }
    public void Info()
    {
        if(!info.activeSelf)
        {
            info.SetActive(true);
        }
        else
        {
            info.SetActive(false);
        }
    }

}
