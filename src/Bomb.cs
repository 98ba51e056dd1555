/*
 * A falling bomb enemy that appears at a random x, pulses its tint toward red while live, and
 * explodes when it meets the player or a weapon. Start caches the sprite, its original colour, the
 * rigidbody and the Spawn and Drill objects, and sets 30 damage. Once exploded, Update counts 0.3
 * seconds and then deactivates the object. ResetBombSetting restores physics components, flags,
 * position and scale so the same object can be reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bomb : EnemyBrickMgr
{
    /// <summary>
    /// Tint that BombColorChange alternates with OrgClr once a second.
    /// </summary>
    Color ChngdClr;
    Color OrgClr;
    AF_SPRITE_ANI sprite;
    /// <summary>
    /// Set on every explosion path; it stops the pulse in Update and starts the deactivation
    /// countdown.
    /// </summary>
    bool bIsExplosed = false;
    float fDt = 0f;
    float fDestroyDt = 0;
    /// <summary>
    /// Pulse direction: false fades green and blue toward zero, true raises them back toward one.
    /// </summary>
    bool bIsChanged = false;
    BrickMove PlayerScript;
    SpawnBrick Spawn;

    float fXPos = 0f;
    // Use this for initialization
    void Start()
    {
        // The integer overload excludes its maximum, so x is one of -240 to 239.
        fXPos = Random.Range(-240, 240);
        this.transform.localPosition = new Vector3(fXPos, this.transform.localPosition.y);
        sprite = this.gameObject.GetComponent<AF_SPRITE_ANI>();
        ChngdClr = new Color(1f, 0f, 0f);
        OrgClr = sprite.m_Color;
        rgd = this.gameObject.GetComponent<Rigidbody2D>();
        Spawn = GameObject.Find("Spawn").GetComponent<SpawnBrick>();
        PlayerScript = GameObject.Find("Drill").GetComponent<BrickMove>();
        SetDmg(30);
    }

    // Update is called once per frame
    void Update()
    {
        if (!bIsExplosed)
        {
            if (!bIsChanged)
            {
                // Lowering green and blue while keeping red moves the tint toward red; starting
                // from 1, green drops below 0 after about 128 frames.
                sprite.m_Color = new Color(sprite.m_Color.r, sprite.m_Color.g -= 0.007843138f, sprite.m_Color.b -= 0.007843138f);
                if (sprite.m_Color.g < 0)
                {
                    bIsChanged = true;
                }
            }
            if (bIsChanged)
            {
                sprite.m_Color = new Color(sprite.m_Color.r, sprite.m_Color.g += 0.007843138f, sprite.m_Color.b += 0.007843138f);
                if (sprite.m_Color.g >= 1)
                {
                    bIsChanged = false;
                }
            }
        }
        if (bIsExplosed)
        {
            // Time accumulates only after the explosion, so the blast stays visible for just over
            // 0.3 seconds.
            fDestroyDt += Time.deltaTime;
        }
        if (fDestroyDt > 0.3f)
        {
            this.gameObject.SetActive(false);
            // Cleared so a reused bomb starts a fresh countdown.
            fDestroyDt = 0f;
        }
    }

    IEnumerator BombColorChange()
    {
        while (!bIsExplosed)
        {
            sprite.m_Color = ChngdClr;
            yield return new WaitForSeconds(1f);
            sprite.m_Color = OrgClr;
            yield return new WaitForSeconds(1f);
        }
    }

    void SetBombAni()
    {
        sprite.m_Color = OrgClr;
        sprite.SetAnimation(40013);
        // The blast is shown at double size.
        this.gameObject.transform.localScale = (Vector3.one * 2);
        this.gameObject.tag = "Bomb";
        bIsExplosed = true;
    }
    public void ResetBombSetting()
    {
        // A weapon hit destroys these components, so a recycled bomb gets back a kinematic body
        // and an 80-radius trigger circle.
        if (!this.gameObject.GetComponent<Rigidbody2D>())
        {
            this.gameObject.AddComponent<Rigidbody2D>();
            Rigidbody2D rgd = this.gameObject.GetComponent<Rigidbody2D>();
            rgd.bodyType = RigidbodyType2D.Kinematic;
        }
        if (!this.gameObject.GetComponent<CircleCollider2D>())
        {
            this.gameObject.AddComponent<CircleCollider2D>();
            CircleCollider2D col = this.gameObject.GetComponent<CircleCollider2D>();
            col.radius = 80f;
            col.offset = new Vector2(0f, 0f);
            col.isTrigger = true;
        }
        bIsExplosed = false;
        bIsChanged = false;
        fXPos = Random.Range(-240, 240);
        // Y comes from the Spawn object, not from where the bomb was deactivated.
        this.transform.localPosition = new Vector3(fXPos, Spawn.transform.localPosition.y);
        this.transform.localScale = Vector3.one;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            SetBombAni();
        }

        if (collision.gameObject.tag == "Weapon")
        {
            // Removing the body and collider stops further collisions during the blast; animation
            // 40013 is queued as the next animation with m_isNextAuto set.
            Destroy(this.gameObject.GetComponent<Rigidbody2D>());
            Destroy(this.gameObject.GetComponent<CircleCollider2D>());
            sprite.m_Color = OrgClr;
            sprite.SetNextAnimation(40013);
            sprite.m_isNextAuto = true;
            bIsExplosed = true;
        }

        if (collision.tag == "DownWall")
        {
            // Reaching the bottom wall removes the bomb without an explosion.
            this.gameObject.SetActive(false);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Non-trigger contact with the player explodes the bomb the same way the trigger path
        // does.
        if (collision.gameObject.tag == "Player")
        {
            SetBombAni();
        }
    }
}
