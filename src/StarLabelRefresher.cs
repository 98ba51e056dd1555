/*
 * Copies the shared gem count into the attached label every frame.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class StarLabelRefresher : MonoBehaviour {

    UILabel label;

	void Start ()
    {
        label = GetComponent<UILabel>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        label.text = Net_ST.I.INVEN_GEM.ToString();
    }
}
