/*
 * Animates one smoke puff. OnEnable picks a random side, a target height from -200 to -151 and a
 * random rotation from 0 to 349 degrees. Each frame, Update lowers alpha by 1/255 and, while the
 * drill's fsmogt is under 4, drifts the puff toward that side. The puff is destroyed once its
 * elapsed time passes 5 seconds, or 1.25 seconds while fsmogt is 4 or more.
 */
using UnityEngine;

public class Smog : MonoBehaviour
{
    float fdt;
    int m_nRight;
    AF_SPRITE_ANI af;
    float fYPos;
    float fDead = 5f;
    Quaternion qRot;

    void OnEnable()
    {
        m_nRight = Random.Range(0, 2);
        af = gameObject.GetComponent<AF_SPRITE_ANI>();

        fYPos = Random.Range(-200, -150);
        qRot.eulerAngles = new Vector3(0,0,Random.Range(0,350));
        transform.localRotation = qRot;

    }
    void Start ()
	{
      
    }
	
	// Update is called once per frame
	void Update ()
    {
        fdt += Time.deltaTime;
        if(fdt > fDead)
        {
            Destroy(gameObject);
        }
        af.m_Color = new Color(af.m_Color.r, af.m_Color.g, af.m_Color.b, af.m_Color.a - (0.003921569f));

        // Finds the drill by name on every frame.
        if(GameObject.Find("Drill").GetComponent<BrickMove>().fsmogt < 4f)
        {
            fDead = 5f;
            if (m_nRight == 0)
            {
                // A factor of 0.005 moves 0.5% of the remaining distance toward x -600 or 600 each
                // frame, so the puff slows as it nears the target.
                transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(-600f, transform.localPosition.y), 0.005f);
            }
            else if (m_nRight == 1)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(600f, transform.localPosition.y), 0.005f);
            }
            // Once past 170 in either direction, the puff also eases toward fYPos by 10% of the
            // remaining distance each frame.
            if (transform.localPosition.x < -170f || transform.localPosition.x > 170f)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, fYPos), 0.1f);
            }
        }
        else
        {
            fDead = 1.25f;
        }
        


    }
}
