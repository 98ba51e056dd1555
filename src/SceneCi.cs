/*
 * Drives the opening scene as a per-frame state machine in Update. It waits for an optional intro
 * video and for the CI animation to pause, then connects to the server. It fetches the skeleton
 * json and the app version, and quietly joins or logs in when no social type is stored. Finally it
 * shows the terms popup before loading MainScene. CallBack receives popup button keys and Event
 * receives network messages; both share m_isEventSkip, which mutes Event after a server-not-found
 * or a valid version reply. Lost connectivity in OPEN_ANI or CALL_VER skips ahead to the terms
 * check.
 */
using System.Collections;
using UnityEngine;

public class SceneCi : MonoBehaviour, MonoBehaviour_Event
{
    /// <summary>
    /// When true, Event drops every incoming message. It is set on SERVER_NOTFOUND and after a
    /// valid version reply, and cleared by the retry and update callbacks.
    /// </summary>
    private bool m_isEventSkip;
    public GameObject m_PopupPolicy;
    public GameObject m_PopupParent;
    public GameObject VideoBackground;
    /// <summary>
    /// Current step of the Update state machine. It moves forward CREATED, OPEN_ANI, CALL_VER,
    /// CHECK_POLICY, and OPEN_ANI or CALL_VER may jump straight to CHECK_POLICY.
    /// </summary>
    public UI_STATE m_UI_SATATE;
    public UILabel m_VerText;
    public AF_SPRITE_ANI m_ani_ci;

    public enum UI_STATE
    {
        CREATED,
        OPEN_ANI,
        CALL_VER,
        CHECK_POLICY
    }

    /// <summary>
    /// Guards STD.I.Local_Push1 so it runs once per scene instance, even though Show_Policy can
    /// reach Goto_Next_Scene on several frames before the load completes.
    /// </summary>
    private bool m_isPushed;
    /// <summary>
    /// Gate for the CREATED state: false while the intro video is pending, so the version check
    /// waits for it.
    /// </summary>
    private bool _isShowedIntro;
    void Start()
    {
        m_UI_SATATE = UI_STATE.CREATED;
        // Reset so Show_Policy decides again from MAINMENU_POLICY each time this scene starts.
        STD.I.m_isView_MainPolicy = VIEW_STATE.NONE;
        // Only these two publisher types play the intro movie; for the rest the gate opens
        // immediately and the video background is hidden.
        if (G.BuildSettings.PublisherType == PublisherType.Beltenex ||
            G.BuildSettings.PublisherType == PublisherType.Beltenexmolpay)
        {
            VideoBackground.SetActive(true);
            _isShowedIntro = false;
            G.App.StartCoroutine(ProcessPlayVideo());
        }
        else
        {
            _isShowedIntro = true;
            VideoBackground.SetActive(false);
        }
    }
    
    IEnumerator ProcessPlayVideo()
    {
        Handheld.PlayFullScreenMovie("Movie/Ci.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        // The gate and background change only after the end of the frame in which the movie call
        // returns.
        yield return new WaitForEndOfFrame();
        _isShowedIntro = true;
        VideoBackground.SetActive(false);
    }

    #region ShopManager, MessageBox_Manager, process <------------------------------
    /// <summary>
    /// Receives popup button keys. Retry just unmutes Event. Update unmutes, opens the store page
    /// (every non-iOS platform uses the Google URL) and reruns CheckVer. Accepting the terms marks
    /// them OPENED and remembered, so Show_Policy loads the next scene. Declining shows a notice
    /// whose OK key resets the view state to NONE, after which Show_Policy may open the terms popup
    /// again.
    /// </summary>
    public void CallBack(string _type)
    {
        Debug.Log("CallBack: " + _type);
        switch (_type)
        {
            case "ok_재시도":
                m_isEventSkip = false;
                break;
            case "ok_업데이트":
                m_isEventSkip = false;
                switch (Application.platform)
                {

                    case RuntimePlatform.IPhonePlayer:
                        {
                            Application.OpenURL(G.BuildSettings.PatchUrl_APPLE);
                        }
                        break;
                    case RuntimePlatform.Android:
                    default:
                        {
                            Application.OpenURL(G.BuildSettings.PatchUrl_GOOGLE);
                        }
                        break;
                }

                StartCoroutine(CheckVer());
                break;

            case "ok_약관보기":
                STD.I.m_isView_MainPolicy = VIEW_STATE.NONE;
                break;
            case "ok_약관동의":
                STD.I.m_isView_MainPolicy = VIEW_STATE.OPENED;
                STD.I.MAINMENU_POLICY = true;
                break;
            case "ok_약관거부":

                STM.I.PopupOk(this, m_PopupParent.transform, "게임진행 안내", "약관 동의가 필요합니다.\r\n게임을 종료합니다.", "CallBack", "ok_약관보기");
                break;
            default:
                break;
        }
    }
#endregion -------------------------------> ShopManager, MessageBox_Manager, process

    /// <summary>
    /// A SERVER_NOTFOUND only sets the mute flag. Every other type goes to STM's default handler,
    /// with this object's parent as the popup root.
    /// </summary>
    public void Event(MSG_TYPE _msg_type, MSG_paser _msg)
    {
        if (m_isEventSkip)
        {
            return;
        }

        switch (_msg_type)
        {
            case MSG_TYPE.SERVER_NOTFOUND:
                {
                    m_isEventSkip = true;
                    //서버 응답없음
                }
                break;
            default:
                {
                    STM.I.Default_Event(this, this.transform.parent, _msg_type, _msg);
                }
                break;
        }
    }

    private void Update()
    {
        switch (m_UI_SATATE)
        {
            case UI_STATE.CREATED:

                // Waits until the CI animation reports paused and the intro has finished; this
                // branch runs once because it switches the state.
                if (!m_ani_ci.m_isPause)
                {
                    return;
                }
                if (!_isShowedIntro)
                {
                    return;
                }

                switch (Application.platform)
                {

                    case RuntimePlatform.IPhonePlayer:
                        m_VerText.text = G.BuildSettings.ApkVersion_APPLE.ToString();
                        break;
                    case RuntimePlatform.Android:
                    default:
                        m_VerText.text = G.BuildSettings.ApkVersion_GOOGLE.ToString();
                        break;
                }

                STM.I.RequestLocalNotificationPermissions();

                // The state changes before Connect so that from the next frame on the socket is
                // polled in OPEN_ANI.
                m_UI_SATATE = UI_STATE.OPEN_ANI;
                Net_ST.I.Connect(true, this);

                // Restarts the CI animation, now looping, while the network work proceeds.
                m_ani_ci.m_isLoop = true;
                m_ani_ci.m_isAutoUpdate = true;
                m_ani_ci.m_isPause = false;

                break;
            case UI_STATE.OPEN_ANI:
                // With no reachability, the version check and login are skipped and the terms
                // check begins next frame.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    //없음!
                    if (Debug.isDebugBuild)
                    {
                        STM.I.ShowToast("[오프라인 감지] 버전체크 건너뜀", string.Empty);
                    }

                    m_UI_SATATE = UI_STATE.CHECK_POLICY;
                    return;
                }

                // Socket states other than DISCONNECT and MSGREADY leave the state unchanged, so
                // this poll repeats every frame until the socket reaches one of them.
                switch (Net_ST.I.Get_State())
                {
                    case SOCKET_STATE.DISCONNECT:
                        if (Debug.isDebugBuild)
                        {
                            STM.I.ShowToast("[오프라인 감지] 버전체크 건너뜀", string.Empty);
                        }

                        m_UI_SATATE = UI_STATE.CHECK_POLICY;
                        break;
                    case SOCKET_STATE.MSGREADY:
                        {
                            m_UI_SATATE = UI_STATE.CALL_VER;

                            // Both requests run concurrently. Of the two, only CheckVer changes
                            // the state; Check_SK_json just stores its result.
                            StartCoroutine(Check_SK_json());
                            StartCoroutine(CheckVer());
                            break;
                        }
                }
                break;
            case UI_STATE.CALL_VER:
                // A dropped connection while waiting for the version reply moves on to the terms
                // check, so the scene does not stay in CALL_VER.
                if (!Net_ST.I.IsConnect())
                {
                    m_UI_SATATE = UI_STATE.CHECK_POLICY;
                }
                break;
            case UI_STATE.CHECK_POLICY:
                // Called every frame. While the popup is SHOWING it does nothing, so the scene
                // waits here for CallBack.
                Show_Policy();
                break;
        }
    }

    /// <summary>
    /// Requests the public value "skeleton_json" and waits for the reply. It stores the second
    /// token only if the first token echoes the key; a mismatch is logged and nothing is stored.
    /// </summary>
    IEnumerator Check_SK_json()
    {
        Net_ST.QueueObj _result = new Net_ST.QueueObj(this, MSG_TYPE.NONE, string.Empty);

        ScriptNet _sander = new ScriptNet();
        {
            Net_ST.I.Call_PublicValue(_sander, "skeleton_json");
            Debug.Log("[IOS 버젼 콜]");
        }

        yield return StartCoroutine(Net_ST.I.Receive_Coroutine(_sander, _result));

        MSG_paser _msg = _result.m_msg_receive;
        string _token = _msg.NextToken();
        if (_token != "skeleton_json")
        {
            Debug.LogError("네트워크 에러 Check_SK_json : 원하지않는값 전달");
            yield break;
        }

        STD.I.m_skeleton_json = _msg.NextToken();
    }
    /// <summary>
    /// Asks for the platform's version key and compares the server number with the build's own
    /// version. It then either offers a store update or finishes login before letting the terms
    /// check start.
    /// </summary>
    IEnumerator CheckVer()
    {
        int _now_Ver = 0;

        Net_ST.QueueObj _result = new Net_ST.QueueObj(this, MSG_TYPE.NONE, string.Empty);

        ScriptNet _sander = new ScriptNet();
        switch (Application.platform)
        {

            case RuntimePlatform.IPhonePlayer:
                {
                    Net_ST.I.Call_PublicValue(_sander, "ver_ios");
                    Debug.Log("[IOS 버젼 콜]");


                    _now_Ver = G.BuildSettings.ApkVersion_APPLE;
                }
                break;
            case RuntimePlatform.Android:
            default:
                {
                    Net_ST.I.Call_PublicValue(_sander, "ver_and");
                    Debug.Log("[안드로이드 버젼 콜]");


                    _now_Ver = G.BuildSettings.ApkVersion_GOOGLE;
                }
                break;
        }

        yield return StartCoroutine(Net_ST.I.Receive_Coroutine(_sander, _result));

        MSG_paser _msg = _result.m_msg_receive;
        string _token = _msg.NextToken(); //버젼 구하라 명령
        // Any first token containing "ver_" is accepted; anything else skips login and goes to the
        // terms check.
        if (!_token.Contains("ver_"))
        {
            Debug.LogError("네트워크 에러 not ver_ios or ver_and : 원하지않는값 전달");
            m_UI_SATATE = UI_STATE.CHECK_POLICY;
            yield break;
        }
        m_isEventSkip = true;
        Debug.Log("[ver_and]:" + _msg.GetText());
        // The parsed number is also stored in STD.I.m_server_app_ver, and an unparsable value
        // becomes 0. Example: with a build version of 12, a server value of "13" gives 12 < 13 and
        // the update popup; "12" or "abc" count as up to date. In the update branch the state
        // stays CALL_VER until the update callback reruns this coroutine.
        int _server_ver = STD.I.m_server_app_ver = int.TryParse(_msg.NextToken(), out int _ver) ? _ver : 0;
        if (_now_Ver < _server_ver)
        {
            //설치파일 다운로드
            STM.I.PopupOk(this, m_PopupParent.transform, "클라이언트 업데이트", "신규 업데이트가 있습니다.\n스토어로 이동합니다.", "CallBack", "ok_업데이트");
        }
        else
        {
            string _s_type = Net_ST.I.LOADTEXT("SOCIAL_TYPE", string.Empty);
            string _id = Net_ST.I.LOADTEXT("LOGIN_UID", string.Empty);
            // When a social type is stored, quick join and login are skipped and only
            // IS_FIRST_PLAY is saved as "false".
            if (!string.IsNullOrEmpty(_s_type))
            {
                Net_ST.I.SAVETEXT("IS_FIRST_PLAY", "false"); //라벨서버에 일단 이전 플레이 상태 저장
                m_UI_SATATE = UI_STATE.CHECK_POLICY;
                yield break;
            }

            // Without a stored UID, QUICK_JOIN runs to completion before QUICK_LOGIN starts.
            if (string.IsNullOrEmpty(_id))
            {
                yield return StartCoroutine(Net_ST.I.QUICK_JOIN());
            }
            yield return StartCoroutine(Net_ST.I.QUICK_LOGIN());

            m_UI_SATATE = UI_STATE.CHECK_POLICY;
        }
    }

    /// <summary>
    /// Loads MainScene. The push to STD is guarded by m_isPushed, so it happens once per instance.
    /// </summary>
    void Goto_Next_Scene()
    {
        string _sceneName = "MainScene";

        //[STD 저장]
        if (!m_isPushed)
        {
            m_isPushed = true;
            STD.I.Local_Push1();
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene(_sceneName);
    }

    #region ------------------------------------ 약관
    /// <summary>
    /// For NONE, it goes straight to the next scene if the terms were already accepted, or on
    /// Android with a non-Korean system language. Otherwise it opens the terms popup and marks it
    /// SHOWING. OPENED loads the next scene, and SHOWING does nothing.
    /// </summary>
    public void Show_Policy()
    {
        switch (STD.I.m_isView_MainPolicy)
        {
            case VIEW_STATE.NONE:
                {
                    if (STD.I.MAINMENU_POLICY)
                    {
                        //이미 약관에 동의했을대
                        Goto_Next_Scene();
                        return;
                    }

                    if (Application.platform == RuntimePlatform.Android && Application.systemLanguage != SystemLanguage.Korean)
                    {
                        Goto_Next_Scene();
                        return;
                    }
                    


                    GameObject _pop_p = Make_Popup(m_PopupPolicy);
                    // Null means another popup already sits under m_PopupParent. The state stays
                    // NONE, so the attempt repeats next frame.
                    if (_pop_p == null)
                    {
                        return;
                    }

                    _pop_p.GetComponent<ScriptPopupPolicy>().Init_Callback(this, "CallBack", "ok_약관동의", "ok_약관거부");
                    STD.I.m_isView_MainPolicy = VIEW_STATE.SHOWING;
                }
                break;
            case VIEW_STATE.OPENED:
                {
                    Goto_Next_Scene();
                }
                break;
        }
    }
    #endregion --------------------------------- 약관


    /// <summary>
    /// Refuses to add a popup while m_PopupParent has any child, unless _isMust is true. Otherwise
    /// it instantiates, activates and parents the prefab, copying the parent's local scale onto the
    /// new object.
    /// </summary>
    GameObject Make_Popup(GameObject _Prefab, bool _isMust = false)
    {
        if (!_isMust && m_PopupParent.transform.childCount != 0)
        {
            return null;
        }

        GameObject _go = GameObject.Instantiate(_Prefab);
        _go.SetActive(true);
        _go.transform.parent = m_PopupParent.transform;
        _go.transform.localScale = m_PopupParent.transform.localScale;

        return _go;
    }

    void OnDestroy()
    {
        AF_STM.I.Resource_Clear();
    }
}
