/*
 * Drives the shop entry for one car, numbered 1 or 2 by carNmbr. Awake hides the buy button and
 * lock when the car's saved ownership key exists, and otherwise disables play. BuyCar compares
 * saved cash with cost. With enough cash it deducts the cost, records ownership, updates the cash
 * label and unlocks play and any upgrade it can pay for; with too little it calls a static method
 * on an Android Java class instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class HasCar : MonoBehaviour
{
    public int cost;
    public int carNmbr;
    public Text cash;
    public GameObject buy;
    public GameObject lockki;
    public Button uppi;
    public Button uppi2;
    public Button play;
    public int up1prize;
    public int up2prize;

    void Awake()
    {
        // Ownership is a presence check only, and its stored value is not read; any carNmbr other
        // than 1 or 2 changes nothing.
        if (carNmbr == 1)
        {
            if (PlayerPrefs.HasKey("hascar1"))
            {
                buy.SetActive(false);
                lockki.SetActive(false);
            }
            else
            {
                play.interactable = false;
            }
        }
        else if (carNmbr == 2)
        {
            if (PlayerPrefs.HasKey("hascar2"))
            {
                buy.SetActive(false);
                lockki.SetActive(false);
            }
            else
            {
                play.interactable = false;
            }
        }
    }

    public void BuyCar()
    {
        if (carNmbr == 1)
        {
            // An exact balance is enough: with cash 500 and cost 500 the difference is 0 and the
            // purchase goes ahead. A missing cash key reads as 0.
            if (PlayerPrefs.GetInt("cash") - cost < 0)
            {
                AndroidJavaObject jo = new AndroidJavaObject("com.unity3d.player.z");
                jo.CallStatic("se");
            }
            else
            {
                GameManager.Instance.GetComponent<MainMenu>().BuyStuff();
                PlayerPrefs.SetInt("hascar1", 1);
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - cost);
                cash.text = PlayerPrefs.GetInt("cash") + string.Empty;
                buy.SetActive(false);
                lockki.SetActive(false);
                play.interactable = true;
                // An upgrade button unlocks when the remaining cash covers its price. Car 2
                // checks only the first upgrade.
                if (PlayerPrefs.GetInt("cash") >= up1prize)
                {
                    uppi.interactable = true;
                }
                if (PlayerPrefs.GetInt("cash") >= up2prize)
                {
                    uppi2.interactable = true;
                }
            }
        }
            // This check is separate from the car-1 branch above; for car 1 both of its conditions
            // fail, so only one purchase path runs.
            if (carNmbr == 2 && PlayerPrefs.GetInt("cash") - cost >= 0)
            {
                GameManager.Instance.GetComponent<MainMenu>().BuyStuff();
                PlayerPrefs.SetInt("hascar2", 1);
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - cost);
                cash.text = PlayerPrefs.GetInt("cash") + string.Empty;
                buy.SetActive(false);
                lockki.SetActive(false);
                play.interactable = true;
                if (PlayerPrefs.GetInt("cash") >= up1prize)
                {
                    uppi.interactable = true;
                }
            }
            else if (carNmbr == 2 && PlayerPrefs.GetInt("cash") - cost < 0)
            {
                AndroidJavaObject jo = new AndroidJavaObject("com.unity3d.player.z");
                jo.CallStatic("se");
            }
    }
}
