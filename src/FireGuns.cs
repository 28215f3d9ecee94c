/*
 * Runs the selected gun from a fire button, with one ammo gauge shared by all three gun types.
 * Pressing starts the FireAway coroutine, which casts a ray from firePlace each shot, damages
 * layer-9 cars through CarMove, drains the gauge and stops the gun when it empties. Stopping
 * starts the Reloading coroutine, which refills the gauge in steps. Start loads saved damage
 * upgrades for the selected gun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FireGuns : MonoBehaviour
{
    private bool pressed;
    public AudioClip mgShot;
    public AudioClip turretShot;
    public AudioSource aSource;
    public GameObject sparks;
    public Transform firePlace;
    public Animator minigunAnim;
    public Animator cannonAnim;
    public ParticleSystem muzzle;
    private Transform _transform;
    private IEnumerator fireCR;
    private IEnumerator reloadCR;
    public GameObject explosion;
    public GameObject tankExp;
    public LayerMask maski;
    public Image minigunImg;
    /// <summary>
    /// True while a refill runs; StopFiring starts a refill only when it is false, and StartFiring
    /// clears it when it cancels the refill.
    /// </summary>
    private bool reloading;
    public enum Gun { minigun, mg, tankcannon}
    public Gun curGun;
    private Collider[] colliders;
    /// <summary>
    /// Gauge from 0 to 1, starting full; shots subtract from it, Reloading adds 0.05 per step, and
    /// minigunImg shows it for every gun type.
    /// </summary>
    private float filled = 1f;
    private float time = 0.01f;
    private int miniDama = 11;
    private int cannonDama = 25;
    private int turretDama = 100;
    private int turretRad = 8;
    public float tankPow = 20f;
    private GameObject sparksGO;

    void Start()
    {
        _transform = transform;
        pressed = false;
        // Both enumerators exist from Start on, so the StopCoroutine calls in StartFiring and
        // StopFiring have a handle before any firing or refill has begun.
        fireCR = FireAway();
        reloadCR = Reloading();
        switch(curGun)
        {
            case Gun.minigun:
                if(PlayerPrefs.HasKey("minigunDamage"))
                {
                    miniDama = PlayerPrefs.GetInt("minigunDamage");
                }
            break;
            case Gun.mg:
            if(PlayerPrefs.HasKey("cannonDamage"))
            {
                cannonDama = PlayerPrefs.GetInt("cannonDamage");
            }
            break;
            case Gun.tankcannon:
            if(PlayerPrefs.HasKey("turretDamage"))
            {
                turretDama = PlayerPrefs.GetInt("turretDamage");
                // Only three saved damage values widen the blast: for example 150 gives radius 13,
                // while any other value keeps the radius at 8.
                switch(PlayerPrefs.GetInt("turretDamage"))
                {
                    case 125:
                    turretRad = 10;
                    break;
                    case 150:
                    turretRad = 13;
                    break;
                    case 200:
                    turretRad = 16;
                    break;
                }
            }
            break;
        }
    }

    public void SetButton(bool down)
    {
        if(down)
        {
            StartFiring();
        }
        else if(!reloading)
        {
            StopFiring();
        }
    }

    private void StartFiring()
    {
        switch(curGun)
        {
            case Gun.minigun:
                // Below a tenth of a gauge the press does nothing, so the player must wait for a
                // partial refill.
                if(filled < 0.1f)
                {
                    return;
                }
                fireCR = FireAway();
                StartCoroutine(fireCR);
                aSource.Play();
                minigunAnim.SetBool("firing", true);
                muzzle.Play();
                reloading = false;
                StopCoroutine(reloadCR);
            break;
            case Gun.mg:
            if(filled < 0.1f)
                {
                    return;
                }
                fireCR = FireAway();
                StartCoroutine(fireCR);
                aSource.Play();
                reloading = false;
                StopCoroutine(reloadCR);
            break;
            case Gun.tankcannon:
            // The cannon needs half a gauge, the cost of one shot, so a full gauge allows two
            // shots.
            if(filled < 0.5f)
                {
                    return;
                }
                fireCR = FireAway();
                StartCoroutine(fireCR);
                aSource.Play();
                reloading = false;
                StopCoroutine(reloadCR);
            break;
        }
    }

    public void StopFiring()
    {
        switch(curGun)
        {
            case Gun.minigun:
                StopCoroutine(fireCR);
                aSource.Stop();
                minigunAnim.SetBool("firing", false);
                muzzle.Stop();
                if(!reloading)
                {
                    reloading = true;
                    reloadCR = Reloading();
                    StartCoroutine(reloadCR);
                }
            break;
            case Gun.mg:
                StopCoroutine(fireCR);
                if(!reloading)
                {
                    reloading = true;
                    reloadCR = Reloading();
                    StartCoroutine(reloadCR);
                }
            break;
            case Gun.tankcannon:
                StopCoroutine(fireCR);
                if(!reloading)
                {
                    reloading = true;
                    reloadCR = Reloading();
                    StartCoroutine(reloadCR);
                }
            break;
        }
    }

    /// <summary>
    /// Adds 0.05 per step until the gauge reaches 1, then clears reloading. The step delay sets the
    /// speed: an empty gauge refills in about 2 s for the minigun, 3.4 s for mg and 3.6 s for the
    /// cannon.
    /// </summary>
    IEnumerator Reloading()
    {
        switch(curGun)
        {
            case Gun.minigun:
            while(filled < 1f)
            {
                yield return new WaitForSeconds(0.1f);
                filled += 0.05f;
                minigunImg.fillAmount = filled;
            }
            reloading = false;
            break;
            case Gun.mg:
            while(filled < 1f)
            {
                yield return new WaitForSeconds(0.17f);
                filled += 0.05f;
                minigunImg.fillAmount = filled;
            }
            reloading = false;
            break;
            case Gun.tankcannon:
            while(filled < 1f)
            {
                yield return new WaitForSeconds(0.18f);
                filled += 0.05f;
                minigunImg.fillAmount = filled;
            }
            reloading = false;
            break;
        }
        
    }

    IEnumerator FireAway()
    {
        
        while (true)
        {
            switch(curGun)
            {
                case Gun.minigun:
                // The delay comes before the ray, so the first minigun shot lands 0.1 s after the
                // press; at 0.05 per shot a full gauge lasts about 20 shots.
                yield return new WaitForSeconds(0.1f);
                RaycastHit hit;
                if (Physics.Raycast(firePlace.position, firePlace.forward, out hit, Mathf.Infinity, maski))
                {
                    // Layer-9 hits are treated as cars: the hit collider's parent must carry a
                    // CarMove, and a true result from DecreaseHealth spawns an explosion at the
                    // hit point.
                    if (hit.collider.gameObject.layer == 9)
                    {
                        CarPooler.Instance.GiveSpark(hit.point, hit.collider.transform);
                        if (hit.collider.transform.parent.GetComponent<CarMove>().DecreaseHealth(miniDama))
                        {
                            CarPooler.Instance.GiveExp(hit.point);
                        }
                    }
                }
                filled -= 0.05f;
                minigunImg.fillAmount = filled;
                if (filled <= 0f)
                {
                    // StopFiring stops this coroutine and starts the refill, so the player does
                    // not have to release the button when the gauge empties.
                    StopFiring();
                }
                break;
                case Gun.mg:
                cannonAnim.SetTrigger("fire");
                aSource.PlayOneShot(mgShot);
                muzzle.Play();
                RaycastHit hit2;
                if (Physics.Raycast(firePlace.position, firePlace.forward, out hit2, Mathf.Infinity, maski))
                {
                    if (hit2.collider.gameObject.layer == 9)
                    {
                        CarPooler.Instance.GiveSpark(hit2.point, hit2.collider.transform);
                        if (hit2.collider.transform.parent.GetComponent<CarMove>().DecreaseHealth(cannonDama))
                        {
                            CarPooler.Instance.GiveExp(hit2.point);
                        }
                    }
                }
                // At 0.08 per shot, twelve shots leave 0.04 and the thirteenth takes the gauge
                // below zero, which stops the gun.
                filled -= 0.08f;
                minigunImg.fillAmount = filled;
                if (filled <= 0f)
                {
                    StopFiring();
                }
                yield return new WaitForSeconds(0.3f);
                break;
                case Gun.tankcannon:
                aSource.PlayOneShot(turretShot);
                muzzle.Play();
                RaycastHit hit3;
                if (Physics.Raycast(firePlace.position, firePlace.forward, out hit3, Mathf.Infinity, maski))
                {
                    Instantiate(tankExp, hit3.point, Quaternion.identity);
                    // Every layer-9 collider inside the radius goes to HitByTank with the
                    // normalized direction from the hit point, tankPow and turretDama; a car with
                    // several such colliders is hit once for each.
                    colliders = Physics.OverlapSphere(hit3.point, turretRad);
                    for(int i = 0; i < colliders.Length;i++)
                    {
                        if(colliders[i].gameObject.layer == 9)
                        {
                            colliders[i].transform.parent.GetComponent<CarMove>().HitByTank((colliders[i].transform.position - hit3.point).normalized, tankPow, turretDama);
                        }
                    }
                }
                // Half a gauge per shot: from full, the second shot reaches 0 and stops the gun;
                // shots are 1 s apart.
                filled -= 0.5f;
                minigunImg.fillAmount = filled;
                if (filled <= 0f)
                {
                    StopFiring();
                }
                yield return new WaitForSeconds(1f);
                break;
            }
        }
    }
}
