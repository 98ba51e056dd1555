/*
 * A popup that accepts input only after its shadow fade-in ends, then opens the platform
 * achievements or leaderboard UI, signing in first if needed. A failed sign-in is routed through
 * CallBack to an error popup, with a separate message for Game Center. Close plays the closing
 * tween, and Closed destroys the object once the shadow is nearly transparent.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using LitJson;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class ScriptPopupSocial : MonoBehaviour, MonoBehaviour_Event
{

	public enum UI_STATE
	{
		CREATED,
		READY_TOUCH,
		CLOSE_ANI,
		CLOSED
	};
	/// <summary>
	/// Moves CREATED to READY_TOUCH in Update, to CLOSE_ANI in Close and to CLOSED in Closed.
	/// </summary>
	public UI_STATE m_UI_SATATE = UI_STATE.CREATED;

	public GameObject m_sprite_shadow;

	// Use this for initialization
	void Start ()
	{
		m_UI_SATATE = UI_STATE.CREATED;
	}
	
	// Update is called once per frame
	void Update ()
	{

		switch (m_UI_SATATE)
		{
		case UI_STATE.CREATED:
			// The fade-in is taken as finished once the shadow's TweenAlpha is no longer active
			// and enabled; until then touches and the back key are ignored.
			if (!m_sprite_shadow.GetComponent <TweenAlpha> ().isActiveAndEnabled) {
				m_UI_SATATE = UI_STATE.READY_TOUCH;
			}
			break;
		case UI_STATE.READY_TOUCH:
			break;
		}

		if (m_UI_SATATE == UI_STATE.READY_TOUCH && STM.I.Is_PRESS_BACK (this)) {
			Close ();
		}
	}

	public void Event (MSG_TYPE _msg_type, MSG_paser _msg)
	{
	}

	//---
	public void CallBack(string _type)
	{
		Debug.Log ("CallBack: " + _type);

		// Only the part before the first '|' picks the case, so "ok_소셜_연동실패|x" still matches;
		// unknown keys do nothing.
		string[] _cs = _type.Split (new char[]{ '|' });

		switch (_cs [0]) {
	
		case  "ok_소셜_연동실패":
			STM.I.PopupOk (this, transform, "연결 실패", "소셜 연동에 실패했습니다.", null, null);
			break;
		case "ok_소셜_연동실패_GameCenter":
			STM.I.PopupOk (this, transform, "연결 실패", "Game Center 로그인을 해주세요.", null, null);
			break;
		}
	}

	#region 소셜 연동
	IEnumerator ProcessStartAuth(ServiceType serviceType, Action<AuthResult> completeAction = null)
	{
		AuthResult authResult = new AuthResult();
		yield return StartCoroutine( G.Platform.ProcessAuth(serviceType, authResult) );

		// Runs for success and failure alike, before any failure popup.
		if(completeAction != null) { completeAction(authResult); }

		if(authResult.IsSuccess == false)
		{
			if(authResult.IsGameCenterFail)
			{
				// 게임센터의 연동이 실패했습니다.
				// 게임센터 로그인을 해주세요, 라는 Popup을 띄워준다.
				CallBack("ok_소셜_연동실패_GameCenter");
			}
			else
			{
				// 그 외 기타 알 수 없는 이유로 실패했습니다. 팝업을 띄워준다.
				CallBack("ok_소셜_연동실패");
			}
		}
	}
	#endregion



	public void Show_Achievement()
	{
		Debug.Log ("업적창 호출");
		if(G.Platform.IsAuth(G.Platform.GameType) == true)
		{
			G.Platform.Game.ShowAchievementsUi(null);
		}
		else
		{
			// Not signed in: authenticate first and show achievements only on success; the failure
			// popup comes from ProcessStartAuth.
			StartCoroutine(
				ProcessStartAuth(G.Platform.GameType, (result) =>
					{
						Debug.Log(G.Platform.GameType.ToString() + " 로그인:" + result.IsSuccess);
						if(result.IsSuccess)
						{
							G.Platform.Game.ShowAchievementsUi(null);
							// 연동 성공 이후 업적창을 띄움
						}
					}));
		}
	}
	public void Show_Leaderboard()
	{
		Debug.Log ("리더보드창 호출");
		if(G.Platform.IsAuth(G.Platform.GameType) == true)
		{
			G.Platform.Game.ShowLeaderboardUi("Player score", null);
		}
		else
		{
			StartCoroutine(
				ProcessStartAuth(G.Platform.GameType, (result) =>
					{
						Debug.Log(G.Platform.GameType.ToString() + " 로그인:" + result.IsSuccess);
						if(result.IsSuccess)
						{
							G.Platform.Game.ShowLeaderboardUi("Player score", null);
							// 연동 성공 이후 리더보드창을 띄움
						}
					}));
		}
	}



	public void Close()
	{
		// Blocks closing during fade-in and repeated closes.
		if (m_UI_SATATE != UI_STATE.READY_TOUCH) {
			return;
		}
		m_UI_SATATE = UI_STATE.CLOSE_ANI;
		GetComponent <UIPlayTween> ().Play (true);
		Debug.Log ("옵션 닫기 요청");
	}
	public void Closed()
	{
		// Calls made while the shadow is still visible are ignored.
		if (m_sprite_shadow.GetComponent <UISprite> ().alpha < 0.1f) {
			m_UI_SATATE = UI_STATE.CLOSED;
			Destroy (gameObject);
		}
	}
}
