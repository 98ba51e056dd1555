/*
 * Keeps two background pieces leapfrogging upward as the camera climbs. Each frame, once the
 * camera's local y plus 200 passes the piece on top, the lower piece is moved 1600 units above it,
 * and bFliped records which piece is now on top so the two checks alternate.
 */
using UnityEngine;

public class BGScale : MonoBehaviour 
{
	private RectTransform rct;

    public GameObject Back1;
    public GameObject Back2;
	public Camera MainCam;

    public bool bFliped;

	public GameObject Star;
	private Vector3 vPos;
	// Use this for initialization
	void Start () 
	{
		rct = this.gameObject.GetComponent<RectTransform> ();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (bFliped == false)
        {
            if (MainCam.transform.localPosition.y + 200 > Back2.transform.localPosition.y)
            {
                Back1.transform.localPosition = new Vector3(Back2.transform.localPosition.x, Back2.transform.localPosition.y + 1600);
                bFliped = true;
            }
        }
        if(bFliped == true)
        {
            if (MainCam.transform.localPosition.y + 200 > Back1.transform.localPosition.y)
            {
                Back2.transform.localPosition = new Vector3(Back2.transform.localPosition.x, Back1.transform.localPosition.y + 1600);
                bFliped = false;
            }
        }
    }
}
