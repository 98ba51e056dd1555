/*
 * Health pickup that heals the player by one on contact. It is deactivated when it touches the
 * player or the DownWall, and ResetPos readies it for reuse.
 */
using UnityEngine;

public class HpPack : EnemyBrickMgr
{
    private float fXPos;

    private SpawnBrick Spawn;

    private BrickMove PlayerScript;

    private int nheal = 1;

    private bool bcanheal = true;
    // Use this for initialization
    void Start()
    {
        Spawn = GameObject.Find("Spawn").GetComponent<SpawnBrick>();
        PlayerScript = GameObject.Find("Drill").GetComponent<BrickMove>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void ResetPos(Vector3 Pos)
    {
        transform.localPosition = Pos;
        bcanheal = true;
    }
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag=="Player")
        {
            // bcanheal allows one heal per placement, even if several trigger calls arrive before
            // deactivation; ResetPos sets it again.
            if (bcanheal)
            {
                PlayerScript.HealHp(nheal);
                bcanheal = false;
            }

            gameObject.SetActive(false);
        }

        if (collision.tag == "DownWall")
        {
            gameObject.SetActive(false);
        }
    }
}
