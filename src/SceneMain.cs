/*
 * Drives the main menu scene as a step machine held in m_UI_SATATE. The steps run from policy
 * consent through the notice banner, social or device login, account join, social linking and the
 * recommended-game and attendance popups, ending at READY_TOUCH, where the menu buttons open
 * popups. Update advances the machine each frame but pauses while m_PopupParent has any child.
 * Each Show_ step uses a VIEW_STATE flag in STD.I that goes NONE, then SHOWING while its popup is
 * up, then OPENED once CallBack receives the popup's token, and the next Update then moves on.
 * Login, linking and nickname work run as coroutines that send through Net_ST, wait on
 * Receive_Coroutine and call SetState with the outcome, while popup results arrive as
 * "token|payload" strings in CallBack and server pushes arrive in Event.
 */
using LitJson;
using Mopsicus.InfiniteScroll;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements MonoBehaviour_Event so Net_ST can deliver server messages to Event; Start hands this
/// instance to Connect and Regist_AlertForm.
/// </summary>
public class SceneMain : MonoBehaviour, MonoBehaviour_Event
{
    /// <summary>
    /// Current step of the menu flow. Update compares it by order (greater than CHECK_POLICY, less
    /// than READY_TOUCH), so the enum's declaration order is part of the logic and any new step
    /// must be placed with that in mind.
    /// </summary>
    public UI_STATE m_UI_SATATE;
    public enum UI_STATE
    { CREATED, CHECK_POLICY, CHECK_NOTICE, CHECK_LOGIN_SOCIAL, CHECK_JOIN, CHECK_LOGIN, CHECK_SOCIAL, CHECK_OTHRTGAME, CHECK_ATTENDANCE, CHECK_RANKREWARD, READY_TOUCH }

    // Prefab
    public GameObject m_PopupParent;
    /// <summary>
    /// Popup prefabs; Make_Popup clones one under m_PopupParent, and each public Show_ method picks
    /// its own.
    /// </summary>
    public GameObject m_PopupAttendance;
    public GameObject m_PopupInven;
    public GameObject m_PopupShop;
    public GameObject m_PopupCoupon;
    public GameObject m_PopupGacha;
    public GameObject m_PopupRanking;
    public GameObject m_PopupLeaveAccount;
    public GameObject m_PopupMail;
    public GameObject m_PopupBigBanner;
    public GameObject m_PopupOption;
    public GameObject m_PopupPolicy;
    public GameObject m_PopupTutorial;
    public GameObject m_PopupFiveStar;
    public GameObject m_PopupSocial;
    public GameObject m_PopupCharater;

    public GameObject m_Eyecatch;      // 임시 Eyecatch
    public GameObject m_MoneyPanel;
    public GameObject m_top_message;

    // Label
    public GUITexture m_flag;
    public UILabel m_nickname;
    public UILabel m_MailCount;//우편갯수 체크하는 라벨
    public UILabel m_stage_now;
    public UILabel m_rank_now;
    public GameObject m_Gem;



    public FbNativeAdCoverNgui FbNativeAdCover;
    /// <summary>
    /// Only one of these two buttons is active at a time; Click_Media shows the one whose page the
    /// next click will open.
    /// </summary>
    public GameObject m_Media_FB;
    public GameObject m_Media_YT;

    // RewardBox

    public AF_SPRITE_ANI m_RewardBox_Time;
    public AF_SPRITE_ANI m_RewardBox_Per;
    /// <summary>
    /// Last rank written to m_rank_now; starting at -1 makes the first Update rewrite the label
    /// unless PLAYING_RANK is itself -1.
    /// </summary>
    int m_rank = -1;

    void Start()
    {
        // Runs before any use of G in this class, such as G.Ads at the end of Start and G.Platform
        // in the login coroutines.
        G.Init();

        // Connects and makes this object the Event receiver; Update later watches IsConnect for
        // the moment the connection comes back.
        Net_ST.I.Connect(true, this);
        Net_ST.I.Regist_AlertForm(this);

        // Resets the policy flag so Show_Policy starts from NONE each time the scene loads.
        STD.I.m_isView_MainPolicy = VIEW_STATE.NONE;

        // CREATED lets the first Update call SetState(CHECK_POLICY).
        m_UI_SATATE = UI_STATE.CREATED;

        // The receiver has to exist before READY_TOUCH, which calls LoadMailList on it, and before
        // Show_Mail uses it.
        rankreceiver = gameObject.AddComponent<RankingEmailReceiver>();

        m_stage_now.text = STD.I.PLAYING_STAGE;

        STM.I.PopupEyecatch(m_PopupParent.transform, false);

        // With m_MEDIA still NONE this call only picks Facebook or YouTube at random and shows
        // that button; it opens no page.
        Click_Media();
        G.Ads.BannerAd.Start();
    }

    /// <summary>
    /// Handles messages pushed by Net_ST; any type not matched here goes to STM.I.Default_Event for
    /// the shared handling.
    /// </summary>
    public void Event(MSG_TYPE _msg_type, MSG_paser _msg)
    {
        switch (_msg_type)
        {
            case MSG_TYPE.MAIL_ADMIN:
                // Reply to the Call_MailAdmin sent from the suggestion popup; the first token "ok"
                // shows the success popup, any other token shows the failure popup.
                switch (_msg.NextToken())
                {
                    case "ok":
                        STM.I.PopupOk(this, m_PopupParent.transform, "문의메일 발송성공", "빠른시일내 답변 드리겠습니다.");
                        break;
                    default:
                        STM.I.PopupOk(this, m_PopupParent.transform, "메일발송 실패", "서버에 문의 메일이 설정되어있지 않습니다.");
                        break;
                }
                break;
            case MSG_TYPE.SERVER_ALERT:
                // Rewinds and replays the top banner tween so a new alert slides in even after the
                // previous one finished; the first token becomes the banner text.
                m_top_message.GetComponent<TweenPosition>().PlayForward();
                m_top_message.GetComponent<TweenPosition>().ResetToBeginning();
                m_top_message.GetComponent<TweenPosition>().Play(true);
                m_top_message.transform.Find("Label").GetComponent<UILabel>().text = _msg.NextToken();
                break;
            // These three types are kept away from Default_Event; Check_Login_Social and
            // Check_Social read NOT_FOUND_ID and ALREADY_USE_VAL from their own request results
            // instead.
            case MSG_TYPE.SERVER_MSG_NOT_FOUND_ID:
                break;
            case MSG_TYPE.SERVER_MSG_LOG_OUT_FIRST:
                break;
            case MSG_TYPE.SERVER_MSG_ALREADY_USE_VAL:
                break;
            default:
                STM.I.Default_Event(this, m_PopupParent.transform, _msg_type, _msg);
                break;
        }
    }

    // Callback

    public void CallBack(string _type)
    {
        // Popups report back with "token" or "token|payload"; the part before the first bar picks
        // the case, and text-input popups put the entered text after it.
        Debug.Log("CallBack: " + _type);

        if (string.IsNullOrEmpty(_type))
        {
            return;
        }

        string[] _params = _type.Split('|');

        switch (_params[0])
        {
            // Closing the recommended-game popup marks it OPENED, so Show_Othergame moves on to
            // CHECK_ATTENDANCE on the next Update.
            case "ok_추천게임창닫음":
                STD.I.m_isView_MainOthergame = VIEW_STATE.OPENED;
                break;

            case "ok_튜토리얼종료":
                Amazing_STM.Instance.StartGame();
                break;

            case "ok_게임종료":
                // The network connection is closed before the application quits.
                Net_ST.I.Exit();
                Application.Quit();
                break;

            case "ok_게임종료취소":
                break;

            case "ok_로고로이동":
                // Reloads MainScene; the social-login failure popup uses this token to restart the
                // whole flow.
                UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
                break;

            case "ok_탈퇴한다":
                // Forced open with _isMust, so it appears even while m_PopupParent still has
                // children.
                Make_Popup(m_PopupLeaveAccount, true);
                break;

            case "ok_문의한다":
                break;

            case "ok_건의한다":
                {
                    // Everything after the first bar is the message, later bars included:
                    // "ok_건의한다|a|b" yields "a|b". The server's answer arrives in Event as
                    // MAIL_ADMIN.
                    string Letter = _type.Substring(_type.IndexOf('|') + 1);
                    Debug.Log("내용전달 : " + Letter);
                    Net_ST.I.Call_MailAdmin(this, "건의합니다", Letter, "신고");
                }
                break;
            case "ok_닉네임변경_입력":
                // Opens the nickname text popup whose confirm token is ok_닉네임변경_요청, handled in the
                // next case.
                STM.I.PopupText(this, m_PopupParent.transform, "CallBack", "ok_닉네임변경_요청", "닉네임 설정", string.Empty, STM.I.Trans("랭킹에 등록할 닉네임 설정"), false, false);
                break;
            case "ok_닉네임변경_요청":
                // Same payload rule as the suggestion case; Call_NickChange does the length and
                // word checks and reopens this popup when it rejects the name.
                string NewName = _type.Substring(_type.IndexOf('|') + 1);
                StartCoroutine(Call_NickChange(NewName));
                break;

            case "ok_약관보기":
                // Sent by the OK button of the reject notice; putting the flag back to NONE lets
                // the policy popup appear again.
                STD.I.m_isView_MainPolicy = VIEW_STATE.NONE;
                break;

            case "ok_약관동의":
                // Accepting marks the policy OPENED and sets MAINMENU_POLICY, which Show_Policy
                // checks before showing the popup.
                STD.I.m_isView_MainPolicy = VIEW_STATE.OPENED;
                STD.I.MAINMENU_POLICY = true;
                break;

            case "ok_약관거부":
                // Rejecting shows a notice and leaves the flag at NONE; because Update waits while
                // any popup is open, CHECK_POLICY shows the policy popup again only after the
                // notice closes.
                STM.I.PopupOk(this, m_PopupParent.transform, "게임진행 안내", "약관 동의가 필요합니다.\r\n게임을 종료합니다.", "CallBack", "ok_약관보기");
                Show_Policy();
                STD.I.m_isView_MainPolicy = VIEW_STATE.NONE;
                STD.I.m_isView_MainPolicy = VIEW_STATE.NONE;
                break;

            case "ok_전면팝업종료":
                // Marks the big banner done so Show_BigBanner moves on to CHECK_LOGIN_SOCIAL.
                STD.I.m_isView_MainNotice = VIEW_STATE.OPENED;
                break;

            case "ok_출석보상팝업종료":
                // Stores today's date text; Show_Attendence compares the same
                // DateTime.Now.Date.ToString() form, so the popup is skipped for the rest of the
                // day.
                Net_ST.I.SAVETEXT("ATTENDANCE_DATE", System.DateTime.Now.Date.ToString());
                STD.I.m_isView_MainAttendance = VIEW_STATE.OPENED;
                break;

            case "ok_내부오퍼월팝업종료":
                STD.I.m_isView_MainOthergame = VIEW_STATE.OPENED;
                break;

            case "ok_소셜로그인시도":
                // Check_Social uses this after switching to the account that owns the social id,
                // restarting login from the social step.
                SetState(UI_STATE.CHECK_LOGIN_SOCIAL);
                break;

            // Show_Shop itself checks for READY_TOUCH and a live connection, so this token can
            // arrive at any time.
            case "ok_상점열기": Show_Shop(); break;
            case "ok_상점취소": break;
        }
    }

    public void resetachivement()
    {

        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }

    }

    /// <summary>
    /// Sets the step and runs its one-time entry work, while Update does the per-frame work of the
    /// same step. Entry work may call SetState again, so one call can pass through several steps in
    /// a row.
    /// </summary>
    void SetState(UI_STATE _satate)
    {
        if (Debug.isDebugBuild)
        {
            // Debug builds toast each step name to trace the flow on a device.
            STM.I.ShowToast(_satate.ToString(), string.Empty);
        }

        m_UI_SATATE = _satate;

        switch (m_UI_SATATE)
        {
            case UI_STATE.CREATED:
                break;

            case UI_STATE.CHECK_POLICY:
                break;

            case UI_STATE.CHECK_NOTICE:
                // When the skeleton json turns the big banner off, the step is skipped at once. If
                // the key is missing or not a bool, the error is only logged and the state stays
                // CHECK_NOTICE, so Update shows the banner.
                try
                {
                    if (!(bool)JsonMapper.ToObject(STD.I.m_skeleton_json)["view_bigbanner"])
                    {
                        SetState(UI_STATE.CHECK_LOGIN_SOCIAL);
                    }
                }
                catch
                {
                    Debug.LogError("SetState 오류: skeleton_json 에 view_bigbanner 값이 없음");
                }
                break;

            case UI_STATE.CHECK_LOGIN_SOCIAL:
                // 소셜 정보가 있다면 소셜로그인 아니면 一般로그인
                StartCoroutine(Check_Login_Social());
                break;

            case UI_STATE.CHECK_JOIN:
                // 기기코드로 회원가입
                StartCoroutine(Net_ST.I.QUICK_JOIN((Net_Result result) =>
                {
                    SetState(result.IsSuccess ? UI_STATE.CHECK_LOGIN : UI_STATE.READY_TOUCH);
                }));
                break;

            case UI_STATE.CHECK_LOGIN:
                // 기기코드로 로그인
                StartCoroutine(Check_Login());
                break;

            case UI_STATE.CHECK_SOCIAL:
                // 로그인되어있으면 소셜연결
                StartCoroutine(Check_Social());
                break;

            case UI_STATE.CHECK_OTHRTGAME:
                // Same pattern with view_moregame: false skips straight to attendance, while a
                // missing key leaves Update to show the recommended-game popup.
                try
                {
                    if (!(bool)JsonMapper.ToObject(STD.I.m_skeleton_json)["view_moregame"])
                    {
                        SetState(UI_STATE.CHECK_ATTENDANCE);
                    }
                }
                catch
                {
                    Debug.LogError("SetState 오류: skeleton_json 에 view_moregame 값이 없음");
                }
                break;

            case UI_STATE.CHECK_ATTENDANCE:
                try
                {
                    // With view_attendance false the flow ends here at READY_TOUCH; a missing key
                    // leaves Update to run Show_Attendence.
                    if (!(bool)JsonMapper.ToObject(STD.I.m_skeleton_json)["view_attendance"])
                    {
                        SetState(UI_STATE.READY_TOUCH);
                    }
                }
                catch
                {
                    Debug.LogError("SetState 오류: skeleton_json 에 view_attendance 값이 없음");
                }
                break;


            case UI_STATE.READY_TOUCH:
                // Entry work of the ready menu: records that a play has happened, loads offline
                // data (which also runs PushReward), advances the rating-popup counter, calls
                // LoadMailList(0, 20) and refreshes the nickname from the server.
                Net_ST.I.SAVETEXT("IS_FIRST_PLAY", "false");
                Sample_OffLine_GET();
                Show_FiveStar();
                rankreceiver.LoadMailList(0, 20);
                StartCoroutine(Call_NickFind());

                break;
        }
    }

    // Update is called once per frame
    bool m_lastConnectState = false;

    /// <summary>
    /// Runs every frame. The reconnect check and the rank label run always, while the flow step,
    /// the back key and the nickname label run only when m_PopupParent has no children.
    /// </summary>
    void Update()
    {
        bool _isConnect = Net_ST.I.IsConnect();
        // Acts only on the change from disconnected to connected: when the connection comes back
        // while the menu is ready, the inventory money is requested once rather than every frame.
        if (_isConnect == true && m_lastConnectState == false)
        {
            if (m_UI_SATATE == UI_STATE.READY_TOUCH)
            {
                Net_ST.I.Call_InvenMoney(null);
            }
        }
        m_lastConnectState = _isConnect;

        if (m_rank != STD.I.PLAYING_RANK)
        {
            // Builds an English ordinal: 1 gives "1st", 22 gives "22nd", 103 gives "103rd"; the
            // last check overrides the teens, so 11, 12, 13, 111 and 112 end in "th". In C# the
            // remainder keeps the sign, so -1 gives "-1th".
            string _eng = "th";
            m_rank = STD.I.PLAYING_RANK;
            if (m_rank % 10 == 1) _eng = "st";
            if (m_rank % 10 == 2) _eng = "nd";
            if (m_rank % 10 == 3) _eng = "rd";
            if (m_rank % 100 == 11 || m_rank % 100 == 12 || m_rank % 100 == 13) _eng = "th";

            m_rank_now.text = m_rank + _eng;
        }


        // Any open popup halts everything below, so each step waits until its popup, or any other,
        // is closed.
        if (m_PopupParent.transform.childCount != 0)
        {
            return;
        }

        // 현재 상태가 중간이면 인터넷 끊기게 되면 메인으로 전환
        if (m_UI_SATATE > UI_STATE.CHECK_POLICY && m_UI_SATATE < UI_STATE.READY_TOUCH && Net_ST.I.IsConnect() == false)
        {
            if (Debug.isDebugBuild)
            {
                STM.I.ShowToast("[오프라인 감지] READY_TOUCH 상태로 변환", string.Empty);
            }
            SetState(UI_STATE.READY_TOUCH);    // 어째뜬 터치는 가능해야한다
        }

        // Per-frame work of each step. The Show_ methods open their popup only while their
        // VIEW_STATE is NONE and call SetState for the next step once it is OPENED; steps with no
        // work here wait for their coroutine.
        switch (m_UI_SATATE)
        {
            case UI_STATE.CREATED:
                SetState(UI_STATE.CHECK_POLICY);
                break;

            case UI_STATE.CHECK_POLICY:
                Show_Policy();
                break;

            case UI_STATE.CHECK_NOTICE:
                Show_BigBanner();
                break;

            case UI_STATE.CHECK_LOGIN_SOCIAL:
                break;

            case UI_STATE.CHECK_JOIN:
                break;

            case UI_STATE.CHECK_LOGIN:
                break;

            case UI_STATE.CHECK_SOCIAL:
                break;

            case UI_STATE.CHECK_OTHRTGAME:
                Show_Othergame();
                break;

            case UI_STATE.CHECK_ATTENDANCE:
                Show_Attendence();
                break;

            case UI_STATE.READY_TOUCH:
                break;
        }

        // The back key asks for confirmation to quit, and only in READY_TOUCH.
        if (m_UI_SATATE == UI_STATE.READY_TOUCH && STM.I.Is_PRESS_BACK(this))
        {
            for (int a = 0; a < m_PopupParent.transform.childCount; a++)
            {
                if (Debug.isDebugBuild)
                {
                    STM.I.ShowToast(a + " : " + m_PopupParent.transform.GetChild(a).name);
                }
            }

            if (m_PopupParent.transform.childCount == 0)
            {
                STM.I.PopupExit(this, m_PopupParent.transform, "게임 종료", "게임을 종료 하시겠습니까?", "CallBack", "ok_게임종료", "CallBack", "ok_게임종료취소", ScriptPopupPause.POPUP_TYPE.EXIT);
            }
        }


        // Any write to STD.I.m_myNick (login reply, nickname fetch or change, offline load)
        // reaches the label on the next frame with no popup open.
        if (STD.I.m_myNick != m_nickname.text)
        {
            m_nickname.enabled = false;
            m_nickname.text = STD.I.m_myNick;
            m_nickname.enabled = true;
        }
    }

    //소셜정보를 가지고있으면 일단 소셜로그인, 원치않는다면 사용자코드로 로그인
    IEnumerator Check_Login_Social()
    {
        // The saved social type and id; an empty type means no social account is remembered on
        // this device.
        string _s_type = Net_ST.I.LOADTEXT("SOCIAL_TYPE", string.Empty);
        string _s_id = Net_ST.I.LOADTEXT("SOCIAL_ID", string.Empty);

        if (string.IsNullOrEmpty(_s_type))
        {
            string _one_UID = Net_ST.I.LOADTEXT("LOGIN_UID", string.Empty);
            // A saved guest uid means an account already exists, so device login is used instead
            // of asking the platform.
            if (!string.IsNullOrEmpty(_one_UID))
            {
                Debug.LogWarning("Check_Login_Social 진행중에 소셜이 빈값이라 조인하려했지만 게스트계정이발견되어 로그인으로 이동");
                SetState(UI_STATE.CHECK_LOGIN);
                yield break;
            }

            // Social이 비어있다.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    // Android tries Google sign-in when needed and iPhone tries Game Center; other
                    // platforms fall through to the empty-type check and device login.
                    if (G.Platform.IsAuth(ServiceType.Google) == false)
                    {
                        yield return StartCoroutine(ProcessStartAuth(ServiceType.Google, (AuthResult result) =>
                        {
                            Debug.Log("구글 로그인:" + result.IsSuccess);
                        }));
                    }

                    if (G.Platform.IsAuth(ServiceType.Google))
                    {
                        SocialInfo _info = new SocialInfo();
                        yield return StartCoroutine(G.Platform.ProcessGetSocialInfo(ServiceType.Google, _info));

                        // A new or changed platform id replaces the saved pair, and that pair
                        // drives the social login below.
                        if (_s_id != _info.Id)
                        {
                            _s_type = "google";
                            _s_id = _info.Id;

                            Net_ST.I.SAVETEXT("SOCIAL_TYPE", _s_type);
                            Net_ST.I.SAVETEXT("SOCIAL_ID", _s_id);
                        }
                    }

                    break;

                case RuntimePlatform.IPhonePlayer:
                    if (G.Platform.IsAuth(ServiceType.GameCenter) == false)
                    {
                        yield return StartCoroutine(ProcessStartAuth(ServiceType.GameCenter, (AuthResult result) =>
                        {
                            Debug.Log("게임센터 로그인:" + result.IsSuccess);
                        }));
                    }

                    if (G.Platform.IsAuth(ServiceType.GameCenter))
                    {
                        SocialInfo _info = new SocialInfo();
                        yield return StartCoroutine(G.Platform.ProcessGetSocialInfo(ServiceType.GameCenter, _info));

                        if (_s_id != _info.Id)
                        {
                            _s_type = "gamecenter";
                            _s_id = _info.Id;

                            Net_ST.I.SAVETEXT("SOCIAL_TYPE", _s_type);
                            Net_ST.I.SAVETEXT("SOCIAL_ID", _s_id);
                        }
                    }
                    break;
            }
        }

        // If the platform gave no account, the flow falls back to device-code login.
        if (string.IsNullOrEmpty(_s_type))
        {
            SetState(UI_STATE.CHECK_LOGIN);
            yield break;
        }

        // Social 으로 로그인 시도
        string _apkType = string.Empty;

        // Build kind sent with the social login: Android, iOS, or anything else reported as
        // pc_web.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                _apkType = "android_free";
                break;

            case RuntimePlatform.IPhonePlayer:
                _apkType = "ios_free";
                break;

            default:
                _apkType = "pc_web";
                break;
        }

        Net_ST.QueueObj _result = new Net_ST.QueueObj();
        ScriptNet _sander = new ScriptNet();
        // Sends through a fresh ScriptNet and waits in Receive_Coroutine until _result holds the
        // reply or an error.
        Net_ST.I.Call_SocialLogin(_sander, _s_type, _s_id, string.Empty, _apkType);
        yield return StartCoroutine(Net_ST.I.Receive_Coroutine(_sander, _result));

        if (_result.IsError != Net_ST.QueueObj.ERROR_STATE.OK)
        {
            // The server does not know this social id, so the saved pair is cleared and device
            // login runs. Check_Login is started directly, so m_UI_SATATE stays CHECK_LOGIN_SOCIAL
            // until that coroutine calls SetState.
            if (_result.m_netType == MSG_TYPE.SERVER_MSG_NOT_FOUND_ID)
            {
                if (Debug.isDebugBuild)
                {
                    STM.I.ShowToast("네트워크 에러 Check_Login  - 소셜정보가 있지만 서버에는 없으므로 소셜정보를지운다", string.Empty);
                }

                Net_ST.I.SAVETEXT("SOCIAL_TYPE", string.Empty);
                Net_ST.I.SAVETEXT("SOCIAL_ID", string.Empty);
                StartCoroutine(Check_Login());
                yield break;
            }
            else
            {
                // Any other error gets the default handling plus a popup whose OK reloads
                // MainScene.
                Debug.LogError("네트워크 에러 Check_Login_2: " + _result.m_netType + "[" + _result.m_msg_sand + "]");
                STM.I.Default_Event(this, m_PopupParent.transform, _result.m_netType, _result.m_msg_receive);
                STM.I.PopupOk(this, m_PopupParent.transform, "소셜 로그인 실패", "게임을 재시작 합니다.", "CallBack", "ok_로고로이동");
                yield break;
            }
        }

        Debug.Log("로그인 - " + _result.m_msg_receive.GetText());

        // The reply is read by position: the nickname comes after the first Skip and the new-mail
        // value after the second, so any change to the server's reply layout has to be matched in
        // these Skip counts.
        _result.m_msg_receive.Skip(4);
        STD.I.m_myNick = _result.m_msg_receive.NextToken();

        _result.m_msg_receive.Skip(6);      // result|login|
        STD.I.m_myNewMail = _result.m_msg_receive.NextToken();

        // Social login already loaded the account, so the flow skips CHECK_SOCIAL and goes
        // straight to the recommended-game step.
        SetState(UI_STATE.CHECK_OTHRTGAME);
        yield break;
    }

    IEnumerator Check_Login()
    {
        // Set by the callback so the coroutine stops after handing over to CHECK_JOIN.
        bool _skip = false;

        // Device-code login; failure means no account yet, so the join step runs and, if it
        // succeeds, comes back to CHECK_LOGIN.
        yield return StartCoroutine(Net_ST.I.QUICK_LOGIN((Net_Result result) =>
        {
            if (!result.IsSuccess)
            {
                SetState(UI_STATE.CHECK_JOIN);
                _skip = true;
            }
        }));

        if (_skip) yield break;

        // After login the offline data is loaded with no key list, and then the flow goes to
        // CHECK_SOCIAL.
        StartCoroutine(Net_ST.I.OFF_Load(null, () =>
        {
            SetState(UI_STATE.CHECK_SOCIAL);
        }));
    }

    // 현재 로그인정보가 소셜정보와 같지 않으면 로그인을 시도, 실패하면 현재계정을 사용하며 소셜연결
    // 같거나 또는 소셜연결이 안되어있으면 성공이면 로그인, 실패면 무시
    IEnumerator Check_Social()
    {
        string _s_type = Net_ST.I.LOADTEXT("SOCIAL_TYPE", string.Empty);
        string _s_id = Net_ST.I.LOADTEXT("SOCIAL_ID", string.Empty);
        SocialInfo _info = new SocialInfo();
        // Set only when the platform returns an id different from the saved one, meaning the
        // logged-in account should be linked to it.
        bool _is_LinkNow = false;

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                if (G.Platform.IsAuth(ServiceType.Google) == false)
                {
                    yield return StartCoroutine(ProcessStartAuth(ServiceType.Google, (AuthResult result) =>
                    {
                        Debug.Log("구글 로그인:" + result.IsSuccess);
                    }));
                }

                if (G.Platform.IsAuth(ServiceType.Google))
                {
                    yield return StartCoroutine(G.Platform.ProcessGetSocialInfo(ServiceType.Google, _info));
                    if (_s_id != _info.Id)
                    {
                        _is_LinkNow = true;
                        _s_type = "google";
                        _s_id = _info.Id;
                    }
                }

                break;

            case RuntimePlatform.IPhonePlayer:
                if (G.Platform.IsAuth(ServiceType.GameCenter) == false)
                {
                    yield return StartCoroutine(ProcessStartAuth(ServiceType.GameCenter, (AuthResult result) =>
                    {
                        Debug.Log("구글 로그인:" + result.IsSuccess);
                    }));
                }

                if (G.Platform.IsAuth(ServiceType.GameCenter))
                {
                    yield return StartCoroutine(G.Platform.ProcessGetSocialInfo(ServiceType.GameCenter, _info));

                    if (_s_id != _info.Id)
                    {
                        _is_LinkNow = true;
                        _s_type = "gamecenter";
                        _s_id = _info.Id;
                    }
                }
                break;
        }

        if (_is_LinkNow)
        {
            Net_ST.QueueObj _result = new Net_ST.QueueObj();
            ScriptNet _sander = new ScriptNet();
            // Asks the server to link this social id to the logged-in account.
            Net_ST.I.Call_SocialLink(_sander, _s_type, _s_id, false);
            yield return StartCoroutine(Net_ST.I.Receive_Coroutine(_sander, _result));
            if (_result.IsError != Net_ST.QueueObj.ERROR_STATE.OK)
            {
                // The id already belongs to another account: log out, reset local account data,
                // save the new pair and restart from CHECK_LOGIN_SOCIAL so that account is used.
                // The yield break skips CHECK_OTHRTGAME because the restarted flow reaches it
                // itself.
                if (_result.m_netType == MSG_TYPE.SERVER_MSG_ALREADY_USE_VAL)   //로그아웃을 소셜로
                {
                    Net_ST.I.Call_Logout(_sander);
                    yield return StartCoroutine(Net_ST.I.Receive_Coroutine(_sander, _result));

                    // If the logout fails, control leaves this block and continues to
                    // CHECK_OTHRTGAME on the current account.
                    if (_result.IsError == Net_ST.QueueObj.ERROR_STATE.OK)
                    {
                        Net_ST.I.ACCOUNT_Init();
                        Net_ST.I.Call_Logout(this);
                        Net_ST.I.SAVETEXT("SOCIAL_TYPE", _s_type);
                        Net_ST.I.SAVETEXT("SOCIAL_ID", _s_id);
                        CallBack("ok_소셜로그인시도");
                        yield break;
                    }
                }
                else
                {
                    Debug.LogError("네트워크 에러 Check_Social: " + _result.m_netType + "[" + _result.m_msg_sand + "]");
                    STM.I.Default_Event(this, m_PopupParent.transform, _result.m_netType, _result.m_msg_receive);
                }
            }
            else
            {
                // The first reply token is "ok" when the link succeeded; only then is the pair
                // saved, so a refused link is tried again on the next run.
                string _text = _result.m_msg_receive.NextToken();
                if (_text == "ok")
                {
                    Net_ST.I.SAVETEXT("SOCIAL_TYPE", _s_type);
                    Net_ST.I.SAVETEXT("SOCIAL_ID", _s_id);
                }
                else
                {
                    Debug.Log("소셜 연결 실패:" + _text);
                }
            }
        }

        // Reached after a successful link, a failed link, or when no link was needed.
        SetState(UI_STATE.CHECK_OTHRTGAME);
    }

    /// <summary>
    /// Wraps G.Platform.ProcessAuth: waits for it to finish, then passes the filled AuthResult to
    /// the optional callback, so a caller that yields on this can check IsAuth right afterwards.
    /// </summary>
    IEnumerator ProcessStartAuth(ServiceType serviceType, System.Action<AuthResult> completeAction = null)
    {
        AuthResult authResult = new AuthResult();
        yield return StartCoroutine(G.Platform.ProcessAuth(serviceType, authResult));

        if (completeAction != null)
        {
            completeAction(authResult);
        }
    }

    /// <summary>
    /// Fetches the server-side nickname; it does nothing while offline, and on error it shows the
    /// shared popup and leaves the nickname as it was.
    /// </summary>
    IEnumerator Call_NickFind()
    {
        if (Net_ST.I.IsConnect() == false)
        {
            yield break;
        }

        Net_ST.QueueObj _result = new Net_ST.QueueObj();
        ScriptNet _sander = new ScriptNet();
        Net_ST.I.Call_PrivateValGet(_sander, "nick");
        yield return StartCoroutine(Net_ST.I.Receive_Coroutine(_sander, _result));

        if (_result.IsError != Net_ST.QueueObj.ERROR_STATE.OK)
        {
            Debug.LogError("네트워크 에러 Check_PrivateVal_FOR_TEST: " + _result.m_netType + "[" + _result.m_msg_sand + "]");
            STM.I.Default_Event(this, m_PopupParent.transform, _result.m_netType, _result.m_msg_receive);
            yield break;
        }

        STD.I.m_myNick = _result.m_msg_receive.NextToken();
    }

    IEnumerator Call_NickChange(string _nick)
    {
        Debug.Log("변경할 닉네임 : " + _nick);             // 글자수 체크하고..

        // The name must be 2 to 10 characters: "a" or an 11-character name reopens the input popup
        // with the error text, using the same confirm token so the player can retry.
        if (_nick.Length > 10 || _nick.Length < 2)
        {
            STM.I.PopupText(this, m_PopupParent.transform, "CallBack", "ok_닉네임변경_요청", "닉네임 설정", STM.I.Trans("잘못된 닉네임입니다. (2~10 글자)"), STM.I.Trans("랭킹에 등록할 닉네임 설정"), false, true);
            yield break;
        }

        if (_nick == null || _nick.Equals(""))
        {
            STM.I.PopupText(this, m_PopupParent.transform, "CallBack", "ok_닉네임변경_요청", "닉네임 설정", STM.I.Trans("잘못된 닉네임입니다. (2~10 글자)"), STM.I.Trans("랭킹에 등록할 닉네임 설정"), false, true);
            yield break;
        }

        // Names matched by NickNameChecker.badNameCheck are rejected the same way.
        if (NickNameChecker.badNameCheck(_nick) == true)      // 비속어 매치
        {
            STM.I.PopupText(this, m_PopupParent.transform, "CallBack", "ok_닉네임변경_요청", "닉네임 설정", STM.I.Trans("금지된 단어를 사용한 닉네임입니다."), STM.I.Trans("랭킹에 등록할 닉네임 설정"), false, true);
            yield break;
        }


        Net_ST.QueueObj _result = new Net_ST.QueueObj();
        ScriptNet _sander = new ScriptNet();
        Net_ST.I.Call_PrivateValSet(_sander, "nick", _nick);
        yield return StartCoroutine(Net_ST.I.Receive_Coroutine(_sander, _result));

        if (_result.IsError != Net_ST.QueueObj.ERROR_STATE.OK)
        {
            Debug.LogError("네트워크 에러 Check_PrivateVal_FOR_TEST: " + _result.m_netType + "[" + _result.m_msg_sand + "]");
            STM.I.Default_Event(this, m_PopupParent.transform, _result.m_netType, _result.m_msg_receive);
            yield break;
        }

        // The local nickname changes only after the server accepted it.
        STD.I.m_myNick = _nick;
        Debug.Log("변경한 닉네임 : " + _nick);              // 성공하면 넘어가라..

        // 서버 오프라인에 닉네임 저장하기
        Dictionary<string, string> _data = new Dictionary<string, string>();
        _data.Add("nick", STD.I.m_myNick);

        // Calls OFF_Load with the nick key and logs the dictionary when it completes, so the
        // stored value can be compared with the new name.
        StartCoroutine(Net_ST.I.OFF_Load(_data, () =>
        {
            string _text = "[닉네임이 제대로 저장되었나, 확인해보세요]";
            foreach (string _key in _data.Keys)
            {
                _text += "  [" + _key + ":" + _data[_key] + "]";
            }
            Debug.LogWarning(_text);
        }));
    }

    /// <summary>
    /// Called each frame in CHECK_POLICY. With the flag at NONE it shows the policy popup only on
    /// Korean-language systems that have not accepted yet, and otherwise moves on; SHOWING waits,
    /// and OPENED goes to CHECK_NOTICE.
    /// </summary>
    public void Show_Policy()
    {
        switch (STD.I.m_isView_MainPolicy)
        {
            case VIEW_STATE.NONE:
                // 미동의 상태면 한국어 사용자에게만 표시해줌
                if (Application.systemLanguage == SystemLanguage.Korean && STD.I.MAINMENU_POLICY == false)
                {
                    GameObject _popup = Make_Popup(m_PopupPolicy);
                    _popup.GetComponent<ScriptPopupPolicy>().Init_Callback(this, "CallBack", "ok_약관동의", "ok_약관거부");
                    STD.I.m_isView_MainPolicy = VIEW_STATE.SHOWING;
                }
                else
                {
                    SetState(UI_STATE.CHECK_NOTICE);
                }
                break;

            case VIEW_STATE.OPENED:
                SetState(UI_STATE.CHECK_NOTICE);
                break;
        }
    }

    /// <summary>
    /// Same three-way flag pattern for the notice banner; its close token sets OPENED in CallBack.
    /// </summary>
    public void Show_BigBanner()
    {
        switch (STD.I.m_isView_MainNotice)
        {
            case VIEW_STATE.NONE:
                GameObject _popup = Make_Popup(m_PopupBigBanner);
                _popup.GetComponent<ScriptPopupBannerBig>().Init_Callback(this, "CallBack", "ok_전면팝업종료");
                STD.I.m_isView_MainNotice = VIEW_STATE.SHOWING;
                break;

            case VIEW_STATE.OPENED:
                SetState(UI_STATE.CHECK_LOGIN_SOCIAL);
                break;
        }
    }

    /// <summary>
    /// Only in READY_TOUCH; it goes through CallBack, which starts the game through Amazing_STM.
    /// </summary>
    public void Show_Tutorial()
    {
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }
        CallBack("ok_튜토리얼종료");
    }

    /// <summary>
    /// Counts READY_TOUCH entries in FIVE_STAR_VIEW. Starting from "0", visits save 1 to 5 and the
    /// fifth opens the rating popup; the sixth saves 6 and then resets to "0", so the popup comes
    /// back every sixth visit. "end" stops it for good, and any unparsable text is turned into
    /// "end".
    /// </summary>
    public void Show_FiveStar()
    {
        string _value = Net_ST.I.LOADTEXT("FIVE_STAR_VIEW", "0");

        if (_value == "end")
        {
            CallBack("ok_별점평가종료");
            return;
        }
        else
        {
            int _viewCount = 0;
            if (int.TryParse(_value, out _viewCount))
            {
                Net_ST.I.SAVETEXT("FIVE_STAR_VIEW", "" + (++_viewCount));

                if (_viewCount == 5)
                {
                    GameObject _popup = Make_Popup(m_PopupFiveStar);
                    _popup.GetComponent<ScriptPopupFiveStar>().Init_Callback(this, "CallBack", "ok_별점평가종료");
                    return;
                }
                else if (_viewCount > 5)
                {
                    Net_ST.I.SAVETEXT("FIVE_STAR_VIEW", "0");
                }
            }
            else
            {
                Net_ST.I.SAVETEXT("FIVE_STAR_VIEW", "end");
            }
        }
        CallBack("ok_별점평가종료");
    }

    /// <summary>
    /// NONE opens the recommended-game popup and marks it SHOWING; its close token sets OPENED, and
    /// the next call moves to CHECK_ATTENDANCE.
    /// </summary>
    public void Show_Othergame()
    {
        switch (STD.I.m_isView_MainOthergame)
        {
            case VIEW_STATE.NONE:
                Show_Othergame_Must();

                STD.I.m_isView_MainOthergame = VIEW_STATE.SHOWING;
                break;

            case VIEW_STATE.OPENED:
                SetState(UI_STATE.CHECK_ATTENDANCE);
                break;
        }
    }
    public void Show_Othergame_Must()
    {
        // Both buttons return the same token, so either one counts as closing the popup.
        STM.I.PopupExit(this, m_PopupParent.transform, "추천 게임", "---", "CallBack", "ok_추천게임창닫음", "CallBack", "ok_추천게임창닫음", ScriptPopupPause.POPUP_TYPE.OTHERS);
    }

    /// <summary>
    /// If today's date is already stored, the flag becomes OPENED without a popup and the next
    /// frame moves to READY_TOUCH.
    /// </summary>
    public void Show_Attendence()
    {
        switch (STD.I.m_isView_MainAttendance)
        {
            case VIEW_STATE.NONE:
                if (Net_ST.I.LOADTEXT("ATTENDANCE_DATE", string.Empty) == System.DateTime.Now.Date.ToString())
                {
                    STD.I.m_isView_MainAttendance = VIEW_STATE.OPENED;
                }
                else
                {
                    GameObject _popup = Make_Popup(m_PopupAttendance);
                    _popup.GetComponent<ScriptPopupAttendance>().Init_Callback(this, "CallBack", "ok_출석보상팝업종료");

                    STD.I.m_isView_MainAttendance = VIEW_STATE.SHOWING;
                }
                break;

            case VIEW_STATE.OPENED:
                SetState(UI_STATE.READY_TOUCH);
                break;
        }
    }

    /// <summary>
    /// The menu actions from here on open only in READY_TOUCH, and Make_Popup returns null while
    /// another popup is open.
    /// </summary>
    public void Show_Mail()
    {
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }
        GameObject _popup = Make_Popup(m_PopupMail);
        rankreceiver.Show_MailList(_popup);
    }

    public void Show_Inven()
    {
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }
        Make_Popup(m_PopupInven);
    }

    public void Show_Coupon()
    {
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }

        Make_Popup(m_PopupCoupon);
    }

    public void Show_CharacterWin()
    {
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }

        Make_Popup(m_PopupCharater);
    }

    /// <summary>
    /// The shop also needs a live connection; its popup receives the gem label m_Gem through
    /// Link_Label.
    /// </summary>
    public void Show_Shop()
    {
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }

        if (Net_ST.I.IsConnect() != true)
        {
            return;
        }

        GameObject _popup = Make_Popup(m_PopupShop);
        _popup.GetComponent<ScriptPopupShopLite>().Link_Label(m_Gem);
    }

    public void Show_Option()
    {
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }

        Make_Popup(m_PopupOption);
    }

    /// <summary>
    /// Shares an invite text chosen by publisher; publishers without a case share nothing.
    /// </summary>
    public void Show_Message()
    {
        Debug.Log("메세지보내기 팝업");
        switch (G.BuildSettings.PublisherType)
        {
            case PublisherType.Pelnono:
                Device.ShareText(STM.I.Trans("Go! Rocket"), STM.I.Trans("왼쪽! 오른쪽! 손가락을 탭!탭!\r\n로켓을 조종하여 우주로 날아가세요!") + "\r\n" +
           STM.I.Trans("지금 같이 즐겨보세요~ 아래 버튼 터치~") + "\r\n http://share.example/download/goro.html");
                break;
            case PublisherType.Beltenex:
                Device.ShareText(STM.I.Trans("Rocket Escape"), STM.I.Trans("왼쪽! 오른쪽! 손가락을 탭!탭!\r\n로켓을 조종하여 우주로 날아가세요!") + "\r\n" +
           STM.I.Trans("지금 같이 즐겨보세요~ 아래 버튼 터치~") + "\r\n " + G.BuildSettings.ShareLink);
                break;
            case PublisherType.Beltenexmolpay:
                Device.ShareText(STM.I.Trans("Rocket Escape"), STM.I.Trans("왼쪽! 오른쪽! 손가락을 탭!탭!\r\n로켓을 조종하여 우주로 날아가세요!") + "\r\n" +
                STM.I.Trans("지금 같이 즐겨보세요~ 아래 버튼 터치~") + "\r\n " + G.BuildSettings.ShareLink);
                break;
        }
    }

    /// <summary>
    /// Opens the gacha popup only in READY_TOUCH and when m_RewardBox_Per's animation id is 40009.
    /// </summary>
    public void Show_Gacha_Per()
    {
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }

        if (m_RewardBox_Time == null || m_RewardBox_Per.GetAnimationID() != 40009)
        {
            return;
        }

        GameObject _popup = Make_Popup(m_PopupGacha);
        _popup.GetComponent<ScriptPopupGacha>().Init("동영상 뽑기 (바꿔줄것)", "normal");
    }

    //**************************************광고칸********************************************
    public void Show_Gacha_Time()
    {
        // Rewarded-ad box: checks the step and the box's animation id, then keeps a loading popup
        // under this object until the ad finishes.
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }

        if (m_RewardBox_Time == null || m_RewardBox_Time.GetAnimationID() != 40009)
        {
            return;
        }

        GameObject _loading = STM.I.PopupLoading(transform);

        // In the Windows editor the ad is skipped and the reward is paid at once.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        { 
            // 강제코드 
            Destroy(_loading);
            StartCoroutine(Dec_Heart2_AD());
            return;
        }

        Debug.Log("OnRewardVideoAdButtonClicked");
        // The result popup is shown for every outcome; only a successful view pays the reward, and
        // the loading popup is removed in every case.
        StartCoroutine(G.Ads.RewardAd.ProcessShow((RewardAdResult result) =>
        {
            STM.I.PopupOk(this, m_PopupParent.transform, "광고 보상", result.GetAdResultMessage(50), "CallBack", "ok_패키지실패");
            if (result.IsSuccess)
            {
                StartCoroutine(Dec_Heart2_AD());
            }
            Destroy(_loading);
        }, "동영상 광고 - 무료상자 Time"));
    }

    // 광고 보상 지급
    IEnumerator Dec_Heart2_AD()
    {
        // Pays the ad reward by first spending one heart2 on the server; only if that succeeds
        // does it add 50 gems and refresh the money, so a failed spend pays nothing.
        Net_ST.QueueObj _result = new Net_ST.QueueObj();
        ScriptNet _sander = new ScriptNet();

        Net_ST.I.Clear_Coroutine(this);
        Net_ST.I.Call_PrivateValAdd(_sander, "heart2", -1);
        yield return StartCoroutine(Net_ST.I.Receive_Coroutine(_sander, _result));

        if (_result.IsError != Net_ST.QueueObj.ERROR_STATE.OK)
        {
            Debug.LogError("네트워크 에러 Dec_Heart2: " + _result.m_netType + "[" + _result.m_msg_sand + "]");
            STM.I.Default_Event(this, transform, _result.m_netType, _result.m_msg_receive);
            yield break;
        }

        Net_ST.I.Call_PrivateValAdd(this, "gem", 50);
        Net_ST.I.Call_InvenMoney(this);
        yield break;
    }

    /// <summary>
    /// Ranking needs READY_TOUCH, a connection and a nickname; without a nickname the nickname
    /// input flow runs instead and the ranking stays closed.
    /// </summary>
    public void Show_Ranking()
    {
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }

        if (Net_ST.I.IsConnect() != true)
        {
            return;
        }

        if (string.IsNullOrEmpty(STD.I.m_myNick))
        {
            CallBack("ok_닉네임변경_입력");
        }
        else
        {
            GameObject _popup = Make_Popup(m_PopupRanking);
            _popup.GetComponent<ScriptPopupMultiRanking>().Init(true);
        }
    }
    /// <summary>
    /// Created in Start with AddComponent; used for the mail list at READY_TOUCH and in Show_Mail.
    /// </summary>
    RankingEmailReceiver rankreceiver;
    /// <summary>
    /// Shows a loading popup, signs in to G.Platform.GameType when needed, then opens the social
    /// popup; on failure it shows either a Game Center message or a general one.
    /// </summary>
    public void Show_Social()
    {
        Debug.Log("소셜 팝업창 호출");
        GameObject _loading = STM.I.PopupLoading(transform);

        if (G.Platform.IsAuth(G.Platform.GameType))
        {
            Make_Popup(m_PopupSocial);
            Destroy(_loading);
        }
        else
        {
            StartCoroutine(ProcessStartAuth(G.Platform.GameType, (AuthResult result) =>
            {
                Debug.Log(G.Platform.GameType + " 로그인:" + result.IsSuccess);
                Destroy(_loading);
                if (result.IsSuccess)
                {
                    Make_Popup(m_PopupSocial);
                }
                else
                {
                    if (result.IsGameCenterFail)
                    {
                        STM.I.PopupOk(this, m_PopupParent.transform, "연결 실패", "Game Center 로그인을 해주세요.");
                    }
                    else
                    {
                        STM.I.PopupOk(this, m_PopupParent.transform, "연결 실패", "소셜 연동에 실패했습니다.");
                    }
                }
            }));
        }
    }

    public void Show_Back()
    {
        // On-screen back button; unlike the back key in Update it does not check the step.
        if (m_PopupParent.transform.childCount == 0)
        {
            STM.I.PopupExit(this, m_PopupParent.transform, "게임 종료", "게임을 종료 하시겠습니까?", "CallBack", "ok_게임종료", "CallBack", "ok_게임종료취소", ScriptPopupPause.POPUP_TYPE.EXIT);
        }
    }

    public void Show_Test()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainTestScene");
    }

    // 오프라인 저장 샘플
    public void Sample_OffLine_GET()
    {
        // Keys with their default values; after OFF_Load completes, the callback reads the loaded
        // values back out of the same dictionary.
        Dictionary<string, string> _data = new Dictionary<string, string>();

        _data.Add("nick", string.Empty);
        _data.Add("gem", "0");
        _data.Add("gold", "0");

        StartCoroutine(Net_ST.I.OFF_Load(_data, () =>
        {
            STD.I.m_myNick = _data["nick"];
            // int.Parse throws if the stored gem text is not a number, which stops the rest of
            // this callback.
            Net_ST.I.INVEN_GEM = int.Parse(_data["gem"]);
            string _text = "[GET]";
            foreach (string _key in _data.Keys)
            {
                _text += "  [" + _key + ":" + _data[_key] + "]";
            }
            Debug.LogWarning(_text);
            // PushReward runs after INVEN_GEM is set because it adds its reward to that value.
            PushReward();

            // With zero gems, Sample_OffLine_SET writes gold 100; an empty nickname is then
            // fetched from the server.
            if (int.Parse(_data["gem"]) == 0)
            {
                Sample_OffLine_SET();
            }

            if (string.IsNullOrEmpty(STD.I.m_myNick))
            {
                StartCoroutine(Call_NickFind());
            }
        }));
    }

    // 수요일, 토요일 12시 30분마다 보상 지급
    private void PushReward()
    {
        // The next reward time is stored as DateTime ticks under last_week, with 0 meaning none
        // yet; a non-numeric value makes long.Parse throw.
        long _data = 0;

        _data = long.Parse(Net_ST.I.LOADTEXT("last_week", "0"));//저장된 보상시간 
        System.DateTime _rewardtime = new System.DateTime(_data);
        if (Debug.isDebugBuild)
        {
            STM.I.ShowToast(_rewardtime.ToString(), string.Empty);
        }

        System.DateTime nowtime = System.DateTime.Now;
        if (_rewardtime <= nowtime)//보상시간이 지나면
        {
            // Once the stored time has passed, the next slot is the coming Wednesday or Saturday
            // at 12:30, and on one of those days after 12:30 the search starts tomorrow. Thursday
            // 10:00 gives Saturday 12:30, Wednesday 11:00 gives today at 12:30, and Wednesday
            // 13:00 gives Saturday 12:30.
            if (nowtime.DayOfWeek == System.DayOfWeek.Wednesday || nowtime.DayOfWeek == System.DayOfWeek.Saturday)//보상을 얼마 남기지 않았을때 보상시간을 리셋시키는 부분
            {
                if (nowtime.Hour > 12 || (nowtime.Hour == 12 && nowtime.Minute >= 30))
                {
                    nowtime = nowtime.AddDays(1);
                }
            }

            // Both target days fall in every week, so the loop stops after at most three advances,
            // well inside its seven.
            for (int a = 0; a < 7; a++)
            {
                if (nowtime.DayOfWeek == System.DayOfWeek.Wednesday)
                {
                    break;
                }
                if (nowtime.DayOfWeek == System.DayOfWeek.Saturday)
                {
                    break;
                }
                nowtime = nowtime.AddDays(1);
            }

            System.DateTime newtime = new System.DateTime(nowtime.Year, nowtime.Month, nowtime.Day, 12, 30, 0);

            // The first run only schedules the next slot. Later runs also grant 100 gems once,
            // however many slots were missed, by saving INVEN_GEM + 100 offline; 30 gems, for
            // example, saves 130.
            if (_data <= 0)
            {
                Net_ST.I.SAVETEXT("last_week", newtime.Ticks.ToString());
            }
            else
            {
                Net_ST.I.SAVETEXT("last_week", newtime.Ticks.ToString());
                Dictionary<string, string> _diac = new Dictionary<string, string>();
                _diac.Add("gem", (Net_ST.I.INVEN_GEM + 100).ToString());

                StartCoroutine(Net_ST.I.OFF_Save(_diac, () =>
                {
                    STM.I.PopupOk(this, m_PopupParent.transform, STM.I.Trans("보상 받기"), "100 " + STM.I.Trans("별"));
                }));
            }
        }
    }

    public void Sample_OffLine_SET()
    {
        // Writes gold 100 offline and logs the written pairs when done.
        Dictionary<string, string> _data = new Dictionary<string, string>();
        _data.Add("gold", "100");

        StartCoroutine(Net_ST.I.OFF_Save(_data, () =>
        {
            string _text = "[SET]";
            foreach (string _key in _data.Keys)
            {
                _text += "  [" + _key + ":" + _data[_key] + "]";
            }
            Debug.LogWarning(_text);
        }));
    }

    public void Show_BigBanner_reset()
    {
        Net_ST.I.SAVETEXT("BIG_BANNER_OFFTIME", string.Empty);
    }
    /// <summary>
    /// 탈퇴하기 팝업 Click
    /// </summary>
    public void Show_LeaveAccount()
    {
        // Yes returns ok_탈퇴한다, which opens the leave-account popup through CallBack; No has no
        // callback.
        STM.I.PopupYesNo(this, m_PopupParent.transform, "안내", "계정 탈퇴를 진행하시겠습니까?\n탈퇴를 결정하신 이후 철회는 불가능합니다.", "CallBack", "ok_탈퇴한다", null, null);
    }

    public void Show_SandMail()
    {
        // Suggestion text popup; confirm returns ok_건의한다 with the text, which CallBack mails
        // through Call_MailAdmin.
        STM.I.PopupText(this, m_PopupParent.transform, "CallBack", "ok_건의한다", "신고및 건의", "이런점이 불만 입니다.", "신고및 건의사항을 적어주세요", true, false);
    }

    public enum TYPE_MEDIA
    {
        NONE,
        FACEBOOK,
        YOUTUBE
    }
    /// <summary>
    /// Starts at NONE, so the first Click_Media, from Start, only picks a side.
    /// </summary>
    public TYPE_MEDIA m_MEDIA;

    /// <summary>
    /// Opens the page for the current side, chosen by publisher with unmatched publishers getting
    /// the default page, then flips to the other side, so clicks alternate between Facebook and
    /// YouTube.
    /// </summary>
    public void Click_Media()
    {
        switch (m_MEDIA)
        {
            case TYPE_MEDIA.NONE:
                // Random.Range with int bounds excludes the upper bound, so this yields 0 or 1, an
                // even choice.
                m_MEDIA = (UnityEngine.Random.Range(0, 2) == 0 ? TYPE_MEDIA.FACEBOOK : TYPE_MEDIA.YOUTUBE);
                break;

            case TYPE_MEDIA.FACEBOOK:


                switch (G.BuildSettings.PublisherType)
                {
                    case PublisherType.Lanlarel:
                        Application.OpenURL("https://www.facebook.com/example-publisher-a");
                        break;
                    case PublisherType.Beltenex:
                        Application.OpenURL("https://www.facebook.com/example-publisher-b/");
                        break;
                    case PublisherType.Beltenexmolpay:
                        Application.OpenURL("https://www.facebook.com/example-publisher-b/");
                        break;
                    case PublisherType.Pelnono:
                    default:
                        Application.OpenURL("https://www.facebook.com/example-publisher-c");
                        break;
                }

                m_MEDIA = TYPE_MEDIA.YOUTUBE;
                break;

            case TYPE_MEDIA.YOUTUBE:
                switch (G.BuildSettings.PublisherType)
                {
                    case PublisherType.Lanlarel:
                        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_A");
                        break;
                    case PublisherType.Beltenex:
                        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_B");
                        break;
                    case PublisherType.Beltenexmolpay:
                        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_B");
                        break;
                    case PublisherType.Pelnono:
                    default:
                       Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_C");
                        break;
                }

                m_MEDIA = TYPE_MEDIA.FACEBOOK;
                break;
        }

        m_Media_FB.SetActive(m_MEDIA == TYPE_MEDIA.FACEBOOK);
        m_Media_YT.SetActive(m_MEDIA == TYPE_MEDIA.YOUTUBE);
    }

    // 같은 창 띄우기 방지
    GameObject Make_Popup(GameObject _Prefab, bool _isMust = false)
    {
        // Allows a single popup at a time: unless _isMust is set, nothing is created and null is
        // returned while m_PopupParent has any child, so callers that use the result should run
        // only with no popup open, as Update's steps do.
        if (_isMust == false)
        {
            if (m_PopupParent.transform.childCount != 0)
            {
                for (int a = 0; a < m_PopupParent.transform.childCount; a++)
                {
                    if (Debug.isDebugBuild)
                    {
                        STM.I.ShowToast(a + " : " + m_PopupParent.transform.GetChild(a).name);
                    }
                }

                return null;
            }
        }

        // The clone is activated, put under m_PopupParent and given its local scale; being a child
        // there is what pauses the flow in Update and blocks further popups.
        GameObject _new = GameObject.Instantiate(_Prefab);
        _new.SetActive(true);
        _new.transform.parent = m_PopupParent.transform;
        _new.transform.localScale = m_PopupParent.transform.localScale;
        return _new;
    }

    void OnDestroy()
    {
        // Clears AF_STM resources when this scene object is destroyed.
        AF_STM.I.Resource_Clear();
    }
}
