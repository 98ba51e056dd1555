/*
 * Runs a third enemy plane whose variants fly diagonally. nType 0 climbs, starts 200 lower and
 * activates only when the player reaches its height. nType 1 descends, starts higher and activates
 * from 600 units below. ResetSetting picks side and variant, sizes the collider, sets the
 * activation distance and saves StartPos. Update then moves the plane, wraps it to StartPos at x =
 * ±400 and deactivates it 0.8 s after a player contact. No trail sprites are created here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


//Enemy_plane2
//1. 終端刪除
//2. 撞到人死亡
//3.飛機滑翔
public class AirPlane2 : EnemyBrickMgr
{
    /// <summary>
    /// 0 spawns at x = -430 and moves right; 1 spawns at x = 430 and moves left.
    /// </summary>
    int nSpawnRand;
    BrickMove Player;
    /// <summary>
    /// Latched until the next ResetSetting.
    /// </summary>
    bool isinRange;         //確認是否進入地圖內
    /// <summary>
    /// Vertical step per frame: nType 0 adds it and nType 1 subtracts it. It is 0 while paused.
    /// </summary>
    int fYSpeed = 5;
    AF_SPRITE_ANI script;
    public GameObject effect;
    List<GameObject> effectList = new List<GameObject>();

    float fDeadt;
    float fEffect;
    public int nType;
    float fSpeedT;
    /// <summary>
    /// How far below the plane the player may be when it activates: 0 for nType 0 and 600 for nType
    /// 1.
    /// </summary>
    float fAct_dis;


    void Start()
    {
        // ResetSetting sets nType and the position before the nType 1 offset below.
        ResetSetting();
        Player = GameObject.Find("Drill").GetComponent<BrickMove>();
        script = this.gameObject.GetComponent<AF_SPRITE_ANI>();

        if (nType == 1)
        {
            // nType 1 ends up 400 above its placed y (+300 in ResetSetting, +100 here). StartPos
            // excludes this +100.
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 100);
        }
    }

    void Update()
    {
        // Example: an nType 0 plane at y = 800 waits until the player's y reaches 800, while an
        // nType 1 plane at y = 800 starts when the player reaches 200.
        if (Player.transform.localPosition.y >= this.transform.localPosition.y - fAct_dis && isinRange == false )
        {
            isinRange = true;
        }

        // Reapplied each frame: 11 for nType 0 and 9 for nType 1, with a vertical step of 5, or 0
        // for both while paused.
        if (Amazing_STM.Instance.isPause)
        {
            fSpeed = 0;
            fYSpeed = 0;
        }
        else
        {
            if (nType == 0)
            {
                fSpeed = 11;
            }
            else
            {
                fSpeed = 9;
            }
            fYSpeed = 5;
        }
        fEffect += Time.deltaTime;

        if (bisDead == false && isinRange == true)
        {
            if (nSpawnRand == 0)
            {
                switch (nType)
                {
                    case 0:
                        if (script.GetAnimationID() != 40158)
                        {
                            script.SetAnimation(40158);
                        }
                        Quaternion q2 = Quaternion.identity;
                        // nType 0 tilts +20 degrees and rises while heading right.
                        q2.eulerAngles = new Vector3(this.transform.rotation.x, this.transform.rotation.y, 20);
                        this.transform.localRotation = q2;

                        this.transform.localPosition = new Vector3(this.transform.localPosition.x + fSpeed, this.transform.localPosition.y + fYSpeed);
                        break;
                    case 1:
                        if (script.GetAnimationID() != 40159)
                        {
                            script.SetAnimation(40159);
                        }
                        Quaternion q3 = Quaternion.identity;
                        // nType 1 tilts -30 degrees and descends while heading right.
                        q3.eulerAngles = new Vector3(this.transform.rotation.x, this.transform.rotation.y, -30);
                        this.transform.localRotation = q3;

                        this.transform.localPosition = new Vector3(this.transform.localPosition.x + fSpeed, this.transform.localPosition.y - fYSpeed);
                        break;
                }

                // Example: nType 0 from -430 at 11 per frame passes 400 after 76 frames, having
                // climbed 380, then jumps back to StartPos.
                if (this.transform.localPosition.x >= 400)
                {
                    this.transform.localPosition = StartPos;
                }

            }
            else if (nSpawnRand == 1)
            {
                switch (nType)
                {
                    case 0:
                        if (script.GetAnimationID() != 40157)
                        {
                            script.SetAnimation(40157);
                        }

                        Quaternion q2 = Quaternion.identity;
                        // Leftward flight mirrors the tilts: -20 degrees for nType 0 and +30
                        // degrees for nType 1.
                        q2.eulerAngles = new Vector3(this.transform.rotation.x, this.transform.rotation.y, -20);
                        this.transform.localRotation = q2;

                        this.transform.localPosition = new Vector3(this.transform.localPosition.x - fSpeed, this.transform.localPosition.y + fYSpeed);
                        break;
                    case 1:
                        if (script.GetAnimationID() != 40159)
                        {
                            script.SetAnimation(40159);
                        }

                        Quaternion q3 = Quaternion.identity;
                        q3.eulerAngles = new Vector3(this.transform.rotation.x, this.transform.rotation.y, 30);
                        this.transform.localRotation = q3;
                        this.transform.localPosition = new Vector3(this.transform.localPosition.x - fSpeed, this.transform.localPosition.y - fYSpeed);
                        break;
                }

                // The wrap limit is ±400 for both variants.
                if (this.transform.localPosition.x <= -400)
                {
                    this.transform.localPosition = StartPos;
                }
            }

        }
        // While dead, the plane stops moving and is deactivated after 0.8 s.
        if (bisDead == true)
        {
            DeadAniLoad();

            fDeadt += Time.deltaTime;
            if (fDeadt >= 0.8f)
            {
                this.gameObject.SetActive(false);
            }
        }

        // Deactivates the plane at 900 or more from centre, independent of its death state.
        if (this.transform.localPosition.x >= 900 || this.transform.localPosition.x <= -900)
        {
            this.gameObject.SetActive(false);
        }
    }
    //刪除點
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // DownWall hides the plane at once. A Player contact outside eAttacked marks it dead so
        // the death clip plays first.
        BrickMove playerscript = GameObject.Find("Drill").GetComponent<BrickMove>();
        if (collision.gameObject.tag == "DownWall")
        {
            this.gameObject.SetActive(false);
        }

        if (collision.gameObject.tag == "Player" && playerscript.GetPlayerState() != BrickMove.PlayerState.eAttacked)
        {
            bisDead = true;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Same player rule for solid contacts. DownWall is handled only by the trigger callback.
        BrickMove playerscript = GameObject.Find("Drill").GetComponent<BrickMove>();
        if (collision.gameObject.tag == "Player" && playerscript.GetPlayerState() != BrickMove.PlayerState.eAttacked)
        {
            bisDead = true;
        }
    }

    void DeadAniLoad()
    {
        // The ID check means SetAnimation runs once per death.
        AF_SPRITE_ANI aniscript2 = this.gameObject.GetComponent<AF_SPRITE_ANI>();
        if (aniscript2.GetAnimationID() != 40049)
        {
            aniscript2.SetAnimation(40049);
        }
    }

    public void ResetSetting()
    {
        // Integer Random.Range excludes 2, so each value is 0 or 1.
        nSpawnRand = Random.Range(0, 2);
        nType = Random.Range(0, 2);

        switch (nType)
        {
            case 0:
                CapsuleCollider2D col_S = this.gameObject.GetComponent<CapsuleCollider2D>();
                // nType 0 gets a 120x60 collider and drops 200 from its current y. Because its
                // activation distance is 0, the player must reach its height.
                col_S.size = new Vector2(120, 60);
                fSpeed = 11;
                fAct_dis = 0;
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - 200);
                break;
            case 1:
                CapsuleCollider2D col_B = this.gameObject.GetComponent<CapsuleCollider2D>();
                // nType 1 gets a 250x80 collider and rises 300 from its current y. Repeated resets
                // stack these offsets.
                col_B.size = new Vector2(250, 80);
                fSpeed = 9;
                fAct_dis = 600;
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 300);
                break;
        }

        // Both variants spawn at ±430, which is past the ±400 wrap limit on the spawn side.
        if (nSpawnRand == 0)
        {
            this.transform.localPosition = new Vector3(-430, this.transform.localPosition.y);
        }
        else if (nSpawnRand == 1)
        {
            this.transform.localPosition = new Vector3(430, this.transform.localPosition.y);
        }

        // Clears the diagonal tilt from the previous flight.
        Quaternion q2 = Quaternion.identity;
        q2.eulerAngles = new Vector3(this.transform.rotation.x, this.transform.rotation.y, 0);
        this.transform.localRotation = q2;
        // Saved after the offsets, so wraps return the plane here, including the y it climbed or
        // descended from.
        StartPos = this.transform.localPosition;
        AF_SPRITE_ANI aniscript = this.gameObject.GetComponent<AF_SPRITE_ANI>();
        aniscript.SetAnimation(40037);

        // Returns the plane to waiting for the player, alive, with its death timer cleared.
        isinRange = false;
        bisDead = false;
        fDeadt = 0;
    }
}
