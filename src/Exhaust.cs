/*
 * Self-expiring effect: deactivates itself after 0.8 seconds when tagged birdeffect or aireffect
 * and after 1 second otherwise. It resets its timer, so a re-enabled object gets the full lifetime
 * again.
 */
using UnityEngine;


public class Exhaust : MonoBehaviour
{
    private float fDt = 0;
    private float fDead = 0;
    // Use this for initialization
    void Start()
    {
        if (this.gameObject.tag == "birdeffect")
        {
            fDead = 0.8f;
        }
        else if (this.gameObject.tag == "aireffect")
        {
            fDead = 0.8f;
        }
        else
        {
            fDead = 1f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        fDt += Time.deltaTime;

        if (fDt > fDead)
        {
            this.gameObject.SetActive(false);
            fDt = 0;
        }
    }
}
