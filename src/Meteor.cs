/*
 * Falling meteor hazard whose speed and look depend on the player's score. Awake caches components
 * and calls ResetMeteoSetting. Update moves it down each frame, stops it during the global pause,
 * and after a hit waits 0.5 seconds before deactivating it. A hit removes the physics components,
 * and ResetMeteoSetting restores them for reuse.
 */
using UnityEngine;

public class Meteor : EnemyBrickMgr
{
    private AF_SPRITE_ANI Ani;

	private BrickMove PlayerScript;

    private SpawnBrick Spawn;

    private float fdt;

    private float fOrgSpeed;

    private int nChange = 3000;

    void Awake()
    {
        rgd = gameObject.GetComponent<Rigidbody2D>();
        Spawn = GameObject.Find("Spawn").GetComponent<SpawnBrick>();
        PlayerScript = GameObject.Find("Drill").GetComponent<BrickMove>();
        Ani = gameObject.GetComponent<AF_SPRITE_ANI>();
        fSpeed = 15f;
        bisDead = false;
        ResetMeteoSetting();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves by fSpeed per frame before the pause check, so the speed change below takes effect
        // on the next frame.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - fSpeed);

        if (Amazing_STM.Instance.isPause)
            fSpeed = 0;
        else
            fSpeed = fOrgSpeed;

        if (bisDead)
        {
            fdt += Time.deltaTime;
            if (fdt > 0.5f)
            {
                
                gameObject.SetActive(false);

                
                bisDead = false;
                fdt = 0;
            }
        }
    }

    private void KillBrick()
    {
        Ani.SetAnimation(40013);

        // Removing the body and collider stops further trigger hits while the death animation
        // plays.
        Destroy(gameObject.GetComponent<Rigidbody2D>());
        Destroy(gameObject.GetComponent<CircleCollider2D>());

        SoundManager.instance.PlayAudio("LazerBoom");
    }

    public void ResetMeteoSetting()
    {
        // Adds a gravity-free dynamic body and a trigger collider of radius 80 only if they are
        // missing, as they are after KillBrick.
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.AddComponent<Rigidbody2D>();
            Rigidbody2D rd = gameObject.GetComponent<Rigidbody2D>();
            rd.bodyType = RigidbodyType2D.Dynamic;
            rd.gravityScale = 0f;
        }

        if (!gameObject.GetComponent<CircleCollider2D>())
        {
            gameObject.AddComponent<CircleCollider2D>();

            CircleCollider2D cs = gameObject.GetComponent<CircleCollider2D>();
            cs.radius = 80f;
            cs.offset = new Vector2(0f, 0f);
            cs.isTrigger = true;
        }

        // The three ranges cover every score, so the speed of 15 set in Awake is always replaced.
        // Below 3000 the speed is 16, from 3000 to 5999 it is 18, and from 6000 up it is 22; a
        // score of 4500 gives 18.
        if (PlayerScript.GetCurScore() < nChange)
        {
            Ani.SetAnimation(40032);
            fSpeed = 16f;
            fOrgSpeed = 16f;

        }
        if(PlayerScript.GetCurScore()<nChange*2&&PlayerScript.GetCurScore()>=nChange)
        {
            Ani.SetAnimation(40164);
            fSpeed = 18f;
            fOrgSpeed = 18f;
        }
        if (PlayerScript.GetCurScore() >= nChange * 2)
        {
            Ani.SetAnimation(40163);
            fSpeed = 22f;
            fOrgSpeed = 22f;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            KillBrick();
            bisDead = true;
        }
        if (collision.tag == "DownWall")
        {
            gameObject.SetActive(false);
        }

    }
}
