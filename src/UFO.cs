/*
 * Moves one flying enemy sideways each frame once the rocket comes near. ResetSetting, called from
 * Start and also public, picks a side at random and places the enemy just outside that edge. It
 * stores the spot as StartPos and clears the range, death and timer state. While alive and in
 * range, Update moves the enemy toward the far side and wraps it back to StartPos. A touch from
 * the rocket marks it dead; death, DownWall or passing x ±900 deactivates it.
 */
using UnityEngine;

//UFO
//1. 옆에서 들어와 가로로 날아감
//2. 로켓에 닿으면 죽음
//3. 화면 밖 / DownWall 에서 사라짐
public class UFO : EnemyBrickMgr
{
    int nSpawnRand;
    BrickMove Player;
    bool isinRange;
    AF_SPRITE_ANI script;
    float fDeadt;
    /// <summary>
    /// Activation distance: with the enemy at y 2000, it starts moving once the rocket's y reaches
    /// 1400, and it stays active until ResetSetting clears isinRange.
    /// </summary>
    protected float fAct_dis = 600;
    /// <summary>
    /// Per-frame step in local units, not scaled by frame time: from -430 it takes 83 frames to
    /// reach 400 (-430 + 83 × 10).
    /// </summary>
    protected float fMoveX = 10;
    protected float fMoveY = 0;
    protected int nAniRight = 40044;
    protected int nAniLeft = 40043;
    float fYSpeed;

    void Start()
    {
        ResetSetting();
        Player = GameObject.Find("Drill").GetComponent<BrickMove>();
        script = this.gameObject.GetComponent<AF_SPRITE_ANI>();
    }

    void Update()
    {
        if (Player.transform.localPosition.y >= this.transform.localPosition.y - fAct_dis && isinRange == false)
        {
            isinRange = true;
        }

        // Pause only zeroes the step sizes; the death timer below still counts Time.deltaTime.
        if (Amazing_STM.Instance.isPause)
        {
            fSpeed = 0;
            fYSpeed = 0;
        }
        else
        {
            fSpeed = fMoveX;
            fYSpeed = fMoveY;
        }

        if (bisDead == false && isinRange == true)
        {
            if (nSpawnRand == 0)
            {
                if (script.GetAnimationID() != nAniRight)
                {
                    script.SetAnimation(nAniRight);
                }
                this.transform.localPosition = new Vector3(this.transform.localPosition.x + fSpeed, this.transform.localPosition.y + fYSpeed);

                // Reaching 400 sends it back to StartPos, so an enemy that is never hit crosses
                // again and again.
                if (this.transform.localPosition.x >= 400)
                {
                    this.transform.localPosition = StartPos;
                }
            }
            else
            {
                if (script.GetAnimationID() != nAniLeft)
                {
                    script.SetAnimation(nAniLeft);
                }
                this.transform.localPosition = new Vector3(this.transform.localPosition.x - fSpeed, this.transform.localPosition.y + fYSpeed);

                if (this.transform.localPosition.x <= -400)
                {
                    this.transform.localPosition = StartPos;
                }
            }
        }

        if (bisDead == true)
        {
            DeadAniLoad();

            fDeadt += Time.deltaTime;
            // Once dead, it stops moving and is hidden after 0.8 seconds of summed frame time;
            // only ResetSetting clears fDeadt.
            if (fDeadt >= 0.8f)
            {
                this.gameObject.SetActive(false);
            }
        }

        if (this.transform.localPosition.x >= 900 || this.transform.localPosition.x <= -900)
        {
            this.gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        BrickMove playerscript = GameObject.Find("Drill").GetComponent<BrickMove>();
        if (collision.gameObject.tag == "DownWall")
        {
            this.gameObject.SetActive(false);
        }

        // The rocket is looked up by the name Drill at each contact; a touch while it is in
        // eAttacked does not kill the enemy, here or in the collision handler.
        if (collision.gameObject.tag == "Player" && playerscript.GetPlayerState() != BrickMove.PlayerState.eAttacked)
        {
            bisDead = true;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        BrickMove playerscript = GameObject.Find("Drill").GetComponent<BrickMove>();
        if (collision.gameObject.tag == "Player" && playerscript.GetPlayerState() != BrickMove.PlayerState.eAttacked)
        {
            bisDead = true;
        }
    }

    void DeadAniLoad()
    {
        AF_SPRITE_ANI aniscript = this.gameObject.GetComponent<AF_SPRITE_ANI>();
        if (aniscript.GetAnimationID() != 40049)
        {
            aniscript.SetAnimation(40049);
        }
    }

    public void ResetSetting()
    {
        // Random.Range with int bounds excludes the maximum, so the value is 0 (start left, move
        // right) or 1 (start right, move left), with equal odds.
        nSpawnRand = Random.Range(0, 2);

        if (nSpawnRand == 0)
        {
            this.transform.localPosition = new Vector3(-430, this.transform.localPosition.y);
        }
        else
        {
            this.transform.localPosition = new Vector3(430, this.transform.localPosition.y);
        }

        // The current y is kept, so StartPos is the chosen edge at whatever height the enemy was
        // placed.
        StartPos = this.transform.localPosition;
        AF_SPRITE_ANI aniscript = this.gameObject.GetComponent<AF_SPRITE_ANI>();
        aniscript.SetAnimation(40037);

        isinRange = false;
        bisDead = false;
        fDeadt = 0;
    }
}
