using UnityEngine;


public class DrillDefines : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
    public struct DrillSettings
    {
        public float fDodgePwr;
        public float fJumpPwr;
    }
    public float GetDodgePwr()
    {
        float fPwr = 0f;


        return fPwr;
    }



}
