/*
 * On start, makes sure "level3" exists and activates the matching panel, using the last panel for
 * values past the array.
 */
using UnityEngine;

public class restart3 : MonoBehaviour {
	public GameObject[] pnl;
	void Start () {
        if (!PlayerPrefs.HasKey("level3"))
        {
            PlayerPrefs.SetInt("level3", 0);
        }
        if ( PlayerPrefs.GetInt("level3") >= pnl.Length) {
			pnl[pnl.Length-1].SetActive(true);
		} else {
			pnl[PlayerPrefs.GetInt("level3")].SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
