using UnityEngine;

public class BGMPlayer : MonoBehaviour 
{
    public AudioSource m_target;
    bool m_beforState = true;

	// Use this for initialization
	void Start () 
    {
	
	}

    // Update is called once per frame
    void Update()
    {
        if (STD.I.OPTION_BGM == m_beforState) return;
        m_beforState = STD.I.OPTION_BGM;
        m_target.enabled = m_beforState;

        if (m_target.enabled)
        {
            m_target.Play();
            m_target.loop = true;
        }
        else
            m_target.Stop();
    }
}
