using UnityEngine;
using System.Collections;

public class SpawnCar : MonoBehaviour
{

    Vector3 origPos;
    Quaternion rot; // Rotation of the car should never change
    Transform trans; // Reference to own transform

    public float offset; // Some x pos offset

    private float speed;

    public int laneNmbr;
    bool right = true;

    void Start()
    {
        origPos = transform.position;
        rot = transform.rotation;
        trans = transform;

        // Speed is fixed per lane at start; later changes to laneSpeeds are not picked up.
        speed = GameManager.Instance.laneSpeeds[laneNmbr];

        StartCoroutine(GiveCar());
        GetComponent<MeshRenderer>().enabled = false;
    }

    IEnumerator GiveCar()
    {
        // First iteration is overridden for quick start!

        yield return new WaitForSeconds(Random.Range(0.5f, 3));
        // Loops for the object's lifetime; before play starts it only polls every half second, so
        // no cars are given early.
        while (true)
        {
            // Puts a car in play
            if (!GameManager.started)
            {
                yield return new WaitForSeconds(0.5f);
                continue;
            }
            CarPooler.Instance.GiveCar(trans.position, trans.rotation, speed, laneNmbr); // Default = main car
            yield return new WaitForSeconds(Random.Range(CarSpawnRate.minTime, CarSpawnRate.maxTime));
        }
    }
}
