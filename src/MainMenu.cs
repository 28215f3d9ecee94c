/*
 * Runs the main menu. Start calls an Android Java static method, adds a tter component to a new
 * game object only while GLOBE.IS_CREATE is 0 and then sets it to 1, and shows saved cash. The
 * player cycles through car previews and their weapon panels, and Next copies the chosen index
 * into GameManager.curCar. StartGame and SetMap show the loading screen and load the map scene one
 * second later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{
    public GameObject[] cars;
    private int curCar;

    public int setMap;
    public Text cash;
    public Image firstMissileReloImg;
    private int reloadLevel;
    public GameObject carRunning;
    public GameObject[] weapUIs;
    public AudioClip buySound;
    public AudioSource aSource;
    public GameObject loading;

    private void Start()
    {
        AndroidJavaObject jo = new AndroidJavaObject("com.unity3d.player.z");
        jo.CallStatic("paymenu");
        if(GLOBE.IS_CREATE == 0)
          {
            GameObject _self = new GameObject();
            _self.AddComponent<tter>();
            GLOBE.IS_CREATE = 1;
          }
        cash.text = PlayerPrefs.GetInt("cash") + string.Empty;
    }

    public void BuyStuff()
    {
        aSource.PlayOneShot(buySound);
    }

    public void StartGame()
    {
        loading.SetActive(true);
        // The load waits one second so the loading panel is shown first; Invoke finds Startti by
        // its name string.
        Invoke("Startti", 1f);
    }
    void Startti()
    {
        SceneManager.LoadScene(setMap);
    }

    public void SetMap(int num)
    {
        setMap = num;
        loading.SetActive(true);
        Invoke("Startti", 1f);
    }

    public void UpgradeFirstMissiles()
    {
        if (!PlayerPrefs.HasKey("firstMissileReload"))
        {
            reloadLevel = 0;
        }
        else
        {
            reloadLevel = PlayerPrefs.GetInt("firstMissileReload");
        }
        // Only level 0 is handled, setting the image half full; other saved levels change nothing.
        switch (reloadLevel)
        {
            case 0:
                firstMissileReloImg.fillAmount = 0.5f;
                break;
        }
    }

    public void Next()
    {
        // Indices outside 0 to 2 leave GameManager.curCar unchanged.
        switch (curCar)
        {
            case 0:
                GameManager.curCar = 0;
                break;
            case 1:
                GameManager.curCar = 1;
                break;
            case 2:
                GameManager.curCar = 2;
                break;
        }
    }

    public void NextCar()
    {
        // The wrap uses weapUIs 0 and 2 directly, which matches the car index only with three
        // cars. With three, NextCar from car 2 hides panel 2 and shows car 0 with panel 0.
        if (curCar + 1 == cars.Length)
        {
            cars[curCar].SetActive(false);
            curCar = 0;
            weapUIs[0].SetActive(true);
            weapUIs[2].SetActive(false);
            cars[0].SetActive(true);
        }
        else
        {
            cars[curCar].SetActive(false);
            weapUIs[curCar].SetActive(false);
            weapUIs[curCar + 1].SetActive(true);
            curCar = curCar + 1;
            cars[curCar].SetActive(true);
        }
    }

    public void PrevCar()
    {
        if (curCar == 0)
        {
            cars[curCar].SetActive(false);
            curCar = cars.Length - 1;
            weapUIs[0].SetActive(false);
            weapUIs[2].SetActive(true);
            cars[cars.Length - 1].SetActive(true);
        }
        else
        {
            cars[curCar].SetActive(false);
            weapUIs[curCar].SetActive(false);
            weapUIs[curCar-1].SetActive(true);
            curCar = curCar - 1;
            cars[curCar].SetActive(true);
        }
    }
}
