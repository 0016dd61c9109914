/*
 * Runs rewarded video ads and moves the player to the next level. ShowVideo2x shows a rewarded
 * video and hands the result to HandleShowResult. When the video is watched to the end,
 * HandleShowResult raises the static ads flag on whichever level script matches the active scene's
 * build index. That script's own Update then uses the flag. NextLevel stores the next build index,
 * loads that scene and clears the per-run PlayerPrefs counters.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Ads : MonoBehaviour
{
    public GameObject watch;
    /// <summary>
    /// Cached in Start from the watch object, so Start must run before ShowVideo2x or
    /// HandleShowResult touch it.
    /// </summary>
    Button watchbtn;
 
void Start()
    {
        watchbtn = watch.GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    /// <summary>
    /// If no ad is ready, nothing happens. Otherwise the button stays disabled until the ad is
    /// skipped or fails; after a finished ad the scene reloads instead.
    /// </summary>
    public void ShowVideo2x()
    {
        if (Advertisement.IsReady())
        {
            watchbtn.interactable = false;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }

    }

    /// <summary>
    /// Only build indices 1 to 7 are handled; a finished ad in any other scene just logs the
    /// reward.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Reward");
                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    script1.ads = 1;
                }
                else if (SceneManager.GetActiveScene().buildIndex == 2)
                {
                    script2.ads = 1;
                }
                else if (SceneManager.GetActiveScene().buildIndex == 3)
                {
                    script3.ads = 1;
                }
                else if (SceneManager.GetActiveScene().buildIndex == 4)
                {
                    script4.ads = 1;
                }
                else if (SceneManager.GetActiveScene().buildIndex == 5)
                {
                    script5.ads = 1;
                }
                else if (SceneManager.GetActiveScene().buildIndex == 6)
                {
                    script6.ads = 1;
                }
                else if (SceneManager.GetActiveScene().buildIndex == 7)
                {
                    script7.ads = 1;

                }
                
                break;
            case ShowResult.Skipped:
                watchbtn.interactable = true;
                Debug.Log("The ad was skipped");
                break;
            case ShowResult.Failed:
                watchbtn.interactable = true;
                Debug.LogError("Error");
                break;
        }
    }

    public void NextLevel()
    {
        PlayerPrefs.SetInt("dailymission", SceneManager.GetActiveScene().buildIndex + 1);
        // LoadScene takes effect on the next frame, so the PlayerPrefs resets below still run in
        // this frame.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        PlayerPrefs.SetInt("level1", 0);
        PlayerPrefs.SetInt("level2", 0);
        PlayerPrefs.SetInt("say", 0);
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("watch", 0);
        PlayerPrefs.SetInt("level3", 0);
       
        PlayerPrefs.SetFloat("time", 0);
        PlayerPrefs.SetFloat("zaman", 0);
    }


}
