/*
 * Drives the player character of a vertical climbing game, from the launch sequence to the
 * game-over screen. Update runs the frame loop. It reads taps and arrow keys and turns them into
 * diagonal impulse jumps. It derives the score from height, keeps the life icons in step with nHp,
 * and runs the pause and continue countdowns. Collision and trigger handlers only lower nHp and
 * change state. Update notices nHp reaching 0 and calls BrickDead once, which saves scores and
 * sets bIsContinue. After 0.8 s Update then shows either the continue offer or game over. The
 * global Amazing_STM.Instance.isPause flag gates input, sliding and timers throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Attached to the player object, which must also carry an AF_SPRITE_ANI and a Rigidbody2D, both
/// fetched in Start.
/// </summary>
public class BrickMove : MonoBehaviour {

	/// <summary>
	/// Returned by GetAttackDamage and never changed in this class.
	/// </summary>
	private float fAttackDmg = 10.0f;
	public Camera MainCam;

	public GameObject Walls;
	public GameObject BGSprt;
	public GameObject Lazer;

	public Slider MpGauge;
	public Slider HpGauge;

	public GameObject restartbtn;
	public GameObject CurScore;
	public GameObject BestScore;
	public GameObject ScoreBoard;
	public GameObject popup_stop;
	public GameObject popup_ucc;
	public GameObject label;//재화
	public GameObject m_PopupShop;
	public GameObject feedback;
	public GameObject startLife;
	UILabel starLabel;
	UILabel BoardText;

	/// <summary>
	/// The jump, dodge, skill and skill-timer values are overwritten in Start, so inspector values
	/// have no effect. A jump impulse is (±fDodgePwr, fJumpPwr), that is 0.7 sideways and 0.9 up.
	/// </summary>
	public float fJumpPwr;
	public float fDodgePwr;
	public float fSkillPwr;
	public float fSkldt;
	private float ShakePwr;

	/// <summary>
	/// Current lives. Update clamps it to 0..nMaxHp every frame, so callers may add or subtract
	/// freely.
	/// </summary>
	public int nHp;
	public float fMp;
	private float fDmg;
	/// <summary>
	/// Time spent in eAttacked. It only advances while unpaused, and after 2 s the state returns to
	/// eActive, which gives the invulnerability window.
	/// </summary>
	private float fAT;	// Attacked Timer
	/// <summary>
	/// Time since death while bIsContinue is set. At 0.8 s Update shows the continue or game-over
	/// UI.
	/// </summary>
	private float fDeadt;

	bool bSkillUse;
	bool bSkillRefuse;
	private bool bIsShake;

	private Rigidbody2D Rgd;
	private Vector3 StartPos;
	private Vector3 OrgCamPos;

	/// <summary>
	/// Pool of 20 trail-effect objects built in Awake. SetBongAni reuses whichever is inactive.
	/// </summary>
	private List<GameObject> BongList = new List<GameObject>();

	public enum PlayerState
    {
        eStart,
		eIdle,
		eActive,
		eAttacked,
		eLazered,
		eDead,
		eResultJump
	};

	public enum PlayerSkillState
    {
		eSkillIdle,
		eSkillUse,
		eSkillRefuse,
		eSkillEnd
    }

	/// <summary>
	/// Which side wall the player is touching. OnCollisionEnter2D/Exit2D set it, and jumps toward
	/// that same wall are refused.
	/// </summary>
	public enum PlayerCollState
    {
		ecollidle,
		eLColled,
		eRColled
    };

	bool isGround = true;

	public PlayerState ePlayerstate = PlayerState.eStart;
	public PlayerSkillState ePlayerskillstate = PlayerSkillState.eSkillIdle;
	public PlayerCollState ePlayerCollState = PlayerCollState.ecollidle;

	/// <summary>
	/// SpRdr and DFSprite are both fetched with GetComponent&lt;AF_SPRITE_ANI&gt; on this object,
	/// so they refer to the same component.
	/// </summary>
	private AF_SPRITE_ANI SpRdr;

	Color NormalColor;
	Color AttackedColor;
	bool touchOn = false;

	/* 뛰는 애니메이션 설정부분 */
	public int m_nAni = 40073;
	/// <summary>
	/// All four animation ids are replaced in Awake with either these defaults or the ids stored in
	/// Amazing_STM.
	/// </summary>
	public int m_nAnil = 40074;
	public int m_nAnir = 40075;
	public int m_nPulse = 40136;

	private AF_SPRITE_ANI DFSprite;

	public GameObject Bong;
	private AF_SPRITE_ANI BongAni;
	/// <summary>
	/// Count of pooled trail objects. SetBongAni does nothing until it reaches 20.
	/// </summary>
	int nBongCount = 0;

	Touch tempTouchs;
	Vector3 touchPos;
	public Image Fade;
	public GameObject Star1;
	public GameObject Star2;
	private float fdt = 0.0f;
	float fBondDt = 0.0f;

	public List<GameObject> HpList = new List<GameObject>();
	SettingManager settingmgr;

	public int nContinueCount = 2;

	AF_SPRITE_ANI StarAni;
	AF_SPRITE_ANI StarAni1;

	private float fDrillt = 0.0f;
	private float nRot = 0.0f;


	/// <summary>
	/// nScore tracks the current height score. nEndScore freezes it at death or on falling off
	/// screen, and ContinueReset restores nScore from it.
	/// </summary>
	private D_Int32 nScore = 0;
	private D_Int32 nEndScore = 0;
	/// <summary>
	/// Number of life icons currently on screen. Update moves it one step per frame toward nHp,
	/// adding or removing one icon each time.
	/// </summary>
	private int nPastHp = 2;
	private int nMaxHp = 2;
	private int nMpPlus = 1000;
	private bool bCanJump = true;

	/// <summary>
	/// X position of the last life icon. Icons sit 80 units apart on the Canvas.
	/// </summary>
	float fHpPos = -380.0f;

	public GameObject LifeImage;

	/// <summary>
	/// Makes BrickDead run once per death. ContinueReset clears it so a later death can fire again.
	/// </summary>
	private bool isDeadCalled = false;

	private float fSpeed = 10.0f;
	/// <summary>
	/// Throttle for the trail effect: one pooled object is shown every 0.09 s.
	/// </summary>
	float fExDt = 0.0f;
	int nStartHp = 2;

	public bool bBestBreak = false;

	public GameObject Continue;
	ContinueUI con;

	public GameObject GameOver;

	/// <summary>
	/// Set by BrickDead. Update then waits fDeadt ≥ 0.8 s before showing the continue or game-over
	/// UI and clears it.
	/// </summary>
	bool bIsContinue = false;

	bool isPause = false;

	public GameObject Best;

	/// <summary>
	/// Weekly best loaded from storage. Its feed line is placed at y = nBest*10 + 1000, the inverse
	/// of the score formula score = y/10 - 100. For example, a best of 250 puts the line at y 3500.
	/// </summary>
	public int nBest;
	float fbestT = 0.0f;

	public UILabel ContinueLabel;
	public bool bIsPauseStart = false;
	/// <summary>
	/// Countdown shared by resume-after-pause and continue-start. The label shows fStopT+1 rounded,
	/// so at 1.4 s remaining it reads "2".
	/// </summary>
	float fStopT = 2.0f;
	public UILabel stoplabel;

	public GameObject stopT;
	public GameObject stopbtn;

	public bool bisCotinueStart = false;
	int m_nGem;
	public GameObject feed_line;
	public UILabel scoreboard_best;

	public GameObject smog;
	/// <summary>
	/// Time since the launch sequence started. Jitter lasts 4 s, then the player rises.
	/// </summary>
	public float fsmogt = 0.0f;

	float fstartsp = 30.0f;
	public bool bReady = false;
	/// <summary>
	/// Camera jitter step. Its sign flips each frame, so the camera shakes by ±3 on both axes.
	/// </summary>
	float fdefault = 3.0f;

	bool isPauseActivate =false;
	public GameObject tchpos;
	public UICamera uicamera;

	public GameObject tapguide;
	public GameObject rankui;
	bool bisrankact = false;
	/// <summary>
	/// Builds the 20-object trail pool under UI_Root at the player's position, then picks the
	/// character animation ids. Zero in Amazing_STM means no shop character was chosen, so the
	/// defaults stay.
	/// </summary>
	void Awake()
	{
		// nBongCount starts at 0, so the pool is always built on the first Awake.
		if (nBongCount < 20) {
			nBongCount = 0;
			while (nBongCount < 20) {
				GameObject go = Instantiate (Bong);
				go.transform.SetParent (GameObject.Find ("UI_Root").transform);
				go.transform.localScale = Vector3.one * 0.8f;
				go.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y);
				BongList.Add (go);
				nBongCount++;
			}
		}
		if (Amazing_STM.Instance.m_nAni == 0) {//상점으로 바꾼 캐릭터가 없을 경우(default)
			m_nAni = 40073;
			m_nAnil = 40074;
			m_nAnir = 40075;
			m_nPulse = 40136;
		} else {
			m_nAni = Amazing_STM.Instance.m_nAni;
			m_nAnil = Amazing_STM.Instance.m_nAnil;
			m_nAnir = Amazing_STM.Instance.m_nAnir;
			m_nPulse = Amazing_STM.Instance.m_nPulse;
		}
	}

	/// <summary>
	/// Initializes physics, lives, icons and component references. Gravity stays 0 so the player
	/// hangs still until the launch sequence (bReady) finishes.
	/// </summary>
	void Start()
	{
		G.Ads.BannerAd.SetEnable(false);
		AttackedColor = Color.clear; //데미지 입었을때 적용되는 색

		SpRdr = gameObject.GetComponent<AF_SPRITE_ANI>();
		NormalColor = SpRdr.m_Color; //원래 캐릭터 색 저장

		Rgd = gameObject.GetComponent<Rigidbody2D>();
		Rgd.gravityScale = 0.0f;

		ShakePwr = 20.0f;

		fJumpPwr = 0.9f;
		fDodgePwr = 0.7f;
		fSkillPwr = 30.0f;
		fSkldt = 0.0f;

		// Lives and shown icons both start at 2, matching nMaxHp, so Update adds or removes no
		// icon on the first frame.
		nHp = nStartHp;//2
		nPastHp = 2;//
		fHpPos = -380.0f;//목숨 Canvas위치
		fMp = 0.0f;

		// With fHpPos starting at -380, the icons land at x -300 and -220, and fHpPos ends at
		// -220, the x of the last icon, which later adds and removes rely on.
		for (int i = 0; i < nMaxHp; i++)//목숨 갯수 상정
        {
			GameObject go;
			go = Instantiate(startLife);
			go.transform.SetParent(GameObject.Find("Canvas").transform);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(fHpPos + 80, -570.0f);

			HpList.Add(go);
			fHpPos += 80;
        }

		con = Continue.GetComponent<ContinueUI>();

		ePlayerstate = PlayerState.eStart;//시작 상태
		DFSprite = gameObject.GetComponent<AF_SPRITE_ANI>();
		BongAni = Bong.GetComponent<AF_SPRITE_ANI>();
		StarAni = Star1.GetComponent<AF_SPRITE_ANI>();
		StarAni1 = Star2.GetComponent<AF_SPRITE_ANI>();

		BoardText = ScoreBoard.GetComponent<UILabel>();
		DFSprite.SetAnimation(m_nAni);//서 있는 기본동작

		starLabel = label.GetComponent<UILabel> ();

		// Loads the weekly best asynchronously; nBest stays 0 until the callback runs.
		SetFeedLine ();
		// Starts the launch sequence handled in Update.
		bReady = true;

	}

	void OnEnable()
	{
		
	}

	/// <summary>
	/// Frame loop. Sections run in a fixed order, and several read state that earlier sections set
	/// in the same frame, such as the clamp before the death check.
	/// </summary>
	void Update()
    {
		starLabel.text = Net_ST.I.INVEN_GEM.ToString ();

		// Resumes the default animation once the global pause is lifted after the idle/pause logic
		// froze the sprite.
		if (DFSprite.m_isPause && !Amazing_STM.Instance.isPause) {
			DFSprite.SetAnimation (m_nAni);
		}
		// While the current run beats the loaded best, the best label shows the live score
		// instead.
		if (nScore > nBest) {
			scoreboard_best.text = "Best: " + nScore.ToString ();
		}

		if (nHp > nMaxHp)
			nHp = nMaxHp;

		if (nHp <= 0) {
			nHp = 0;
		}
		//dead 진행
		if (GetPlayerState() == PlayerState.eDead)
		{
			Rgd.velocity = Vector2.zero;
			Rgd.gravityScale = 0.0f;

			// The id check stops the death animation from restarting every frame.
			if (DFSprite.GetAnimationID() != 40049) {
				DFSprite.SetAnimation (40049);
			}
		}

		//idle상태일때 멈추기
		if(GetPlayerState() == PlayerState.eIdle && !Amazing_STM.Instance.isPause && !bisCotinueStart)
        {
			if (nBest > 500) {
				Rgd.gravityScale = 0.04f;
			} else if (!tapguide.activeSelf) {
				tapguide.SetActive (true);
				Rgd.gravityScale = 0.04f;
			}

			GameObject smogs;
			smogs = Instantiate(smog);
			smogs.transform.SetParent(GameObject.Find("MonsterPool").transform);
			smogs.transform.localScale = Vector3.one;
			smogs.transform.localPosition = new Vector2(Random.Range(-50, 50), transform.localPosition.y - 60 + Random.Range(-10, 10));
			DFSprite.m_isPause = true;
		}

		// Launch sequence. For the first 4 s the camera jitters and smoke spawns below the player.
		// After that the player rises 20 units per frame until y exceeds 1000, the height where
		// the score formula gives 0, then turns Idle and clears bReady.
		if(bReady && !Amazing_STM.Instance.isPause)//시작
        {
			fsmogt += Time.deltaTime;
			if (fsmogt > 4.0f) {
				transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + 20.0f);
				//최초실행일때 Idle로 돌아가기 전 연기 효과
				GameObject smogs;
				smogs = Instantiate (smog);
				smogs.transform.SetParent (GameObject.Find ("MonsterPool").transform);
				smogs.transform.localScale = Vector3.one;
				smogs.transform.localPosition = new Vector2 (transform.localPosition.x, transform.localPosition.y - 50);

				if (transform.localPosition.y > 1000.0f) {
					SetPlayerState (PlayerState.eIdle);
					bReady = false;
				}
			} else {
				fdefault = -fdefault;
				MainCam.transform.localPosition = new Vector3 (MainCam.transform.localPosition.x + fdefault, MainCam.transform.localPosition.y + fdefault);
				GameObject smogs;
				smogs = Instantiate (smog);
				smogs.transform.SetParent (GameObject.Find ("MonsterPool").transform);
				smogs.transform.localScale = Vector3.one;
				smogs.transform.localPosition = new Vector2 (Random.Range (-30, 30), transform.localPosition.y - 60 + Random.Range (-10, 10));
			}
        }

		//정지버튼 눌렀을때
		if (bIsPauseStart)
        {
			#region
			fStopT -= Time.deltaTime;
			stopT.SetActive(true);
			stoplabel.text = (fStopT + 1.0f).ToString("N0");
			if (fStopT <= 0.0f)
            {

					stopT.SetActive(false);
					Amazing_STM.Instance.isPause = false;
					if (!bReady) {
						if (transform.localPosition.y < -50) {
							SetPlayerState (PlayerState.eIdle);
						} else {
							SetPlayerState (PlayerState.eActive);
						}
					} else {
						SetPlayerState (PlayerState.eStart);
					}
					bIsPauseStart = false;
					fStopT = 2.0f;
					isPauseActivate = false;
					G.Ads.BannerAd.SetEnable(false);
			}
			#endregion
		}

		//이어하기 눌렀을때
		if(bisCotinueStart)
        {
			Amazing_STM.Instance.isPause = true;
			fStopT -= Time.deltaTime;
			stopT.SetActive(true);
			stoplabel.text = (fStopT + 1.0f).ToString("N0");

			GameObject smogs;
			smogs = Instantiate(smog);
			smogs.transform.SetParent(GameObject.Find("MonsterPool").transform);
			smogs.transform.localScale = Vector3.one;
			smogs.transform.localPosition = new Vector2(Random.Range(-30, 30), transform.localPosition.y - 60 + Random.Range(-10, 10));
			if (fStopT <= 0.0f)
            {
					stopT.SetActive(false);
					Amazing_STM.Instance.isPause = false;
					SetPlayerState (PlayerState.eIdle);
					bisCotinueStart = false;
					fStopT = 2.0f;
			}
		}

        // Death follow-up started by BrickDead. It waits 0.8 s, hides the sprite, then offers a
        // continue if any remain, else shows game over.
        if (bIsContinue)
        {	
			fDeadt += Time.deltaTime;
			if (fDeadt >= 0.8f)
			{
				G.Ads.BannerAd.SetEnable (true);
				DFSprite.m_Color = Color.clear;
				if (Amazing_STM.Instance.m_nContinueCount > 0) {
					Continue.SetActive (true);
					// Shows the remaining continues against the maximum, for example "(2/2)".
					ContinueLabel.text = STM.I.Trans ("Continue") + "(" + Amazing_STM.Instance.m_nContinueCount + "/" + GOROCKET_Defines.nMaxContinueCount +")";
					fDeadt = 0.0f;
					stopbtn.SetActive (false);
					bIsContinue = false;
				}
				else
                {
					// Game over: shows an interstitial, raises the persistent play_time counter by
					// 1 (a missing key reads as 0 and becomes 1) and completes the 5/50/100-play
					// achievements. The same steps appear in ShowGameOver.
					StartCoroutine (adshow (() =>{
						return;
					}));
					int playtime = 0;
					playtime = PlayerPrefs.GetInt ("play_time");

					if (playtime == 0) {
						playtime = 1;
						PlayerPrefs.SetInt ("play_time", playtime);
					} else {
						playtime += 1;
						PlayerPrefs.SetInt ("play_time", playtime);
					}

					if (playtime >= 5) {
						G.Platform.Game.SetAchievementComplete ("play_5");
					}
					if (playtime >= 50) {
						G.Platform.Game.SetAchievementComplete ("play_50");
					}
					if (playtime >= 100) {
						G.Platform.Game.SetAchievementComplete ("play_100");
					}
					
					stopbtn.SetActive (false);
					Continue.SetActive (false);
					// The ranking popup needs a server connection; offline players only see the
					// game-over panel.
					if (Net_ST.I.IsConnect ()) {
						popupranking ();
					}
					GameOver.SetActive (true);
					fDeadt = 0.0f;
					bIsContinue = false;
				}

            }
        }
        //Canvas스코어부분 입력
        BoardText.text = nScore.ToString();

		// Adds one life icon per frame while nHp exceeds the icons shown. The new icon spawns at
		// the player's position relative to the camera and flies to the next slot 80 units right.
		if(nPastHp < nHp && GetPlayerState() != PlayerState.eDead && nHp <= nMaxHp)
        {
			GameObject go;
			go = Instantiate(LifeImage);
			go.transform.SetParent(GameObject.Find("Canvas").transform);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition
				= new Vector3(transform.localPosition.x, transform.localPosition.y - MainCam.transform.localPosition.y);
			Lifeflying lifefly = go.GetComponent<Lifeflying>();

			fHpPos += 80;
			lifefly.SetTargetPos(new Vector3(fHpPos, -570.0f));
			nPastHp++;
        }

		// Removes the newest icon in HpList once per frame while more icons are shown than lives
		// remain.
		if (nPastHp > nHp && GetPlayerState() != PlayerState.eDead)
        {
			Destroy(HpList[HpList.Count - 1]);
			HpList.Remove(HpList[HpList.Count - 1]);
			nPastHp--;
			fHpPos -= 80;
        }
		//player위치에 따른 스코어 입력
		if (GetPlayerState() != PlayerState.eDead && GetPlayerState() != PlayerState.eStart && nScore >= 0)
		{
			nScore = (int)(transform.localPosition.y / 10) - 100;
			if (nScore < 0)
            {
				nScore = 0;
            }
		}
		
		//벽
		Walls.transform.position = new Vector2(Walls.transform.position.x, transform.position.y);

		//Idle상태 제외 모든 플레이어의 사용제한(추락모션없음)

        if (GetPlayerState() != PlayerState.eStart && GetPlayerState() != PlayerState.eIdle &&
					GetSkillState() != PlayerSkillState.eSkillUse && GetSkillState() != PlayerSkillState.eSkillRefuse)
        {
			Rgd.gravityScale = 0.2f;
        }

		#region
		//최고점수 갱신시
		if(nScore > nBest && nBest != 0 && !bBestBreak)
        {
			fbestT += Time.deltaTime;
			Best.SetActive(true);
			if (fbestT >= 1.0f)
            {
				Best.SetActive(false);
				fbestT = 0.0f;
				bBestBreak = true;
            }
        }
		#endregion

		//벽에 붙어있을 때 미끄러지기
		if (GetPlayerState() != PlayerState.eDead && !Amazing_STM.Instance.isPause)
		{
			if (GetPlayerCollState() == PlayerCollState.eLColled || GetPlayerCollState() == PlayerCollState.eRColled)
			{
				Rgd.velocity = Vector3.zero;
				Rgd.gravityScale = 0.0f;
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 8.0f, -2.0f);
			}
		}

		#region
		if (!Amazing_STM.Instance.isPause)
        {
			#region
			//터치일때
			if (!bReady && GetPlayerState() != PlayerState.eDead && Input.touchCount > 0)
            {
				for (int j = 0; j < Input.touchCount; j++)
				{
					if (!UICamera.Raycast(Input.GetTouch(j).position))
					{
						tempTouchs = Input.GetTouch(j);
						if (tempTouchs.phase == TouchPhase.Began)
						{
							if (GetPlayerState() == PlayerState.eStart)
							{
								continue;
							}

							TouchMove(tempTouchs.position);

							if (GetPlayerState() == PlayerState.eIdle)
							{
								SetPlayerState(PlayerState.eActive);
							}
							if (this.tapguide.activeSelf)
								this.tapguide.SetActive (false);
						}
                    }
				}
            }
			#endregion
			#region
			//키보드 누를때
			if (!bReady && GetPlayerState() != PlayerState.eDead)
			{
				//왼쪽 방향
				if (Input.GetKeyDown(KeyCode.LeftArrow))
				{
                    if (GetPlayerState() == PlayerState.eStart)
                    {

                    }
                    else
                    {
						//벽타고 있을 때 중복스킬사용 금지
						if (GetPlayerCollState() != PlayerCollState.eLColled)
                        {
							if (GetPlayerState() == PlayerState.eIdle)
							{
								SetPlayerState(PlayerState.eActive);
							}

							if (GetPlayerCollState() == PlayerCollState.eRColled)
							{
								SetPlayerCollState(PlayerCollState.ecollidle);
							}

							if (GetSkillState() != PlayerSkillState.eSkillUse && GetSkillState() != PlayerSkillState.eSkillRefuse)
							{
								DFSprite.SetAnimation(m_nAnil);
							}

							// Velocity is zeroed before the impulse so every jump has the same
							// strength whatever the current motion.
							Rgd.velocity = Vector3.zero;
							Rgd.AddForce(new Vector3(-fDodgePwr, fJumpPwr, 0), ForceMode2D.Impulse);
							SoundManager.instance.PlayAudio("Jump");
							if (this.tapguide.activeSelf) {
								this.tapguide.SetActive (false);
							}
						}
					}
				}
				else if (Input.GetKeyDown(KeyCode.RightArrow))
				{
                    if (GetPlayerState() == PlayerState.eStart)
                    {

                    }
                    else
                    {
						//벽타고 있을 때 중복스킬사용 금지
						if (GetPlayerCollState() != PlayerCollState.eRColled)
                        {
							if (GetPlayerState() == PlayerState.eIdle)
							{
								SetPlayerState(PlayerState.eActive);
							}

							if (GetPlayerCollState() == PlayerCollState.eLColled)
							{
								SetPlayerCollState(PlayerCollState.ecollidle);
							}

							if (GetSkillState() != PlayerSkillState.eSkillUse && GetSkillState() != PlayerSkillState.eSkillRefuse)
							{
								DFSprite.SetAnimation(m_nAnir);
							}

							Rgd.velocity = Vector3.zero;
							Rgd.AddForce(new Vector3(fDodgePwr, fJumpPwr, 0), ForceMode2D.Impulse);
							SoundManager.instance.PlayAudio("Jump");
							if (this.tapguide.activeSelf) {
								this.tapguide.SetActive (false);
							}
						}
					}

				}
			}
			#endregion
		}
		#endregion

        #region
        // Death is entered once. BrickDead runs before the state change, and isDeadCalled blocks
        // repeats until ContinueReset.
        if (nHp <= 0 && !isDeadCalled && GetPlayerState() != PlayerState.eDead)
			{
				BrickDead ();
				isDeadCalled = true;
				SetPlayerState(PlayerState.eDead);
			}
        #endregion

		#region
		//Dead
		if (transform.localPosition.y <= MainCam.transform.localPosition.y - 700 && GetPlayerState() != PlayerState.eStart && GetPlayerState() != PlayerState.eDead)
		{
				if (nHp > 0)
				{
					nHp--;
				}

				nEndScore = nScore;

				if (nScore < 0)
				{
					nEndScore = 0;
				}
        }
		#endregion

		#region
		//일시정지
		if (Input.GetKey(KeyCode.Escape) && !Amazing_STM.Instance.isPause 
            && GameObject.Find("popupparent").transform.childCount == 0 )
        {
			Popup_Stop_Activate();
        }
		#endregion

		#region
		//Shake Cam 움짤발생 지점
		if(bIsShake)
        {
			OrgCamPos = MainCam.transform.localPosition;
			if (ShakePwr > 0)
			{
				ShakePwr -= 50 * Time.deltaTime;
				Vector3 shake = Random.insideUnitCircle * ShakePwr;
				MainCam.transform.localPosition = OrgCamPos + shake;
			}
			else
			{
				ShakePwr = 20.0f;
				MainCam.transform.localPosition = new Vector3(0.0f, MainCam.transform.localPosition.y, 0.0f);
				bIsShake = false;
			}
		}
		#endregion

		if(GetPlayerState() == PlayerState.eAttacked)
        {
			if(!Amazing_STM.Instance.isPause)
            {
				fAT += Time.deltaTime;
			}

			// A new blink coroutine is started on each frame of this state outside skills; each
			// one ends when the state leaves eAttacked.
			if (GetSkillState() != BrickMove.PlayerSkillState.eSkillRefuse && GetSkillState() != BrickMove.PlayerSkillState.eSkillUse)
			{
				StartCoroutine(PlayerAttacked());
			}

			if (fAT > 2.0f)
			{
				SetPlayerState(BrickMove.PlayerState.eActive);
				fAT = 0.0f;
			}
        }

		#region
		//아래이펙트
		if (GetPlayerState() != PlayerState.eIdle && GetPlayerState() != PlayerState.eDead && GetPlayerState() != PlayerState.eStart)
        {
			fExDt += Time.deltaTime;
			if(fExDt >= 0.09f)
            {
				SetBongAni();
				fExDt = 0.0f;
            }
        }
		#endregion
    }

	/// <summary>
	/// Same game-over steps as the no-continue branch in Update, callable from outside, for example
	/// when the player declines to continue.
	/// </summary>
	public void ShowGameOver()
	{
		StartCoroutine (adshow (() =>
			{
				return;
			}));
		int playtime = 0;
		playtime = PlayerPrefs.GetInt ("play_time");

		if (playtime == 0) {
			playtime = 1;
			PlayerPrefs.SetInt ("play_time", playtime);
		} else {
			playtime += 1;
			PlayerPrefs.SetInt ("play_time", playtime);
		}

		if (playtime >= 5) {
			G.Platform.Game.SetAchievementComplete ("play_5");
		}
		if (playtime >= 50) {
			G.Platform.Game.SetAchievementComplete ("play_50");
		}
		if (playtime >= 100) {
			G.Platform.Game.SetAchievementComplete ("play_100");
		}
					
		stopbtn.SetActive (false);
		Continue.SetActive (false);
		if (Net_ST.I.IsConnect ()) {
			popupranking ();
		}
		GameOver.SetActive (true);
		fDeadt = 0.0f;
		bIsContinue = false;
	}

	/// <summary>
	/// Waits for the interstitial to finish, then runs the optional callback.
	/// </summary>
	IEnumerator adshow(System.Action completeAction)
	{
		yield return StartCoroutine(G.Ads.InterstitialAd.ProcessShow(string.Empty));
		if (completeAction != null) completeAction();
	}

    /// <summary>
    /// Blinks the sprite in 0.75 s cycles. The state is checked only at the top of the loop, so the
    /// sprite is always back to NormalColor when the loop exits.
    /// </summary>
    private IEnumerator PlayerAttacked()
    {
        while (ePlayerstate == PlayerState.eAttacked)
        {
			yield return new WaitForSeconds(0.25f);
			SpRdr.m_Color = AttackedColor;
			yield return new WaitForSeconds(0.25f);
			SpRdr.m_Color = NormalColor;
			yield return new WaitForSeconds(0.25f);
		}
		
    }

	/// <summary>
	/// Shows the first inactive pooled trail object, using a different animation when one life is
	/// left. It is offset away from the facing direction, for example +20 x for the left-jump
	/// animation. If all 20 are active, nothing is shown this tick.
	/// </summary>
	private void SetBongAni()
	{
		if (nBongCount >= 20) {
			for (int i = 0; i < BongList.Count; i++) {
				if (BongList [i].activeSelf == false) {
					AF_SPRITE_ANI ani = BongList [i].GetComponent<AF_SPRITE_ANI> ();
					if (nHp == 1) {
						ani.SetAnimation (40072);
					} else {
						ani.SetAnimation (m_nPulse);
					}
					if (GetPlayerState () == PlayerState.eIdle) {
						BongList [i].transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 50);
					} else {
						if (SpRdr.GetAnimationID () == m_nAnil) {//왼쪽방향
							BongList [i].transform.localPosition = new Vector3 (transform.localPosition.x + 20, transform.localPosition.y - 75);
						} else if (SpRdr.GetAnimationID () == m_nAnir) {//오른쪽방향
							BongList [i].transform.localPosition = new Vector3 (transform.localPosition.x - 20, transform.localPosition.y - 75);
						} else {
							BongList [i].transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - 75);
						}
					}
					BongList [i].SetActive (true);
					break;
				}
			}
		}
	}

	public void UCCWatch_fail()
	{
	}

	/// <summary>
	/// Pays the star cost from the gem inventory, saves the new count and continues. Short of gems,
	/// it shows an OK popup when offline or a shop prompt when online, and freezes time. Only the
	/// cancel callback sets timeScale back to 1.
	/// </summary>
	public void ContinueGame()
	{
		if (Net_ST.I.INVEN_GEM >= Amazing_STM.Instance.m_pStarCost) {
			Net_ST.I.INVEN_GEM -= Amazing_STM.Instance.m_pStarCost;

			var _sand = new Dictionary<string, string> ();
			_sand.Add ("gem", "0");
			_sand ["gem"] = Net_ST.I.INVEN_GEM.ToString ();
			StartCoroutine (Net_ST.I.OFF_Save (_sand, () => {}));
			ContinueReset();
		} else {
			if (!Net_ST.I.IsConnect ()) {
				STM.I.PopupOk (this, GameObject.Find ("popupparent").transform, "별이 부족합니다.", "서버 연결 실패", "CallBack", "ok_상점취소");
			}
			else {
				STM.I.PopupYesNo (this, GameObject.Find ("popupparent").transform, STM.I.Trans ("별 부족"), "상점으로 이동하시겠습니까?", "CallBack", "ok_상점열기", "CallBack", "ok_상점취소");
			}
			Time.timeScale = 0.0f;
		}
	}

	/// <summary>
	/// Puts the player back into play after a continue. Lives rise from 0 to 2, and the player is
	/// placed 200 below the camera, which is re-centred at x 0 on the same height. The score is
	/// restored to the frozen value and the spawner is reset. One continue is spent, then the
	/// continue countdown starts.
	/// </summary>
	public void ContinueReset()
	{
		m_nGem = 0;
		DFSprite.m_Color = Color.white;
		DFSprite.SetAnimation(m_nAni);

		nHp += 2;
		this.transform.localPosition = new Vector3(0, MainCam.transform.localPosition.y - 200);//continue위치

		stopbtn.SetActive(true);
		nScore = nEndScore;

		MainCam.transform.localPosition = new Vector3(0.0f, transform.localPosition.y + 200.0f);

		SpawnBrick spawney = GameObject.Find("Spawn").GetComponent<SpawnBrick>();
        spawney.ResetContinueSetting();

		Amazing_STM.Instance.m_nContinueCount--;
		SetPlayerState(PlayerState.eIdle);
		Rgd.gravityScale = 0.0f;
		isDeadCalled = false;

		bisCotinueStart = true;
		string Score_Week = string.Empty;

		var _score_data = new Dictionary<string, string> ();
		_score_data.Add ("score_week", "0");

		// Reloads the weekly best and redraws its feed line, since contact removes feed lines,
		// unless the best was already beaten this run.
		StartCoroutine (Net_ST.I.OFF_Load (_score_data, () => {
			Score_Week = _score_data ["score_week"];
			if (Score_Week == string.Empty)
			{
				nBest = 0;
			}
			else
			{
				nBest = System.Convert.ToInt32(Score_Week);
				if (!bBestBreak)
				{
					GameObject go;
					go = Instantiate (feed_line);
					go.transform.SetParent (GameObject.Find ("MonsterPool").transform);
					go.transform.localPosition = new Vector3(0,nBest * 10 + 1000);
					go.transform.localScale = new Vector3 (0.97f, 1.0f);
				}
			}
		}));
		Continue.SetActive(false);
		G.Ads.BannerAd.SetEnable(false);
	}

	/// <summary>
	/// Popup callback dispatcher. Arguments arrive as "key|value", and only the part before the
	/// first '|' selects the case.
	/// </summary>
	public void CallBack(string _type)
	{
		Debug.Log("CallBack: " + _type);
		if (string.IsNullOrEmpty(_type)) {
			return;
		}
		var _args = _type.Split('|');

		switch (_args[0])
		{
		case "ok_상점열기":
			Make_Popup(m_PopupShop);
			break;
		case "ok_상점취소":
				Time.timeScale = 1.0f;
				break;
		case "ok_닉네임변경_입력":
			STM.I.PopupText(this, GameObject.Find("popupparent").transform, "CallBack", "ok_닉네임변경_요청",
				"닉네임 설정", string.Empty,
				STM.I.Trans("랭킹에 등록할 닉네임 설정"), false, false);
			break;
		case "ok_닉네임변경_요청":
			// Everything after the first '|' is the nickname, so a nickname that itself contains
			// '|' is kept whole.
			string _nick = _type.Substring(_type.IndexOf('|') + 1);
			StartCoroutine(Call_NickChange(_nick));
			break;
		default:
			break;
		}
	}


	/// <summary>
	/// Validates the nickname (2 to 10 characters, no banned words), re-opening the input popup
	/// with an error on failure. It then sends it to the server, stores it locally and opens the
	/// ranking. Network errors go to the shared default handler.
	/// </summary>
	IEnumerator Call_NickChange(string _nick)
	{
		Debug.Log("변경할 닉네임 : " + _nick);
		if (_nick.Length > 10 || _nick.Length < 2)
		{
			STM.I.PopupText(this, GameObject.Find("popupparent").transform, 
				"CallBack", "ok_닉네임변경_요청", "닉네임 설정", 
				STM.I.Trans("잘못된 닉네임입니다. (2~10 글자)"),
				STM.I.Trans("랭킹에 등록할 닉네임 설정"), false, true);
			yield break;
		}

		if (_nick == null)
		{
			STM.I.PopupText(this, GameObject.Find("popupparent").transform, "CallBack", "ok_닉네임변경_요청",
				"닉네임 설정", STM.I.Trans("잘못된 닉네임입니다. (2~10 글자)"),
				STM.I.Trans("랭킹에 등록할 닉네임 설정"), false, true);
			yield break;
		}

		if (NickNameChecker.badNameCheck(_nick))
		{
			STM.I.PopupText(this, GameObject.Find("popupparent").transform, "CallBack", "ok_닉네임변경_요청",
				"닉네임 설정", STM.I.Trans("금지된 단어를 사용한 닉네임입니다."),
				STM.I.Trans("랭킹에 등록할 닉네임 설정"), false, true);
			yield break;
		}

		var _sander = new ScriptNet();
		var _result = new Net_ST.QueueObj();
		Net_ST.I.Call_PrivateValSet(_sander, "nick", _nick);
		yield return StartCoroutine(Net_ST.I.Receive_Coroutine(_sander, _result));

		if (_result.IsError != Net_ST.QueueObj.ERROR_STATE.OK)
		{
			Debug.LogError("네트워크 에러 Check_PrivateVal_FOR_TEST: " + _result.m_netType + "[" + _result.m_msg_sand + "]");
			STM.I.Default_Event(this, GameObject.Find("popupparent").transform, _result.m_netType, _result.m_msg_receive);
			yield break;
		}

		STD.I.m_myNick = _nick;
		Debug.Log("변경한 닉네임 : " + _nick);

		var _data = new Dictionary<string, string>();
		_data.Add("nick", STD.I.m_myNick);

		// Reads the stored nick back for logging, then shows the ranking that popupranking
		// deferred until a nick existed.
		StartCoroutine(Net_ST.I.OFF_Load(_data, () =>
		{
			var _str = "[닉네임이 제대로 저장되었나, 확인해보세요]";
			foreach (var _key in _data.Keys)
			{
				_str += "  [" + _key + ":" + _data[_key] + "]";
			}
			Debug.LogWarning(_str);

			popupranking();
		}));
	}

	/// <summary>
	/// Pauses the game and the continue UI while a rewarded video plays behind a loading popup.
	/// Only a successful view continues the game; both outcomes unpause and remove the loading
	/// popup.
	/// </summary>
	public void Show_VideoAd()
	{
		GameObject _loading = STM.I.PopupLoading(transform);

		Debug.Log("OnRewardVideoAdButtonClicked");
		Amazing_STM.Instance.isPause = true;
		con.pause = true;
		StartCoroutine(G.Ads.RewardAd.ProcessShow(
			isSuccess =>
			{
				if (isSuccess.IsSuccess)
				{
					Amazing_STM.Instance.isPause = false;
					con.pause = false;
					ContinueReset();
				}
				else
                {
					Amazing_STM.Instance.isPause = false;
					con.pause = false;
				}
					
				Destroy(_loading);
			}, "Continue_동영상 광고"));
	}

	//팝업 만들기
	GameObject Make_Popup(GameObject _Prefab)
	{
		var _pop = Instantiate(_Prefab);
		_pop.SetActive(true);
		_pop.transform.parent = GameObject.Find("popupparent").transform;
		_pop.transform.localScale = Vector3.one;
		_pop.transform.localPosition = new Vector3(0f, 0f, -1f);

		// Depth 10 above the popup parent panel draws the new popup over the existing UI.
		_pop.GetComponent<UIPanel>().depth = GameObject.Find("popupparent").GetComponent<UIPanel>().depth + 10;

		if (_pop.GetComponent<ScriptPopupMultiRanking>())
		{
			_pop.GetComponent<ScriptPopupMultiRanking>().Init(true);
		}

		return _pop;
	}

	/// <summary>
	/// Without a nickname it first runs the nickname prompt, whose success path calls this again.
	/// Otherwise it opens the ranking popup layered 10 above the Canvas panel.
	/// </summary>
	public void popupranking()
	{
		if (string.IsNullOrEmpty(STD.I.m_myNick))
		{
			CallBack("ok_닉네임변경_입력");
		}
		else
		{
			GameObject _pop = Instantiate(rankui);
			_pop.SetActive(true);
			_pop.transform.parent = GameObject.Find("popupparent").transform;
			_pop.transform.localScale = Vector3.one;
			_pop.transform.localPosition = new Vector3(0f, 0f, -1f);

			_pop.GetComponent<UIPanel>().depth = GameObject.Find("Canvas").GetComponent<UIPanel>().depth + 10;

			if (_pop.GetComponent<ScriptPopupMultiRanking>())
			{
				_pop.GetComponent<ScriptPopupMultiRanking>().Init(true);
			}
		}
	}

	/// <summary>
	/// Resets the continue count and star cost in the global state before reloading the game scene,
	/// so the new run starts fresh.
	/// </summary>
	public void RestartGame()
	{
		Amazing_STM.Instance.m_nContinueCount = GOROCKET_Defines.nMaxContinueCount;
		Amazing_STM.Instance.m_pStarCost = 0;
		SceneManager.LoadScene("GameScene");
		Amazing_STM.Instance.isPause = false;
		G.Ads.BannerAd.SetEnable(false);
	}

	public void GoHome()
	{
		Amazing_STM.Instance.m_nContinueCount = GOROCKET_Defines.nMaxContinueCount;
		Amazing_STM.Instance.GoHome();
		Amazing_STM.Instance.isPause = false;
	}

	public PlayerSkillState GetSkillState()
    {
        return ePlayerskillstate;
    }

	public void SetSkillState(PlayerSkillState pState)
    {
		ePlayerskillstate = pState;
    }

	public PlayerState GetPlayerState()
    {
		return ePlayerstate;
    }

	public void SetPlayerState(PlayerState pState)
    {
		ePlayerstate = pState;
    }

	public PlayerCollState GetPlayerCollState()
    {
		return ePlayerCollState;
    }

	public void SetPlayerCollState(PlayerCollState pState)
    {
		ePlayerCollState = pState;
    }

	public Vector3 GetPlayerLocalPosition()
    {
		return this.transform.localPosition;
    }

	public float GetAttackDamage()
    {
		return fAttackDmg;
    }

	/// <summary>
	/// Not clamped here. Update limits nHp to nMaxHp and animates the added icon on the next
	/// frames.
	/// </summary>
	public void HealHp(int nHeal)
    {
		nHp += nHeal;
    }

	/// <summary>
	/// Score frozen at death or fall, not the live height score.
	/// </summary>
	public int GetScore()
	{
		return (int)nEndScore;
	}

    public int GetCurScore()
    {
		return (int)nScore;
    }

	/// <summary>
	/// When the app goes to the background, opens the pause popup unless a popup is already open or
	/// the continue UI is paused for a video.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if (pause) {
			if (GameObject.Find ("popupparent").transform.childCount == 0) {
				if (!con.pause) {
					Popup_Stop_Activate ();
					G.Ads.BannerAd.SetEnable(false);
				}
			}
		}
	}

	/// <summary>
	/// Loads the weekly best. Empty or "0" means no record, so bBestBreak is latched and no banner
	/// appears. Otherwise a feed line is drawn at nBest*10 + 1000, for example y 3500 for a best of
	/// 250.
	/// </summary>
	public void SetFeedLine()
	{
		string Score_Week = string.Empty;
		var _score_data = new Dictionary<string, string> ();
		_score_data.Add ("score_week", "0");

		StartCoroutine (Net_ST.I.OFF_Load (_score_data, () => {
			Score_Week = _score_data ["score_week"];
			if (Score_Week == string.Empty) {
				nBest = 0;
				bBestBreak = true;
				scoreboard_best.text = "Best: " + nBest.ToString();
			} else if (Score_Week == "0") {
				nBest = 0;
				bBestBreak = true;
				scoreboard_best.text = "Best: " + nBest.ToString();
			} else {
				nBest = System.Convert.ToInt32(Score_Week);
				GameObject go;
				go = Instantiate (feed_line);
				go.transform.SetParent (GameObject.Find ("MonsterPool").transform);
				go.transform.localPosition = new Vector3(0,nBest * 10 + 1000);
				go.transform.localScale = new Vector3 (0.97f, 1.0f);
				scoreboard_best.text = "Best: " + nBest.ToString();
			}
		}));
	}

	/// <summary>
	/// Opens the pause popup, freezes the player Idle with no gravity or velocity, and cancels any
	/// running resume countdown. fStopT is reset to 2 s for the next resume.
	/// </summary>
	public void Popup_Stop_Activate()
	{
		GameObject go;

		go = Instantiate(popup_stop);
		go.transform.SetParent(GameObject.Find("popupparent").transform);
		go.transform.localPosition = new Vector3(0, 0);
		go.transform.localScale = Vector3.one;

		Amazing_STM.Instance.isPause = true;

		SetPlayerState(PlayerState.eIdle);
		Rgd.gravityScale = 0.0f;
		Rgd.velocity = Vector2.zero;
		if (bIsPauseStart)
        {
			bIsPauseStart = false;
        }
		if (stopT.activeSelf)
        {
			stopT.SetActive(false);
        }

		fStopT = 2.0f;
		DFSprite.m_isPause = true;
		isPauseActivate = true;
	}

	/// <summary>
	/// Unlike the pause popup, this also sets timeScale to 0, stopping physics and time-based
	/// effects entirely.
	/// </summary>
	public void Popup_UCC_Activate()
    {
		GameObject go;

		go = Instantiate(popup_ucc);
		go.transform.SetParent(GameObject.Find("popupparent").transform);
		go.transform.localPosition = new Vector3(0, 0);
		go.transform.localScale = Vector3.one;

		Amazing_STM.Instance.isPause = true;
		Time.timeScale = 0.0f;
	}

	//Player Dead
	void BrickDead()
	{
		nEndScore = nScore;//최종 점수
		Amazing_STM.Instance.SetStarCost(nEndScore/50);
        if (Amazing_STM.Instance.m_pStarCost == 0)
        {
			Amazing_STM.Instance.m_pStarCost = 1;
        }
		if(nEndScore >= 2000) {
			G.Platform.Game.SetAchievementComplete("Newbie");
		}
		if(nEndScore >= 5000) {
			G.Platform.Game.SetAchievementComplete("Skilled");
		}
		if(nEndScore >= 10000) {
			G.Platform.Game.SetAchievementComplete("Elite");
		}
		if(nEndScore >= 30000) {
			G.Platform.Game.SetAchievementComplete("Master");
		}
		Rgd.gravityScale = 0.0f;

		var _gem = new Dictionary<string, string> ();
		_gem.Add ("gem", "0");
		_gem ["gem"] = Net_ST.I.INVEN_GEM.ToString ();
		StartCoroutine (Net_ST.I.OFF_Save (_gem, () => {
			var _str = "[SET]";
			foreach (var _key in _gem.Keys)
			{
				_str += "  [" + _key + ":" + _gem[_key] + "]";
			}
			Debug.LogWarning(_str);
		}));

		SpawnBrick spawnBrick = GameObject.Find("Spawn").GetComponent<SpawnBrick>();

		string Score_Week = string.Empty;
		string Score_Best = string.Empty;

		var _score_data = new Dictionary<string, string> ();
		_score_data.Add ("score_week", "0");
		_score_data.Add ("score_best", "0");

		StartCoroutine (Net_ST.I.OFF_Load (_score_data, () => {
			Score_Week = _score_data ["score_week"];
			Score_Best = _score_data ["score_best"];
			// No weekly score stored: always save this run as the week score, and as the best if
			// none exists or it is beaten. A new best is also reported to the leaderboard.
			if (Score_Week == string.Empty)
            {
				_score_data ["score_week"] = nEndScore.ToString ();

				if (Score_Best == string.Empty) {
					_score_data ["score_best"] = nEndScore.ToString ();
					OnLeaderBoardScoreButtonClicked(nEndScore);
				} else {
					if (System.Convert.ToInt32 (Score_Best) < (int)nEndScore) {
						_score_data ["score_best"] = nEndScore.ToString ();
                        OnLeaderBoardScoreButtonClicked(nEndScore);
					} else {
						// Dropping the key makes the save write only the weekly score and leave
						// the stored best untouched.
						_score_data.Remove ("score_best");	// week만 저장하면 됨
					}	
				}
				StartCoroutine (Net_ST.I.OFF_Save (_score_data, () => {
					var _str = "[SET]";
					foreach (var _key in _score_data.Keys)
					{
						_str += "  [" + _key + ":" + _score_data[_key] + "]";
					}
					Debug.LogWarning(_str);
				}));
			} else {
				// 업데이트, 최고기록 경신시
				D_Int32 _ScoreWeek = 0;
				D_Int32 _ScoreBest = 0;
				_ScoreWeek = System.Convert.ToInt32 (Score_Week);
				_ScoreBest = System.Convert.ToInt32 (Score_Best);
				// With a weekly score stored, nothing is saved unless this run beats it, and the
				// best is written only when that is beaten too.
				if (_ScoreWeek < nEndScore) {
					_score_data ["score_week"] = nEndScore.ToString ();

					if (_ScoreBest < nEndScore) {
						_score_data ["score_best"] = nEndScore.ToString ();
						OnLeaderBoardScoreButtonClicked (nEndScore);
					} else {
						_score_data.Remove ("score_best");
					}
					StartCoroutine (Net_ST.I.OFF_Save (_score_data, () => {
						var _str = "[SET]";
						foreach (var _key in _score_data.Keys)
						{
							_str += "  [" + _key + ":" + _score_data[_key] + "]";
						}
						Debug.LogWarning(_str);
					}));
				}
			}
			var _str1 = "[GET]";
			foreach (var _key in _score_data.Keys)
			{
				_str1 += "  [" + _key + ":" + _score_data[_key] + "]";
			}
			Debug.LogWarning(_str1);
		}));

		bIsContinue = true;
		bIsShake = true;
	}

	//OnTouch이벤트
	void TouchMove(Vector2 mousePos)
    {
		if (GetPlayerCollState() != PlayerCollState.eRColled)
        {
			// Screen.width / 2 is integer division, so on a 1080-pixel screen the split is at x
			// 540.
			if (mousePos.x > (Screen.width / 2))//터치 상대 좌표 구하기
            {
				if (GetPlayerState() == PlayerState.eIdle)
				{
					SetPlayerState(PlayerState.eActive);
				}

				if (GetPlayerCollState() == PlayerCollState.eLColled)
				{
					SetPlayerCollState(PlayerCollState.ecollidle);
				}

				Rgd.velocity = Vector3.zero;
				Rgd.AddForce(new Vector3(fDodgePwr, fJumpPwr, 0), ForceMode2D.Impulse);

				if (GetSkillState() != PlayerSkillState.eSkillUse && GetSkillState() != PlayerSkillState.eSkillRefuse)
				{
					DFSprite.SetAnimation(m_nAnir);
				}
				SoundManager.instance.PlayAudio("Jump");
			}
		}

		if (GetPlayerCollState() != PlayerCollState.eLColled)
        {
			if (mousePos.x < (Screen.width / 2))
			{
				if (GetPlayerState() == PlayerState.eIdle)
				{
					SetPlayerState(PlayerState.eActive);
				}
				if (GetPlayerCollState() == PlayerCollState.eRColled)
				{
					SetPlayerCollState(PlayerCollState.ecollidle);
				}

				Rgd.velocity = Vector3.zero;
				Rgd.AddForce(new Vector3(-fDodgePwr, fJumpPwr, 0), ForceMode2D.Impulse);
				if (GetSkillState() != PlayerSkillState.eSkillUse && GetSkillState() != PlayerSkillState.eSkillRefuse)
				{
					DFSprite.SetAnimation(m_nAnil);
				}
				SoundManager.instance.PlayAudio("Jump");
			}
		} 
    }

	//Trigger
	void OnTriggerEnter2D(Collider2D collision)
    {
		
		// Tiles and meteors cost one life and start the 2 s attacked state. The state checks give
		// invulnerability during that window, during skills and after death.
		if (collision.gameObject.tag=="ShrtTile" || collision.gameObject.tag == "Meteor")
        {
			if (GetPlayerState() != PlayerState.eDead && GetSkillState() != PlayerSkillState.eSkillUse 
                && GetSkillState() != PlayerSkillState.eSkillRefuse
				&& GetPlayerState() != PlayerState.eAttacked
				&& GetPlayerState() != PlayerState.eDead)
			{
				bIsShake = true;
				nHp--;
				SetPlayerState(PlayerState.eAttacked);
				SoundManager.instance.PlayAudio("Dead");
			}
		}

		// Feed lines vanish on contact, so passing the best line removes it.
		if(collision.tag == "feedline")
        {
			Destroy(collision.gameObject);
        }

		if (collision.gameObject.tag == "YellowLine" && GetPlayerState() != PlayerState.eDead)
		{
		}

		if(collision.tag == "HpPack" && GetPlayerState() != PlayerState.eDead)
        {
		}

		//몬스터
		if (collision.gameObject.tag == "Obstacle" && GetSkillState() != PlayerSkillState.eSkillUse && GetSkillState() != PlayerSkillState.eSkillRefuse
			&& GetPlayerState() != PlayerState.eAttacked
			&& GetPlayerState() != PlayerState.eDead)
		{
			bIsShake = true;
			SetPlayerState(PlayerState.eAttacked);
			nHp--;
			SoundManager.instance.PlayAudio("Dead");
		}

		if (GetSkillState() != PlayerSkillState.eSkillUse && GetSkillState() != PlayerSkillState.eSkillRefuse
			 && GetSkillState() != PlayerSkillState.eSkillEnd
			 && GetPlayerState() != PlayerState.eAttacked && GetPlayerState() != PlayerState.eAttacked
			 && GetPlayerState() != PlayerState.eDead)
        {
        }

		if(collision.tag == "gem")
        {
			// Each gem pickup adds 1 to the inventory. BrickDead and ContinueGame save that count.
			Net_ST.I.INVEN_GEM += 1;
        }
	}

	//Collision
	void OnCollisionEnter2D(Collision2D collision)
    {
		// Wall contact sets the wall state used by sliding and jump refusal.
		if (collision.gameObject.tag == "RightWall")
        {
			SetPlayerCollState(PlayerCollState.eRColled);
			Debug.Log("R");
        }
		if(collision.gameObject.tag == "LeftWall")
        {
			SetPlayerCollState(PlayerCollState.eLColled);
			Debug.Log("L");
        }
		if (GetPlayerState() != PlayerState.eDead && GetPlayerState() != PlayerState.eAttacked)
		{
            // Dead lines push the player away (down if the line is above, up if below) and cost
            // one life. Unlike trigger damage, this check ignores the skill states.
            if (collision.gameObject.tag == "DeadLine1" || collision.gameObject.tag == "DeadLine2")
            {
                Rgd.velocity = Vector3.zero;
                if (collision.gameObject.transform.position.y > this.transform.position.y)
                {
                    Rgd.AddForce(new Vector2(0, -1), ForceMode2D.Impulse);
                }
                else
                {
                    Rgd.AddForce(new Vector2(0, 1), ForceMode2D.Impulse);
                }
				nHp--;
				SetPlayerState(PlayerState.eAttacked);
                Debug.Log("laz");
            }
        }

		// Black lines only push the player down and never cost a life.
		if (collision.gameObject.tag == "BlackLine" && GetPlayerState() != PlayerState.eDead)
        {
			Rgd.AddForce(new Vector2(0, -1), ForceMode2D.Impulse);
			Debug.Log("laz");
		}

		//startpad밟았을 경우
		if (GetPlayerState() == PlayerState.eActive && collision.gameObject.tag == "LaunchPad")
        {
			// Touching the launch pad while active costs two lives, all of them from full health.
			nHp -= 2;
        }
	}
	//Collision Exit
	void OnCollisionExit2D(Collision2D collision)
    {
		if (collision.gameObject.tag == "RightWall")
        {
			SetPlayerCollState(PlayerCollState.ecollidle);
			Debug.Log("R");
		}
		if (collision.gameObject.tag == "LeftWall")
        {
			SetPlayerCollState(PlayerCollState.ecollidle);
			Debug.Log("L");
		}
	}

	/// <summary>
	/// Reports the score to the platform leaderboard. BrickDead calls it only when the stored best
	/// is beaten.
	/// </summary>
	public void OnLeaderBoardScoreButtonClicked(int score)
	{
		Debug.Log("OnAddLeaderBoardScoreButtonClicked");
		G.Platform.Game.ReportLeaderboardScore("Player score", score);
	}
}
