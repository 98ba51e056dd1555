/*
 * Runs a bird enemy that flies back and forth, turning at x ±310, leaves a trail of pooled
 * effects, and dies when the player touches it. Start sets the speed, calls ResetSetting for a
 * random x, heading and type, and builds nine effect objects under MonsterPool. Update handles
 * pause, movement, the effect timer and the timed death. The type chooses collider size, animation
 * IDs and path: type 1 drifts vertically by side, and types 2 and 3 bob. The trigger and collision
 * handlers only set bisDead.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bird : EnemyBrickMgr 
{
    /// <summary>
    /// False while heading right, true while heading left; flipped at the ±310 turning points.
    /// </summary>
    private bool bIsMove;
    private int nSpawnRand;
    private AF_SPRITE_ANI sprite;
    public GameObject effect;
    private float fDeadt;
    /// <summary>
    /// Time since the last trail effect was placed.
    /// </summary>
    private float fEffectT;
    /// <summary>
    /// With bisUp, times the bobbing of types 2 and 3, each half swing lasting just over 0.3
    /// seconds.
    /// </summary>
    private float fUpDownT;
    /// <summary>
    /// Also the vertical step for type 1 when heading left, and decays during bobbing.
    /// </summary>
    public float fUpDownSpeed = 5.0f;
    private bool bisUp;
    public int nType;
    private List<GameObject> effectList = new List<GameObject>();

    private int fYSpeed = 3;
    
	// Use this for initialization
	void Start () 
    {
        fSpeed = 8;
        sprite = this.gameObject.GetComponent<AF_SPRITE_ANI>();
        ResetSetting();

        // The nine effects are made once and reused; CreateEffect only takes an inactive one, so
        // when all nine are active no effect is added that tick.
        for (int i = 0; i < 9; i++) 
        {
            GameObject effect1 = Instantiate(this.effect);
            effect1.transform.SetParent(GameObject.Find("MonsterPool").transform);
            effect1.transform.localScale = Vector3.one * 1.5f;
            effect1.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y);
            effectList.Add(effect1);
        }
    }
	
	// Update is called once per frame
    void Update()
    {
        // Pause zeroes all three speeds; once unpaused, fSpeed being 0 is the cue to restore the
        // defaults 8, 5 and 3 a single time.
        if (Amazing_STM.Instance.isPause == true) {
            this.fSpeed = 0;
            this.fUpDownSpeed = 0;
            this.fYSpeed = 0;
        } else if (this.fSpeed == 0)
        {
            this.fSpeed = 8;
            this.fUpDownSpeed = 5;
            this.fYSpeed = 3;
        }

        if (!bisDead) 
        {
            fEffectT += Time.deltaTime;

            // fEffectT is set back to 0 rather than reduced by 0.1, so leftover time is dropped
            // and effects are at least 0.1 seconds apart.
            if (fEffectT >= 0.1f && !bisDead) 
            {
                CreateEffect();
                fEffectT = 0;
            }

            if (!bIsMove)
            {
                switch (nType) 
                {
                    case 0:
                        if (sprite.GetAnimationID() != 40041)
                            sprite.SetAnimation(40041);
                        transform.localPosition = new Vector3(transform.localPosition.x + fSpeed, transform.localPosition.y);
                        break;
                    case 1:
                        if (sprite.GetAnimationID() != 40051)
                            sprite.SetAnimation(40051);
                        // Heading right, type 1 climbs on the right half (x > 0) and sinks on the
                        // left; heading left it uses fUpDownSpeed and climbs on the left half
                        // instead.
                        if (transform.localPosition.x > 0)
                            transform.localPosition = new Vector3(transform.localPosition.x + fSpeed, transform.localPosition.y + fYSpeed);
                        else
                            transform.localPosition = new Vector3(transform.localPosition.x + fSpeed, transform.localPosition.y - fYSpeed);
                        break;
                    case 2:
                        if (sprite.GetAnimationID() != 40055)
                            sprite.SetAnimation(40055);
                        transform.localPosition = new Vector3(transform.localPosition.x + fSpeed, transform.localPosition.y);
                        break;
                    case 3:
                        if (sprite.GetAnimationID() != 40059)
                            sprite.SetAnimation(40059);
                        transform.localPosition = new Vector3(transform.localPosition.x + fSpeed, transform.localPosition.y);
                        break;                        
                }

                // Both blocks can run in one frame: crossing x 310 sets bIsMove, so the
                // left-moving block below steps back in that same frame.
                if (transform.localPosition.x > 310)
                {
                    bIsMove = true;
                }
            }
            if (bIsMove == true)
            {
                switch (nType)
                {
                    case 0:
                        if (sprite.GetAnimationID() != 40040)
                            sprite.SetAnimation(40040);
                        transform.localPosition = new Vector3(transform.localPosition.x - fSpeed, transform.localPosition.y);
                        break;
                    case 1:
                        if (sprite.GetAnimationID() != 40050)
                            sprite.SetAnimation(40050);
                        if (transform.localPosition.x < 0)
                            transform.localPosition = new Vector3(transform.localPosition.x - fSpeed, transform.localPosition.y + fUpDownSpeed);
                        else
                            transform.localPosition = new Vector3(transform.localPosition.x - fSpeed, transform.localPosition.y - fUpDownSpeed);
                        break;
                    case 2:
                        if (sprite.GetAnimationID() != 40054)
                            sprite.SetAnimation(40054);
                        transform.localPosition = new Vector3(transform.localPosition.x - fSpeed, transform.localPosition.y);
                        break;
                    case 3:
                        if (sprite.GetAnimationID() != 40058)
                            sprite.SetAnimation(40058);
                        transform.localPosition = new Vector3(transform.localPosition.x - fSpeed, transform.localPosition.y);
                        break;
                }

                if (transform.localPosition.x < -310)
                {
                    bIsMove = false;
                }
            }
            {
                // fUpDownSpeed starts at 5 and drops 30 per second, so after 0.3 seconds it is
                // near -4 and each swing moves out then partly back; past 0.3 seconds the
                // direction flips and both values reset. Skipped while paused.
                if ((nType == 2 || nType == 3) && !Amazing_STM.Instance.isPause)
                {
                    if (fUpDownT <= 0.3f)
                    {
                        fUpDownT += Time.deltaTime;

                        fUpDownSpeed -= Time.deltaTime * 30;
                        if (bisUp)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + fUpDownSpeed);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - fUpDownSpeed);
                        }

                        if (fUpDownT > 0.3f)
                        {
                            if (bisUp)
                            {
                                bisUp = false;
                            }
                            else
                            {
                                bisUp = true;
                            }
                            fUpDownT = 0;
                            fUpDownSpeed = 5;
                        }
                    }
                }
            }
        }

        if (bisDead) 
        {
            DeadAniLoad();
            this.fDeadt += Time.deltaTime;
            if (fDeadt >= 0.8f)
            {
                this.gameObject.SetActive(false);
            }
        }

    }

    public void ResetSetting()
    {
        // Integer Random.Range gives x from -400 to 399, nSpawnRand 0 or 1 and nType 0 to 3; y is
        // kept.
        transform.localPosition = new Vector3(Random.Range(-400, 400), this.transform.localPosition.y);
        nSpawnRand = Random.Range(0, 2);
        nType = Random.Range(0, 4);


        switch (nType)
        {
            case 0:
                CapsuleCollider2D z = this.gameObject.GetComponent<CapsuleCollider2D>();
                z.size = new Vector2(100, 50);
                break;
            case 1:
                CapsuleCollider2D x = this.gameObject.GetComponent<CapsuleCollider2D>();
                x.size = new Vector2(70, 50);
                break;
            case 2:
                CapsuleCollider2D m = this.gameObject.GetComponent<CapsuleCollider2D>();
                m.size = new Vector2(90, 60);
                break;
            case 3:
                CapsuleCollider2D c = this.gameObject.GetComponent<CapsuleCollider2D>();
                c.size = new Vector2(120, 60);
                break;
        }

        // nSpawnRand only picks the starting heading: 0 starts moving right, 1 starts moving left.
        if (nSpawnRand == 0) {
            this.bIsMove = false;
        } else {
            this.bIsMove = true;
        }

        AF_SPRITE_ANI sprite = this.gameObject.GetComponent<AF_SPRITE_ANI>();
        // Clearing bisDead and fDeadt lets the same object be respawned after an earlier death.
        bisDead = false;
        this.fDeadt = 0;
    }

    private void CreateEffect()
    {
        // Takes the first inactive effect and stops; it is placed 50 units behind the bird
        // relative to its heading, 20 below, at z 3.
        for (int i = 0; i < effectList.Count; i++)
        {
            if (effectList[i].activeSelf == false)
            {
                if (bIsMove)
                {
                    AF_SPRITE_ANI sprite = effectList[i].GetComponent<AF_SPRITE_ANI>();
                    switch (nType) 
                    {
                        case 0:
                            sprite.SetAnimation(40042);
                            break;
			            case 1:
                            sprite.SetAnimation(40052);
				            break;
                        case 2:
                            sprite.SetAnimation(40056);
                            break;
                        case 3:
                            sprite.SetAnimation(40060);
                            break;

                    }
                    effectList[i].transform.localPosition = new Vector3(this.transform.localPosition.x + 50, this.transform.localPosition.y - 20, 3);
                    effectList[i].SetActive(true);
                    break;
                }
                else if (bIsMove == false){
                    AF_SPRITE_ANI sprite = effectList[i].GetComponent<AF_SPRITE_ANI>();
                    switch (nType)
                    {
                        case 0:
                            sprite.SetAnimation(40042);
                            break;
			            case 1:
                            sprite.SetAnimation(40052);
				            break;
                        case 2:
                            sprite.SetAnimation(40056);
                            break;
                        case 3:
                            sprite.SetAnimation(40060);
                            break;
                    }
                    effectList[i].transform.localPosition = new Vector3(this.transform.localPosition.x - 50, this.transform.localPosition.y - 20, 3);
                    effectList[i].SetActive(true);
                    break;
                }
            }
        }
    }

    private void DeadAniLoad()
    {
        AF_SPRITE_ANI script = this.gameObject.GetComponent<AF_SPRITE_ANI>();
        // The death animation is chosen by type and only set when not already playing, so the
        // per-frame calls from Update don't restart it.
        switch (nType)
        {
            case 0:
                if (sprite.GetAnimationID() != 40048)
                    sprite.SetAnimation(40048);
                break;
            case 1:
                if (sprite.GetAnimationID() != 40053)
                    sprite.SetAnimation(40053);
                break;
            case 2:
                if (sprite.GetAnimationID() != 40057)
                    sprite.SetAnimation(40057);
                break;
            case 3:
                if (sprite.GetAnimationID() != 40061)
                    sprite.SetAnimation(40061);
                break;
        }

    }

    void OnTriggerEnter2D(Collider2D collision) 
    { 
        BrickMove playerscript = GameObject.Find("Drill").GetComponent<BrickMove>();

        // DownWall removes the bird at once, without the death animation.
        if (collision.gameObject.tag == "DownWall" ) 
        {
            this.gameObject.SetActive(false);
        }

        // A touch from the player kills the bird unless the player is in eAttacked; Update then
        // plays the death animation for 0.8 seconds before deactivating it.
        if (collision.gameObject.tag == "Player" && playerscript.GetPlayerState() != BrickMove.PlayerState.eAttacked) 
        {
            bisDead = true;
        }
    }

    void OnCollisionEnter2D(Collision2D collision) 
    {
        BrickMove playerscript = GameObject.Find("Drill").GetComponent<BrickMove>();
        // Same rule for solid collisions as for trigger contacts above.
        if (collision.gameObject.tag == "Player" && playerscript.GetPlayerState() != BrickMove.PlayerState.eAttacked) 
        {
            bisDead = true;
        }
    }
}
