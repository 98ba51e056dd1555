/*
 * Places two planets at random on opposite sides at this object's height, and deactivates this
 * object once both planets have been deactivated.
 */
using System;
using UnityEngine;

public class DoublePlanetSetting : MonoBehaviour
{
    public GameObject Planet1;
    public GameObject Planet2;
    // Use this for initialization
    void Start()
    {
        // Integer Range excludes its maximum, so x runs from -250 to -121 here and from 120 to 249
        // below.
        Planet1.transform.localPosition = new Vector3(UnityEngine.Random.Range(-250, -120), this.transform.localPosition.y);
        Planet2.transform.localPosition = new Vector3(UnityEngine.Random.Range(120, 250), this.transform.localPosition.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (Planet1.activeSelf == false && Planet2.activeSelf == false)
        {
            this.gameObject.SetActive(false);
        }
    }
}
