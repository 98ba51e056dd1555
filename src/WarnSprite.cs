/*
 * Runs one warning-then-drop cycle per activation. Update counts unpaused frame time until
 * fWarnTime, then hides the warning by clearing its color and activates and resets the child
 * meteor. It deactivates this object once the meteor goes inactive. Awake runs only once, so
 * ResetSpeed must be called before each reuse to restart the cycle.
 */
using UnityEngine;

// 운석 경고: 로켓의 x 위치에 경고를 보여준 뒤, 자식 운석(Meteor)을 떨어뜨린다
public class WarnSprite : MonoBehaviour
{
    private const float fWarnTime = 1.0f;

    private GameObject MeteorObj;
    private AF_SPRITE_ANI Ani;
    private float fdt;
    private bool bisFall;

    void Awake()
    {
        MeteorObj = transform.Find("Meteor").gameObject;
        Ani = gameObject.GetComponent<AF_SPRITE_ANI>();
        ResetSpeed();
    }

    void Update()
    {
        if (Amazing_STM.Instance.isPause)
            return;

        if (bisFall == false)
        {
            fdt += Time.deltaTime;
            if (fdt >= fWarnTime)
            {
                bisFall = true;
                Ani.m_Color = Color.clear;
                MeteorObj.SetActive(true);
                MeteorObj.GetComponent<Meteor>().ResetMeteoSetting();
            }
        }
        else if (MeteorObj.activeSelf == false)
        {
            // 운석이 부딪히거나 화면 아래로 사라지면 풀로 돌아감
            gameObject.SetActive(false);
        }
    }

    public void ResetSpeed()
    {
        fdt = 0;
        bisFall = false;
        Ani.m_Color = Color.white;
        MeteorObj.SetActive(false);
        MeteorObj.transform.localPosition = Vector3.zero;
    }
}
