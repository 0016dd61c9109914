/*
 * Lets the player remove level buttons by watching a rewarded ad, and remembers which ones across
 * sessions in the "unlock" preference as slash-terminated indices.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
public class UnlockLevels : MonoBehaviour
{
    public GameObject[] btn;
    /// <summary>
    /// Index of the button waiting for an ad result; it is -1 until Unlock is called.
    /// </summary>
    int i=-1;

    void Start()
    {
        if (!PlayerPrefs.HasKey("unlock"))
        {
            PlayerPrefs.SetString("unlock", string.Empty);
        }
        // A stored "2/5/" splits into "2", "5" and a trailing empty entry, which the check below
        // skips.
        string[] sa = PlayerPrefs.GetString("unlock").Split('/');
        for (int k = 0; k < sa.Length; k++)
        {
            if (sa[k] != string.Empty)
            {
                Destroy(btn[int.Parse(sa[k])]);
            }
        }
    }

    
    void Update()
    {
        
    }
    public void Unlock(int a)
    {
        // Stored so the ad callback knows which button to remove; if no ad is ready, nothing else
        // happens.
        i = a;
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Destroy(btn[i]);
                string a = PlayerPrefs.GetString("unlock");
                PlayerPrefs.SetString("unlock", a + i + "/");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped");
                break;
            case ShowResult.Failed:
                Debug.LogError("Error");
                break;
        }
    }
}
