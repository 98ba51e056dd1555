/*
 * Each frame, copies the first two of five UI sliders into dodge and jump power, which the two
 * getters return. Start fetches all five slider components and sets the two used sliders to the
 * fields' starting values.
 */
using UnityEngine;

public class SettingManager : MonoBehaviour 
{
    public GameObject[] Slider = new GameObject[5];
    UnityEngine.UI.Slider[] Script = new UnityEngine.UI.Slider[5];

    float fDodgePwr = 0.8f;
    float fJumpPwr = 1.35f;

    // Use this for initialization
    void Start () 
    {
        for(int i = 0; i < 5; i++)
        {
            Script[i] = Slider[i].GetComponent<UnityEngine.UI.Slider>();
        }

        Script[0].value = 0.8f;
        Script[1].value = 1.35f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        fDodgePwr = Script[0].value;
        fJumpPwr = Script[1].value;
    }

    public float GetDodgePwr()
    {
        return fDodgePwr;
    }
    
    public float GetJumpPwr()
    {
        return fJumpPwr;
    }
}
