/*
 * Drives a balloon enemy that waits at a screen edge until the player climbs near, then drifts
 * across, looping back to its spawn point, and dies when the player touches it. ResetSetting picks
 * a random side and type, which set the offset, trigger distance and animation; Update applies
 * pause, movement and the death timer; the collision handlers only raise bisDead.
 */
using UnityEngine;
using System.Collections.Generic;

public class Baloon : EnemyBrickMgr 
{
	private int nSpawnRand;
	private BrickMove Player;
	private bool isinRange;
	private AF_SPRITE_ANI script;
	public GameObject effect;
	private float fDeadt;
	private float fEffect;
	public int nType;
	private List<GameObject> effectList = new List<GameObject>();

	/// <summary>
	/// Vertical step per frame, zero while paused and 4 otherwise.
	/// </summary>
	private int fYSpeed;

	/// <summary>
	/// How far below the balloon the player may be and still start its movement.
	/// </summary>
	private float fAct_dis = 0;

	// Use this for initialization
	void Start () 
	{
		ResetSetting ();
		Player = GameObject.Find ("Drill").GetComponent<BrickMove> ();
		script = this.gameObject.GetComponent<AF_SPRITE_ANI> ();
		fYSpeed = 4;

	}
	
	// Update is called once per frame
	void Update () 
	{		
		// Activation latches: once the player's y reaches within fAct_dis of the balloon,
		// isinRange stays true until ResetSetting clears it.
		if (Player.transform.localPosition.y >= this.transform.localPosition.y - fAct_dis && !isinRange) 
		{
			isinRange = true;
		}

		if (Amazing_STM.Instance.isPause == true) {
			this.fSpeed = 0;
			this.fYSpeed = 0;
		} else 
		{
			// These per-frame speeds replace the 7 or 8 set in ResetSetting, so while unpaused
			// types 0, 1 and 2 move 5, 6 and 7 units across per frame.
			if(nType == 0)
			{
				fSpeed = 5;
			}
			if(nType == 1)
			{
				fSpeed = 6;
			}
			if(nType == 2)
			{
				fSpeed = 7;
			}
			this.fYSpeed = 4;
		}

		if (!bisDead && isinRange) 
		{
			switch (nType) 
			{
			case 0:
				if (script.GetAnimationID () != 40062) {
					script.SetAnimation (40062);
				}
				break;
			case 1:
				if (script.GetAnimationID () != 40063) {
					script.SetAnimation (40063);
				}
				break;
			case 2:
				if (script.GetAnimationID () != 40064) {
					script.SetAnimation (40064);
				}
				break;
			}
			
			// Spawned on the left (nSpawnRand 0) it moves right and returns to StartPos past x
			// 400; type 0 rises while types 1 and 2 sink.
			if (nSpawnRand == 0) {
				if (nType == 0) {
					this.transform.localPosition = new Vector3 (transform.localPosition.x + fSpeed, transform.localPosition.y + fYSpeed);
				}
				if (nType == 1) {
					this.transform.localPosition = new Vector3 (transform.localPosition.x + fSpeed, transform.localPosition.y - fYSpeed);
				}
				if (nType == 2) {
					this.transform.localPosition = new Vector3 (transform.localPosition.x + fSpeed, transform.localPosition.y - fYSpeed);
				}
				
				if (transform.localPosition.x >= 400) {
					transform.localPosition = StartPos;
				}
			}
			else {
				if (nType == 0) {
					this.transform.localPosition = new Vector3 (transform.localPosition.x - fSpeed, transform.localPosition.y + fYSpeed);
				}
				if (nType == 1) {
					this.transform.localPosition = new Vector3 (transform.localPosition.x - fSpeed, transform.localPosition.y - fYSpeed);
				}
				if (nType == 2) {
					this.transform.localPosition = new Vector3 (transform.localPosition.x - fSpeed, transform.localPosition.y - fYSpeed);
				}
				
				if (transform.localPosition.x <= -400) {
					transform.localPosition = StartPos;
				}
			}
		}
		if (bisDead) 
		{
			DeadAniLoad ();
			this.fDeadt += Time.deltaTime;
			// The death animation gets 0.8 seconds of accumulated frame time before the object is
			// switched off.
			if (fDeadt >= 0.8f) {
				this.gameObject.SetActive (false);
			}
		}

		// Past x 900 in either direction the balloon is deactivated whatever its state.
		if (transform.localPosition.x >= 900 || transform.localPosition.x <= -900) 
		{
			this.gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		BrickMove Player = GameObject.Find ("Drill").GetComponent<BrickMove> ();
		
		if (collision.gameObject.tag == "DownWall") {
			this.gameObject.SetActive (false);
		}

		// Touching the player kills the balloon unless the player is in the eAttacked state.
		if (collision.gameObject.tag == "Player" && Player.GetPlayerState() != BrickMove.PlayerState.eAttacked) 
		{
			bisDead = true;
		}
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		BrickMove Player = GameObject.Find ("Drill").GetComponent<BrickMove> ();
		if (collision.gameObject.tag == "Player" && Player.GetPlayerState() != BrickMove.PlayerState.eAttacked) 
		{
			bisDead = true;
		}
	}

	private void DeadAniLoad()
	{
		AF_SPRITE_ANI script = this.gameObject.GetComponent<AF_SPRITE_ANI> ();
		if (script.GetAnimationID () != 40049) {
			script.SetAnimation(40049);
		}
	}
	
	public void ResetSetting()
	{
		// Integer Random.Range excludes the upper bound, so nSpawnRand is 0 or 1 and nType is 0 to
		// 2.
		nSpawnRand = Random.Range (0, 2);
		nType = Random.Range (0, 3);

		CapsuleCollider2D c = this.gameObject.GetComponent<CapsuleCollider2D>();

		c.size = new Vector2(110, 150);

		if (nType == 0) {
			fSpeed = 7;
			fAct_dis = 100;
			// Offsets add to the current y on each reset: type 0 drops 200 and triggers at 100,
			// while types 1 and 2 rise 300 and trigger at 700 and 600.
			transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y - 200);
		}
		if (nType == 1) {
			fSpeed = 7;
			fAct_dis = 700;
			transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y + 300);
		}
		if (nType == 2) {
			fSpeed = 8;
            fAct_dis = 600;
            transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 300);
		}

		if (nSpawnRand == 0) { // 왼ᅟᅟ
			// x is forced to -430 or 430, just outside the ±400 loop bounds, and that spot becomes
			// StartPos for the loop reset.
			transform.localPosition = new Vector3 (-430, this.transform.localPosition.y);
		} else {
			transform.localPosition = new Vector3 (430, this.transform.localPosition.y);
		}

		StartPos = transform.localPosition;

		AF_SPRITE_ANI sprite = this.gameObject.GetComponent<AF_SPRITE_ANI> ();

		sprite.SetAnimation (40037);
		isinRange = false;
		bisDead = false;
		fDeadt = 0;
	}
}
