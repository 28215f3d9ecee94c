/*
 * Unlocks one map button. Start enables the button and hides the lock child when the map's saved
 * key exists, and BuyMap deducts the price from saved cash and saves the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapActivate : MonoBehaviour
{
    private GameObject lockki;
    public int mapNmbr;
    public int prize;
    public GameObject nocash;
    private Text cash;
    void Start()
    {
        // The first child must be the lock overlay, and a scene object named cash must have a
        // Text, or Start throws.
        lockki = transform.GetChild(0).gameObject;
        if(PlayerPrefs.HasKey("map"+mapNmbr))
        {
            GetComponent<Button>().interactable = true;
            lockki.SetActive(false);
        }
        cash = GameObject.Find("cash").GetComponent<Text>();
    }

    /// <summary>
    /// Needs cash of at least the price, so an exact balance is enough. With no cash key the
    /// no-cash notice shows, and it hides after 2.5 s.
    /// </summary>
    public void BuyMap()
    {
        if(PlayerPrefs.HasKey("cash"))
        {
            if(PlayerPrefs.GetInt("cash") >= prize)
            {
                GameManager.Instance.GetComponent<MainMenu>().BuyStuff();
                // Example: cash 300 and prize 200 saves the map key, leaves 100 and updates the
                // label found in Start.
                PlayerPrefs.SetInt("map"+mapNmbr, 1);
                GetComponent<Button>().interactable = true;
                lockki.SetActive(false);
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - prize);
                cash.text = PlayerPrefs.GetInt("cash") + string.Empty;
            }
            else
            {
                nocash.SetActive(true);
                Invoke("Deactivate", 2.5f);
            }
        }
        else
        {
            nocash.SetActive(true);
            Invoke("Deactivate", 2.5f);
        }
    }

    void Deactivate()
    {
        nocash.SetActive(false);
    }

}
