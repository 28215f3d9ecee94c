/*
 * Manages one upgrade button whose level, 0 to 3, is saved in PlayerPrefs under the key in type.
 * On enable it locks the button for unowned cars, restores damage, fill and price for the saved
 * level, then checks cash. Upgraded charges the price, raises the level and makes sibling buttons
 * re-check.
 */
using UnityEngine;
using UnityEngine.UI;

public class PressUpgrade : MonoBehaviour {

	public int[] moneys;
	public int[] damages;
	public float[] fills;
	Button upBtn;
	int curLevel;
	Text amount;
	public string type;

	public Image filli;

	public Text damaAmo, cash;
	public GameObject max;
	public int carNumb;

	// Use this for initialization
	void OnEnable () {

		upBtn = GetComponent<Button>();
		amount = GetComponentInChildren<Text>();

		// Only car numbers 1 and 2 are gated; any other value skips the ownership check.
		switch(carNumb){
		case 1 :
			if(!PlayerPrefs.HasKey("hascar1")){
				upBtn.interactable = false;
				return;
			}
			break;
		case 2 :
			if(!PlayerPrefs.HasKey("hascar2")){
				upBtn.interactable = false;
				return;
			}
			break;
		}

		//if has damage key
		if(PlayerPrefs.HasKey(type)){
			//vars
			curLevel = PlayerPrefs.GetInt(type);
			//if damage level is max, then defaults
			if(curLevel == 3){
				filli.fillAmount = fills[3];
				PlayerPrefs.SetInt(type + "Damage", damages[3]);
				damaAmo.text = damages[3] + "";
				upBtn.gameObject.SetActive(false);
				max.SetActive(true);
				return;
			}else{
				PlayerPrefs.SetInt(type + "Damage", damages[curLevel]);
				filli.fillAmount = fills[curLevel];
				damaAmo.text = damages[curLevel] + "";
				amount.text = moneys[curLevel] + "";
			}
		}
		// Without a saved level, curLevel keeps its field value, 0 on first enable.
		IfCanAfford();
	}

	public void IfCanAfford () {
		if(PlayerPrefs.HasKey("cash")){
			//if has money, then enable button, if not, disable button
			upBtn.interactable = PlayerPrefs.GetInt("cash") >= moneys[curLevel];
		}else{
			upBtn.interactable = false;
		}
	}

	public void Upgraded () {
		GameManager.Instance.GetComponent<MainMenu>().BuyStuff();
		// The price is charged at the old level, before curLevel rises.
		PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - moneys[curLevel]);
		cash.text = PlayerPrefs.GetInt("cash") + "";
		curLevel += 1;
		PlayerPrefs.SetInt(type, curLevel);
		PlayerPrefs.SetInt(type + "Damage", damages[curLevel]);
		damaAmo.text = damages[curLevel] + "";
		if(curLevel == 3){
			max.SetActive(true);
			upBtn.gameObject.SetActive(false);
		}else{
			amount.text = moneys[curLevel] + "";
		}
		filli.fillAmount = fills[curLevel];
		// Each sibling under the same parent re-checks whether its next upgrade is affordable with
		// the reduced cash.
		transform.parent.gameObject.BroadcastMessage("IfCanAfford", SendMessageOptions.DontRequireReceiver);
	}
}
