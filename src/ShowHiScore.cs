/*
 * Shows the saved high score for levelNmbr in the attached Text, if one exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHiScore : MonoBehaviour {
	public int levelNmbr;

	void Start () {
		if(PlayerPrefs.HasKey(levelNmbr + "hiscore"))
		{
			GetComponent<Text>().text = PlayerPrefs.GetInt(levelNmbr + "hiscore") + "";
		}
	}
		
}
