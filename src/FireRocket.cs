/*
 * Fires one rocket per press and locks both rocket buttons until a reload gauge refills. Start
 * picks the refill step delay from the saved missile upgrade for GameManager.curCar 0 or 1.
 * Counting then adds 0.05 per step, so a full reload takes twenty steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FireRocket : MonoBehaviour
{
    public Transform rocketPlace;
    public GameObject rocket;
    public Image rocketImg;
    public GameObject rocketImgBG;
    public Button rocketBtn;
    public Button rocketBtnBig;
    private float filled;
    private float time = 0.18f;

    private void Start()
    {
        // Levels 1 to 3 shorten the step; any other level, car or a missing key keeps 0.18 s.
        // Example: level 2 gives 0.12 s, about 2.4 s per reload.
        switch(GameManager.curCar)
        {
            case 0:
            if(PlayerPrefs.HasKey("firstmissile"))
            {
                switch(PlayerPrefs.GetInt("firstmissile"))
                {
                    case 1:
                    time = 0.15f;
                    break;
                    case 2:
                    time = 0.12f;
                    break;
                    case 3:
                    time = 0.09f;
                    break;
                }
            }
            break;
            case 1:
            if(PlayerPrefs.HasKey("secondmissile"))
            {
                switch(PlayerPrefs.GetInt("secondmissile"))
                {
                    case 1:
                    time = 0.15f;
                    break;
                    case 2:
                    time = 0.12f;
                    break;
                    case 3:
                    time = 0.09f;
                    break;
                }
            }
            break;
        }
    }

    public void Fire()
    {
        Instantiate(rocket, rocketPlace.position, rocketPlace.rotation);
        rocketBtn.interactable = false;
        rocketBtnBig.interactable = false;
        rocketImgBG.SetActive(true);
        StartCoroutine(Counting());
    }

    public void IncreaseReload()
    {
        // Halves the step delay for all later reloads, and a reload already counting uses it from
        // its next wait; repeated calls stack, so two calls quarter it.
        time = time / 2f;
    }

    IEnumerator Counting()
    {
        filled = 0f;
        while (filled < 1f)
        {
            yield return new WaitForSeconds(time);
            filled += 0.05f;
            rocketImg.fillAmount = filled;
        }
        rocketBtn.interactable = true;
        rocketBtnBig.interactable = true;
        rocketImgBG.SetActive(false);
    }
}
