/*
 * Runs the options popup. It toggles the BGM, SFX and notification flags held on STD.I and mirrors
 * each flag through the "On" and "Off" children of its group. It also opens the language, flag and
 * tutorial sub-popups, builds a support mail, and links a Facebook account through a coroutine
 * plus a server call. Results and confirmations return through CallBack as pipe-separated strings.
 * The popup uses the same CREATED, READY_TOUCH, CLOSE_ANI, CLOSED lifecycle as the other popups,
 * and accepts the back key only in READY_TOUCH.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScriptPopupOption : MonoBehaviour, MonoBehaviour_Event
{
	public enum UI_STATE
	{
		CREATED,
		READY_TOUCH,
		CLOSE_ANI,
		CLOSED,
	}

	public UI_STATE m_UI_SATATE = UI_STATE.CREATED;

	public UILabel m_Label_title = null;
	public UILabel m_Label_version = null;

	public GameObject m_sprite_shadow = null;
	public GameObject m_group_BGM = null;
	public GameObject m_group_SFX = null;
	public GameObject m_group_NOTI = null;
	public GameObject m_PopupTutorial = null;
	public GameObject m_PopupLanguage = null;
	public GameObject m_PopupFlag = null;
	public UISprite m_Flag = null;
	public string m_support_mail = "dev@studio.example";

	/// <summary>
	/// Picks the support address by publisher type. Any type without its own case falls to the
	/// default address.
	/// </summary>
	private string GetSupportMail()
	{
		switch (G.BuildSettings.PublisherType)
		{
			case PublisherType.Garrono : return "cs@publisher-one.example";
			case PublisherType.Lanlarel : return "cs@publisher-one.example";
			case PublisherType.Beltenex : return "Casualcs@publisher-two.example";
			case PublisherType.Beltenexmolpay : return "casualcs@publisher-two.example";
			default : return "cs@publisher-one.example";
		}
	}

	// Use this for initialization
	void Start () 
	{
		m_UI_SATATE = UI_STATE.CREATED;
		// Syncs the On/Off indicators with the stored flags before the first frame.
		ResetState ();

		// iOS shows the Apple app version and every other platform shows the Google one. The label
		// reads as "Ver.<app version> (sv.<server version>)".
		switch(Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
				m_Label_version.text = "Ver." + G.BuildSettings.ApkVersion_APPLE.ToString() + " (sv." + STD.I.m_server_app_ver + ")";
				break;
			default:
				m_Label_version.text = "Ver." + G.BuildSettings.ApkVersion_GOOGLE.ToString() + " (sv." + STD.I.m_server_app_ver + ")";
				break;
		}

        m_support_mail = "dev@studio.example";
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (m_UI_SATATE)
		{
		case UI_STATE.CREATED:
			if (m_sprite_shadow.GetComponent<TweenAlpha> ().isActiveAndEnabled == false)
			{
				m_UI_SATATE = UI_STATE.READY_TOUCH;
			}
			break;
		case UI_STATE.READY_TOUCH:
			break;
		}
		
		if (m_UI_SATATE == UI_STATE.READY_TOUCH)
		{
			if ( STM.I.Is_PRESS_BACK(this) )		Close();
		}
	}

	public void Event(MSG_TYPE _msg_type, MSG_paser _msg)
	{

	}

	public void CallBack(string _type)
	{
		Debug.Log ("CallBack: " + _type);
		// Only the text before the first '|' selects the case, and unknown keys are ignored.
		switch (_type.Split('|')[0])
		{
		case "ok_소셜_연동실패":
			STM.I.PopupOk(this, this.transform, "연결 실패", "소셜 연동에 실패했습니다.");
			break;
		case "ok_소셜_연동실패_GameCenter":
			STM.I.PopupOk(this, this.transform, "연결 실패", "Game Center 로그인을 해주세요.");
			break;
		case "ok_소셜로_재그인":
			// The current account is reset and logged out before the new social type and id are
			// saved, and then MainScene reloads. The return string must carry two more fields:
			// "key|facebook|123" gives type "facebook" and id "123". Fewer fields throw an index
			// exception.
			Net_ST.I.ACCOUNT_Init ();
			Net_ST.I.Call_Logout (this);

			string _S_type = _type.Split ('|')[1];
			string _S_id = _type.Split ('|')[2];
			Net_ST.I.SAVETEXT ("SOCIAL_TYPE", _S_type);
			Net_ST.I.SAVETEXT ("SOCIAL_ID", _S_id);
			SceneManager.LoadScene ("MainScene");
			break;
		}
	}

	public void Button_GoHome()
	{
		SceneManager.LoadScene ("MainScene");
	}

	public void Button_BGM()
	{
		STD.I.OPTION_BGM = !STD.I.OPTION_BGM;
		// Refreshes the On/Off children after each toggle so the display matches the new flag.
		ResetState();
	}

	public void Button_FX()
	{
		STD.I.OPTION_FX = !STD.I.OPTION_FX;
		ResetState();
	}

	public void Button_NOTI()
	{
		STD.I.OPTION_NOTI = !STD.I.OPTION_NOTI;
		ResetState();
	}

	public void Button_Language()
	{
		Make_Popup(m_PopupLanguage);
	}

	public void Button_Flag()
	{
		Make_Popup(m_PopupFlag);
	}

	public void Button_Support()
	{
		string subject = string.Empty;
		string body = string.Empty;
		string _UID = Net_ST.I.LOADTEXT("LOGIN_UID", string.Empty);
		// Without a saved login UID, the saved social type and id are used instead, joined by " -
		// ".
		if (string.IsNullOrEmpty(_UID))
		{
			 _UID = Net_ST.I.LOADTEXT("SOCIAL_TYPE", string.Empty) + " - " + Net_ST.I.LOADTEXT("SOCIAL_ID", string.Empty);
		}
		// A Korean system language gets the Korean template, and everything else gets the English
		// one. On Android both templates add a line asking for a payment receipt number.
		if (Application.systemLanguage == SystemLanguage.Korean)
		{
			subject = EscapeURL("버그 리포트 / 기타 문의사항");
			body = EscapeURL(
					"________\n\n" +
					"유저 ID : " + _UID + "\n\n" +
					"유저 정보: 유저 닉네임 / 이용 국가\n\n" +
					"Device Model : " + SystemInfo.deviceModel + "\n\n" +
					"Device OS : " + SystemInfo.operatingSystem + "\n\n" +
					(Application.platform == RuntimePlatform.Android ? "결제 문제: 구글 결제 영수증 번호를 적어주세요.\n\n" : string.Empty) +
					"요청 사항: \n\n" +
					"________" );
		}
		else
		{
			subject = EscapeURL ("Bug report / Other inquiry");
			body = EscapeURL (
				"________\n\n" +
				"※ Contents in only English writing\n\n" +
				"User ID : " + _UID + "\n\n" +
				"User info: Nickname  / country \n\n" +
				"Device Model : " + SystemInfo.deviceModel + "\n\n" +
				"Device OS : " + SystemInfo.operatingSystem + "\n\n" +
				(Application.platform == RuntimePlatform.Android ? "Payment issue: Attach a google wallet receipt number.\n\n" : string.Empty) +
				"Requests : \n\n" +
				"________");
		}
		Application.OpenURL ("mailto:" + GetSupportMail() + "?subject=" + subject + "&body=" + body);
	}

	public void Button_Tutorial()
	{
		Make_Popup(m_PopupTutorial);
	}

	public void Button_Social()
	{
		StartCoroutine (Check_Social ());
	}

	IEnumerator Check_Social()
	{
		string _s_type = "facebook";
		string _s_id = string.Empty;

		// Authentication is attempted only on Android, iPhone and the Windows editor. On other
		// platforms, or if authentication fails, the second IsAuth check is false and the
		// coroutine ends with nothing linked.
		if (!G.Platform.IsAuth ((ServiceType.Facebook))) {
			switch (Application.platform) {
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
			case RuntimePlatform.WindowsEditor:
				yield return StartCoroutine (ProcessStartAuth (ServiceType.Facebook, result => {
					Debug.Log ("페북 로그인:" + result.IsSuccess);
				}));
				break;
			}
		}

		if (G.Platform.IsAuth (ServiceType.Facebook)) {
			SocialInfo _info = new SocialInfo ();
			yield return StartCoroutine (G.Platform.ProcessGetSocialInfo (ServiceType.Facebook, _info));
			_s_id = _info.Id;
			if ( Debug.isDebugBuild )		STM.I.ShowToast ("페북아이디 : " + _s_id, "");
			// An empty social id is reported as a link failure before any server call is made.
			if ( string.IsNullOrEmpty (_s_id) ) {
				CallBack("ok_소셜_연동실패");
				yield break;
			}

			Net_ST.QueueObj _result = new Net_ST.QueueObj ();
			ScriptNet _sander = new ScriptNet ();
			Net_ST.I.Call_SocialLink (_sander, _s_type, _s_id, false);
			yield return StartCoroutine (Net_ST.I.Receive_Coroutine (_sander, _result));
			if (_result.IsError != Net_ST.QueueObj.ERROR_STATE.OK) {
				// If the id is already in use, the server error becomes a Yes/No prompt. Its
				// return string "key|type|id" routes back into CallBack's re-login case. Any other
				// error goes to the shared default handler.
				if (_result.m_netType == MSG_TYPE.SERVER_MSG_ALREADY_USE_VAL) {
					STM.I.PopupYesNo (this, this.transform, "사용중인 소셜아이디", "연결된 계정을 불러올까요?\n주의:현재 진행중인 게임은 소실됩니다.", "CallBack", "ok_소셜로_재그인|" + _s_type + "|" + _s_id);
				} else {
					Debug.LogError ("네트워크 에러 Check_Social: " + _result.m_netType + "[" + _result.m_msg_sand + "]");
					STM.I.Default_Event (this, this.transform, _result.m_netType, _result.m_msg_receive);
				}
				yield break;
			}
			string _text = _result.m_msg_receive.NextToken ();
			// The social type and id are stored only when the reply's first token is "ok".
			if (_text == "ok") {
				Net_ST.I.SAVETEXT ("SOCIAL_TYPE", _s_type);
				Net_ST.I.SAVETEXT ("SOCIAL_ID", _s_id);
				STM.I.PopupOk (this, this.transform, "연결 성공", "소셜 계정이 등록되었습니다.");
			} else {
				CallBack("ok_소셜_연동실패");
			}
		}
	}

	IEnumerator ProcessStartAuth (ServiceType serviceType, System.Action<AuthResult> completeAction = null)
	{
		var authResult = new AuthResult ();
		yield return StartCoroutine (G.Platform.ProcessAuth (serviceType, authResult));
		// The completion action runs before the failure popups, whatever the result. A Game Center
		// failure gets its own message.
		if (completeAction != null) {
			completeAction (authResult);
		}
		if (!(authResult.IsSuccess)) {
			if (authResult.IsGameCenterFail) {
				CallBack ("ok_소셜_연동실패_GameCenter");
			} else {
				CallBack ("ok_소셜_연동실패");
			}
		}
	}

	string EscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	GameObject Make_Popup(GameObject _Prefab)
	{
		GameObject _NewObj = Instantiate(_Prefab);
		_NewObj.SetActive(true);
		_NewObj.transform.parent = this.transform;
		_NewObj.transform.localScale = this.transform.localScale;
		_NewObj.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		// The prefab must have a UIPanel. Its depth goes 10 above this panel's, so a parent at
		// depth 5 yields 15, and the z of -1 places it in front.
		_NewObj.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth + 10;
		return _NewObj;
	}

	void ResetState()
	{
		// Each group needs children named "On" and "Off", and exactly one of them is active.
		m_group_BGM.transform.Find ("On").gameObject.SetActive (STD.I.OPTION_BGM);
		m_group_BGM.transform.Find ("Off").gameObject.SetActive (!STD.I.OPTION_BGM);

		m_group_SFX.transform.Find ("On").gameObject.SetActive (STD.I.OPTION_FX);
		m_group_SFX.transform.Find ("Off").gameObject.SetActive (!STD.I.OPTION_FX);

		m_group_NOTI.transform.Find ("On").gameObject.SetActive (STD.I.OPTION_NOTI);
		m_group_NOTI.transform.Find ("Off").gameObject.SetActive (!STD.I.OPTION_NOTI);
	}

	public void Close()
	{
		// Ignored unless the popup is in READY_TOUCH, so the closing tween starts only once.
		if (m_UI_SATATE != UI_STATE.READY_TOUCH)		return;
		m_UI_SATATE = UI_STATE.CLOSE_ANI;

		GetComponent<UIPlayTween> ().Play (true);
		Debug.Log ("옵션 닫기 요청");
	}

	public void Closed()
	{
		// The object is destroyed only once the shadow's alpha is below 0.1. Otherwise the state
		// stays CLOSE_ANI.
		if (m_sprite_shadow.GetComponent<UISprite> ().alpha < 0.1f)
		{
			m_UI_SATATE = UI_STATE.CLOSED;
			Destroy (this.gameObject);
		}
	}
}
