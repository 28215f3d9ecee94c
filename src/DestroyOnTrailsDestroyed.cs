/*
 * Destroys its game object once its child trail renderers are gone. By default it checks the
 * renderers cached in Awake; with continousRefresh it searches the children again every frame.
 */
using UnityEngine;

[System.Serializable]
public class DestroyOnTrailsDestroyed : MonoBehaviour
{

    public bool continousRefresh = false;
    private TrailRenderer[] trails;

    public DestroyOnTrailsDestroyed()
    {
    }

    void Awake()
    {
        trails = GetComponentsInChildren<TrailRenderer>();
    }

    void Start()
    {
    }

	// Update is called once per frame
	void Update ()
    {
        if (!continousRefresh)
        {

            // Starts true, so an empty cache destroys the object on its first Update, and one
            // surviving renderer keeps it alive.
            bool trailMissing = true;

            for (int i = 0; i < trails.Length; i++)
            {

                if (trails[i] != null)
                {

                    trailMissing = false;
                    break;

                }

            }
            
            if (trailMissing)
            {

                Destroy(gameObject);
                
            }

        }
        else
        {
            TrailRenderer[] current = GetComponentsInChildren<TrailRenderer>();
            if(current.Length == 0)
            {
                Destroy(gameObject);
            }
        }

    }

}
