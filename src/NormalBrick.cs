/*
 * Drives one falling brick or obstacle. Start looks up the player, camera and spawner by name and
 * seeds random rotation values. A short tile then gets a random sprite, and an obstacle goes
 * through ResetBrickSetting, which restores its physics components and picks a sprite and matching
 * capsule size from the player's score. A weapon hit, or a player touching a short tile, runs
 * KillBrick and sets bisDead; Update then hides the object 0.8 seconds later. ResetBrickSetting
 * adds back the body and capsule that KillBrick removed, so the same object can be set up again.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalBrick : EnemyBrickMgr
{
    private GameObject  Player;
    private bool        isYunder = false;
    AF_SPRITE_ANI       Ani;

    [SerializeField]
    float fMaxScale = 1f;
    [SerializeField]
    float fMinScale = .5f;
    float fXPos;
    public float fScale;
    /// <summary>
    /// Seconds elapsed since bisDead was set; reset to zero when the object is hidden.
    /// </summary>
    float fdt;
    public float fRotSp;
    public int nRotDir;
    List<Sprite> backgroundSpriteList;
    BrickMove PlayerScript;
    SpawnBrick Spawn;
    GameObject Maincam;
    WarnSprite Warnsprite;
    int nSprite;

    void Awake ()
    {
    }
    // Use this for initialization
    void Start()
    {
        Ani      = gameObject.GetComponent<AF_SPRITE_ANI>();
        Player   = GameObject.Find("Drill");
        PlayerScript = Player.GetComponent<BrickMove>();
        rgd      = gameObject.GetComponent<Rigidbody2D>();
        Maincam  = GameObject.Find("Camera");
        fSpeed   = 15f;
        fColPosY = 5f;
        fColPosX = 0f;
        bisDead  = false;
        SetDmg(20);
        Spawn = GameObject.Find("Spawn").GetComponent<SpawnBrick>();
        // With integer bounds the upper value is excluded, so this gives -70 to 69;
        // ResetBrickSetting overwrites it with a wider range.
        fXPos = Random.Range(-70,70);
        // Either 0 or 1, since the integer upper bound is excluded.
        nRotDir = Random.Range(0,2);
        fRotSp = Random.Range(0.3f, 0.5f);

        if(gameObject.tag == "ShrtTile")
        {
            fScale = 0.8f;
            // Rerolls until the id is not 40022, so one of the six remaining ids from 40020 to
            // 40026 is used.
            while(true)
            {
                nSprite = Random.Range(40020,40027);
                if(nSprite != 40022) break;
            }
            Ani.SetAnimation(nSprite);
            transform.localScale = new Vector3(fScale,fScale);
            transform.localPosition = transform.localPosition;
        }
        if (gameObject.tag == "Obstacle")
        {
            ResetBrickSetting();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(bisDead)
        {
            fdt += Time.deltaTime;
            // Gives the break animation set by KillBrick 0.8 seconds to play before deactivation;
            // clearing bisDead and fdt lets a reused object run the timer again.
            if(fdt > 0.8f)
            {
                gameObject.SetActive(false);
                bisDead = false;
                fdt = 0f;
            }
        }
    }
    void KillBrick()
    {
        Ani.SetAnimation(40013);
        // Removing the body and colliders stops further physics and trigger contacts after the
        // kill; ResetBrickSetting adds only the body and capsule back.
        Destroy(gameObject.GetComponent<Rigidbody2D>());
        Destroy(gameObject.GetComponent<CircleCollider2D>());
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
        SoundManager.instance.PlayAudio("LazerBoom");
    }

    public void ResetBrickSetting()
    {
        // A body is added only when none exists, so an existing body keeps its current type.
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
            Rigidbody2D RiCom = gameObject.GetComponent<Rigidbody2D>();
            // Meteor-tagged objects move under physics; all others are kinematic and move only as
            // scripts set them.
            if (gameObject.tag == "Meteor")
            {
                RiCom.bodyType = RigidbodyType2D.Dynamic;
            }
            else
            {
                RiCom.bodyType = RigidbodyType2D.Kinematic;
            }
        }

        if (!gameObject.GetComponent<CapsuleCollider2D>())
        {
            gameObject.AddComponent<CapsuleCollider2D>();
            CapsuleCollider2D CaCom = gameObject.GetComponent<CapsuleCollider2D>();
            //size : 숫자 적을수록좁아짐
            CaCom.size = new Vector2(160f, 80f);
            CaCom.offset = new Vector2(0f, 0f);
            CaCom.isTrigger = true;
        }



        // Integer bounds give -290 to 289.
        fXPos = Random.Range(-290, 290);
        nRotDir = Random.Range(0, 2);
        fRotSp = Random.Range(0.3f, 0.5f);
        if (gameObject.tag == "Obstacle")
        {
            // Obstacles are moved to the spawner's height and keep their current x.
            transform.localPosition = new Vector3(transform.localPosition.x,Spawn.transform.localPosition.y);
        }
        
        Ani = gameObject.GetComponent<AF_SPRITE_ANI>();
        int nRand = Random.Range(0, 3);

        // Below 6000 points one set of three animations is used, and from 6000 up another; nRand
        // picks the entry and a matching capsule width, e.g. nRand 2 gives a 130 by 70 capsule.
        // The capsule exists at this point because it was ensured above.
        if (PlayerScript.GetCurScore() < 6000)
        {
            if (nRand == 0)
            {
                Ani.SetAnimation(40045);
                CapsuleCollider2D CaCom = gameObject.GetComponent<CapsuleCollider2D>();
                CaCom.size = new Vector2(210f, 100f);
            }
            else if (nRand == 1)
            {
                Ani.SetAnimation(40046);
                CapsuleCollider2D CaCom = gameObject.GetComponent<CapsuleCollider2D>();
                CaCom.size = new Vector2(160f, 80f);
            }
            else
            {
                Ani.SetAnimation(40047);
                CapsuleCollider2D CaCom = gameObject.GetComponent<CapsuleCollider2D>();
                CaCom.size = new Vector2(130f, 70f);
            }
        }
        else
        {
            if (nRand == 0)
            {
                Ani.SetAnimation(40162);
                CapsuleCollider2D CaCom = gameObject.GetComponent<CapsuleCollider2D>();
                CaCom.size = new Vector2(210f, 100f);
            }
            else if (nRand == 1)
            {
                Ani.SetAnimation(40018);
                CapsuleCollider2D CaCom = gameObject.GetComponent<CapsuleCollider2D>();
                CaCom.size = new Vector2(160f, 80f);
            }
            else
            {
                Ani.SetAnimation(40016);
                CapsuleCollider2D CaCom = gameObject.GetComponent<CapsuleCollider2D>();
                CaCom.size = new Vector2(130f, 70f);
            }
        }
        
        // Restores unit scale whatever scale was set earlier.
        transform.localScale = new Vector3(1f, 1f);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        //탄피
        if (collision.tag == "Weapon")
        {
            // Starts the hide timer that Update checks.
            bisDead = true;
            KillBrick();
            bisDead = true;
        }

        if (collision.gameObject.tag == "Player" && gameObject.tag == "ShrtTile")
        {
            KillBrick();
            bisDead = true;
        }
        // An obstacle reaching the bottom wall is hidden at once without the break animation, and
        // the spawner's score count rises by one.
        if(collision.tag == "DownWall" && gameObject.tag == "Obstacle")
        {
            gameObject.SetActive(false);
            Spawn.nScore += 1;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            
        }
    }
}
