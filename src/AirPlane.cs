/*
 * Drives a pooled enemy plane that waits until the player object "Drill" climbs to within 600
 * units below it, then flies across the level and wraps back to its spawn point until it dies or
 * leaves. ResetSetting picks a random side (nSpawnRand) and variant (nType), sizes the collider,
 * sets the wrap limit and records StartPos. Start calls ResetSetting first, then caches the player
 * and animator and builds 20 trail sprites. Each Update reapplies pause-aware speeds, emits a
 * trail sprite every 0.05 s, moves the plane and times the 0.8 s death. The contact callbacks set
 * bisDead when the player touches the plane outside the eAttacked state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


//Enemy_plane版本
//1. 終端刪除
//2. 撞到人死亡
//3.飛機滑翔
public class AirPlane : EnemyBrickMgr
{
    /// <summary>
    /// 0 spawns on the left and flies right; 1 spawns on the right and flies left. Only
    /// ResetSetting sets it.
    /// </summary>
    int nSpawnRand;
    BrickMove Player;
    /// <summary>
    /// Latches true and is cleared only by ResetSetting, so the plane keeps flying even if the
    /// player later drops back out of range.
    /// </summary>
    bool isinRange;         //確認是否進入地圖內
    /// <summary>
    /// Per-frame drop for the nType 1 glide. Update forces it to 0 while paused and back to 3
    /// otherwise.
    /// </summary>
    int fYSpeed = 3;
    AF_SPRITE_ANI script;
    public GameObject effect;
    /// <summary>
    /// Trail sprites reused by CreateEffect. They are parented under MonsterPool, not under this
    /// plane, so they stay where they were placed.
    /// </summary>
    List<GameObject> effectList = new List<GameObject>();

    /// <summary>
    /// Seconds spent in the death state. Update deactivates the plane once this reaches 0.8.
    /// </summary>
    float fDeadt;
    /// <summary>
    /// Time since the last trail sprite, reset to 0 after each emission.
    /// </summary>
    float fEffect;
    /// <summary>
    /// Either 0 or 1. ResetSetting picks it at random in Start, so any Inspector value is
    /// overwritten.
    /// </summary>
    public int nType;
    /// <summary>
    /// Horizontal distance at which the plane jumps back to StartPos: 400 for nType 0 and 475 for
    /// nType 1.
    /// </summary>
    float fresetPos;



    void Start()
    {
        // ResetSetting must run before the nType check and the effect pool below, because it
        // chooses nType and the spawn position they use.
        ResetSetting();
        Player = GameObject.Find("Drill").GetComponent<BrickMove>();
        script = this.gameObject.GetComponent<AF_SPRITE_ANI>();

        if (nType == 1)
        {
            // With the +200 applied in ResetSetting, an nType 1 plane starts 300 above its placed
            // y. StartPos was captured before this +100, so the first wrap returns the plane 100
            // lower.
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 100);
        }

        //產生特效
        for (int i = 0; i < 20; i++)
        {
            // Each plane builds its own 20 sprites. When all of them are active, CreateEffect
            // emits nothing on that tick.
            GameObject dropitem = Instantiate(effect);
            dropitem.transform.SetParent(GameObject.Find("MonsterPool").transform);
            dropitem.transform.localScale = Vector3.one * 1.5f;
            dropitem.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y);
            effectList.Add(dropitem);
        }
    }


    void Update()
    {
        // For example, a plane at y = 1000 activates once the player reaches y = 400 or higher.
        if (Player.transform.localPosition.y >= this.transform.localPosition.y - 600 && isinRange == false)
        {
            isinRange = true;
        }

        // Speeds are rewritten every frame, so these values drive movement rather than those in
        // ResetSetting: 10 for nType 0 and 7 for nType 1, or 0 while paused.
        if (Amazing_STM.Instance.isPause)
        {
            fSpeed = 0;
            fYSpeed = 0;
        }
        else
        {
            if (nType == 0)
            {
                fSpeed = 10;
            }
            else
            {
                fSpeed = 7;
            }
            fYSpeed = 3;
        }
        fEffect += Time.deltaTime;
        // The trail still emits while the plane waits out of range, but it stops once the plane is
        // dead.
        if (fEffect >= 0.05f && bisDead == false)
        {
            CreateEffect();
            fEffect = 0;
        }

        if (bisDead == false && isinRange == true)
        {
            if (nSpawnRand == 0)
            {
                switch (nType)
                {
                    case 0:
                        if (script.GetAnimationID() != 40044)
                        {
                            script.SetAnimation(40044);
                        }
                        this.transform.localPosition = new Vector3(this.transform.localPosition.x + fSpeed, this.transform.localPosition.y);
                        break;
                    case 1:
                        if (script.GetAnimationID() != 40070)
                        {
                            script.SetAnimation(40070);
                        }
                        Quaternion q2 = Quaternion.identity;
                        // nType 1 tilts -13 degrees about z and sinks fYSpeed per frame while
                        // moving right; nType 0 stays level.
                        q2.eulerAngles = new Vector3(this.transform.rotation.x, this.transform.rotation.y, -13);
                        this.transform.localRotation = q2;

                        this.transform.localPosition = new Vector3(this.transform.localPosition.x + fSpeed, this.transform.localPosition.y - fYSpeed);
                        break;
                }

                // Example: an nType 0 plane spawned at x = -430 moves 10 per frame and reaches 400
                // after 83 frames, then jumps back. StartPos also restores y, so a gliding nType 1
                // plane returns to its starting height.
                if (this.transform.localPosition.x >= fresetPos)
                {
                    this.transform.localPosition = StartPos;
                }

            }
            else if (nSpawnRand == 1)
            {
                switch (nType)
                {
                    case 0:
                        if (script.GetAnimationID() != 40043)
                        {
                            script.SetAnimation(40043);
                        }
                        this.transform.localPosition = new Vector3(this.transform.localPosition.x - fSpeed, this.transform.localPosition.y);
                        break;
                    case 1:
                        if (script.GetAnimationID() != 40069)
                        {
                            script.SetAnimation(40069);
                        }
                        Quaternion q2 = Quaternion.identity;
                        // The tilt is mirrored to +13 degrees when the plane flies leftward.
                        q2.eulerAngles = new Vector3(this.transform.rotation.x, this.transform.rotation.y, 13);
                        this.transform.localRotation = q2;
                        this.transform.localPosition = new Vector3(this.transform.localPosition.x - fSpeed, this.transform.localPosition.y - fYSpeed);
                        break;
                }

                // The left-moving wrap uses the negated limit, so -400 or -475.
                if (this.transform.localPosition.x <= -fresetPos)
                {
                    this.transform.localPosition = StartPos;
                }
            }

        }
        // While bisDead is set, the movement block above is skipped. Only ResetSetting clears
        // fDeadt, and after 0.8 s the object is deactivated, not destroyed.
        if (bisDead == true)
        {
            DeadAniLoad();

            fDeadt += Time.deltaTime;
            if (fDeadt >= 0.8f)
            {
                this.gameObject.SetActive(false);
            }
        }

        // Deactivates the plane at 900 or more from centre on either side, whether or not it is
        // dead.
        if (this.transform.localPosition.x >= 900 || this.transform.localPosition.x <= -900)
        {
            this.gameObject.SetActive(false);
        }
    }
    //刪除點
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A DownWall contact hides the plane at once. A Player contact only marks it dead, so the
        // death clip plays for 0.8 s first.
        BrickMove playerscript = GameObject.Find("Drill").GetComponent<BrickMove>();
        if (collision.gameObject.tag == "DownWall")
        {
            this.gameObject.SetActive(false);
        }

        // Contacts made while the player is in the eAttacked state are ignored.
        if (collision.gameObject.tag == "Player" && playerscript.GetPlayerState() != BrickMove.PlayerState.eAttacked)
        {
            bisDead = true;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        BrickMove playerscript = GameObject.Find("Drill").GetComponent<BrickMove>();
        // Applies the same player rule to non-trigger contacts. DownWall is handled only by the
        // trigger callback.
        if (collision.gameObject.tag == "Player" && playerscript.GetPlayerState() != BrickMove.PlayerState.eAttacked)
        {
            bisDead = true;
        }
    }

    void CreateEffect()
    {
        // Activates at most one sprite per call: the first inactive entry is configured, and the
        // break below ends the loop.
        for (int i = 0; i < effectList.Count; i++)
        {
            if (effectList[i].activeSelf == false)
            {
                if (nSpawnRand == 0)
                {
                    AF_SPRITE_ANI aniscript2 = effectList[i].GetComponent<AF_SPRITE_ANI>();
                    aniscript2.SetAnimation(40071);

                    // Offsets place the sprite opposite the direction of travel at z = 3: 50 back
                    // and 10 below for nType 0, or 100 back and 40 above at scale 1.2 for nType 1.
                    switch (nType)
                    {
                        case 0:
                            effectList[i].transform.localScale = Vector3.one;
                            effectList[i].transform.localPosition = new Vector3(this.transform.localPosition.x - 50, this.transform.localPosition.y - 10, 3);
                            effectList[i].SetActive(true);
                            break;
                        case 1:
                            effectList[i].transform.localScale = Vector3.one * 1.2f;
                            effectList[i].transform.localPosition = new Vector3(this.transform.localPosition.x - 100, this.transform.localPosition.y + 40, 3);
                            effectList[i].SetActive(true);
                            break;
                    }

                    break;
                }
                else if (nSpawnRand == 1)
                {

                    AF_SPRITE_ANI aniscript2 = effectList[i].GetComponent<AF_SPRITE_ANI>();
                    aniscript2.SetAnimation(40071);

                    switch (nType)
                    {
                        case 0:
                            effectList[i].transform.localScale = Vector3.one;
                            // The x offsets are mirrored to +50 and +100 because this plane flies
                            // leftward.
                            effectList[i].transform.localPosition = new Vector3(this.transform.localPosition.x + 50, this.transform.localPosition.y - 10, 3);
                            effectList[i].SetActive(true);
                            break;
                        case 1:
                            effectList[i].transform.localScale = Vector3.one * 1.2f;
                            effectList[i].transform.localPosition = new Vector3(this.transform.localPosition.x + 100, this.transform.localPosition.y + 40, 3);
                            effectList[i].SetActive(true);
                            break;
                    }
                    break;
                }
            }
        }
    }

    void DeadAniLoad()
    {
        // The ID check means SetAnimation is called only on the first dead frame, not on every
        // frame.
        AF_SPRITE_ANI aniscript2 = this.gameObject.GetComponent<AF_SPRITE_ANI>();
        if (aniscript2.GetAnimationID() != 40049)
        {
            aniscript2.SetAnimation(40049);
        }
    }

    public void ResetSetting()
    {
        // Integer Random.Range excludes the upper bound, so both values come out as 0 or 1.
        nSpawnRand = Random.Range(0, 2);
        nType = Random.Range(0, 2);

        switch (nType)
        {
            case 0:
                // The collider is 120x60 for nType 0 and 240x100 for nType 1. fSpeed set here is
                // replaced on the next Update.
                CapsuleCollider2D col_S = this.gameObject.GetComponent<CapsuleCollider2D>();
                col_S.size = new Vector2(120, 60);
                fSpeed = 10;
                fresetPos = 400;
                break;
            case 1:
                CapsuleCollider2D col_B = this.gameObject.GetComponent<CapsuleCollider2D>();
                col_B.size = new Vector2(240, 100);
                fSpeed = 7;
                fresetPos = 475;
                // Adds 200 to the current y, so each reset of an nType 1 plane raises it further
                // from wherever it was.
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 200);
                break;
        }

        // x is set outright, not offset: ±430 for nType 0 and ±475 for nType 1, on the side
        // opposite its direction of travel.
        if (nSpawnRand == 0)
        {
            if (nType == 0)
            {
                this.transform.localPosition = new Vector3(-430, this.transform.localPosition.y);
            }
            else
            {
                this.transform.localPosition = new Vector3(-475, this.transform.localPosition.y);
            }
        }
        else if (nSpawnRand == 1)
        {
            if (nType == 0)
            {
                this.transform.localPosition = new Vector3(430, this.transform.localPosition.y);
            }
            else
            {
                this.transform.localPosition = new Vector3(475, this.transform.localPosition.y);
            }
        }

        // Clears any tilt left from an earlier glide.
        Quaternion q2 = Quaternion.identity;
        q2.eulerAngles = new Vector3(this.transform.rotation.x, this.transform.rotation.y, 0);
        this.transform.localRotation = q2;
        // Captured after all of the offsets above, so wrapping returns here.
        StartPos = this.transform.localPosition;
        AF_SPRITE_ANI aniscript = this.gameObject.GetComponent<AF_SPRITE_ANI>();
        aniscript.SetAnimation(40037);

        // Clearing these makes the plane wait for the player again and fly, instead of replaying
        // its death.
        isinRange = false;
        bisDead = false;
        fDeadt = 0;
    }
}
