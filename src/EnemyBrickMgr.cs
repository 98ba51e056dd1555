/*
 * Base class for falling hazards such as HpPack and Meteor. It holds shared physics, speed, health
 * and damage fields, plus a reference to the "Drill" player that Awake finds.
 */
using UnityEngine;

public class EnemyBrickMgr : MonoBehaviour
{
    public float fColPosY;
    public float fColPosX;

    public Rigidbody2D rgd;

    public bool bisDead;

    private float fDmg;
    public float fSpeed;
    public float fHp;

    public BrickMove pScript;

    public Vector3 StartPos;

    void Awake()
    {
        pScript = GameObject.Find("Drill").GetComponent<BrickMove>();
    }

    void Start()
    {
    }
    public float GetDmg()
    {
        return fDmg;
    }
    public void SetDmg(float dmg)
    {
        fDmg = dmg;
    }
    public void DeadAniSetting()
    {
        AF_SPRITE_ANI Ani = this.gameObject.GetComponent<AF_SPRITE_ANI>();

        // Switches only when a different animation is playing, so repeated calls don't restart it.
        if (Ani.GetAnimationID() != 40013)
            Ani.SetAnimation(40013);

    }
    // Update is called once per frame
    void Update()
    {

    }
}
