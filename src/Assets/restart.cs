/*
 * On start, makes sure "level2" exists and activates the matching panel, using the last panel for
 * values past the array.
 */
using UnityEngine;

public class restart : MonoBehaviour {
	public GameObject[] pnl;
	void Start () {
        if (!PlayerPrefs.HasKey("level2"))
        {
            PlayerPrefs.SetInt("level2", 0);
        }
        if (PlayerPrefs.GetInt("level2") >= pnl.Length) {
			pnl[pnl.Length-1].SetActive(true);
		} else {
			pnl[PlayerPrefs.GetInt("level2")].SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
