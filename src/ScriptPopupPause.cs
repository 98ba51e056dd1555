/*
 * Runs a popup with OK, cancel and close controls that also lists store products fetched from a
 * server. A caller sets it up through init_yes_no, which binds the caller's methods to the
 * buttons. Update moves the state from CREATED to READY_TOUCH once the shadow's fade tween stops,
 * and only then do Escape and the close methods act. Start launches Check_List, which refreshes
 * the saved list when the server version differs, rebuilds one row per entry from the template row
 * and loads each icon through ImageLoad. For the EXIT type, Scroll_List then cycles the rows until
 * Press_URL stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScriptPopupPause : MonoBehaviour, MonoBehaviour_Event
{
    public enum UI_STATE
    {
        CREATED,
        READY_TOUCH,
        CLOSE_ANI,
        CLOSED,
    }
    public enum POPUP_TYPE
    {
        EXIT,
        OTHERS,
    }

    /// <summary>
    /// Update sets READY_TOUCH; the close methods set CLOSE_ANI, and Closed sets CLOSED.
    /// </summary>
    public UI_STATE m_UI_SATATE;

    public UISprite m_frame;
    public GameObject m_titleLabel;
    public GameObject m_textLabel;
    public GameObject m_sprite_shadow;
    public GameObject m_BtnOk;
    /// <summary>
    /// Read by the bound OK callback through its EventDelegate parameter field rather than being
    /// passed directly.
    /// </summary>
    public string m_Ok_return;
    public GameObject m_BtnCancel;
    public string m_Cancel_return;
    public GameObject m_BtnClose;

    public GameObject m_item_panel;
    public GameObject m_item_table;
    public GameObject m_item_rowObj;

    /// <summary>
    /// Row objects by name: the template row under its own name plus one clone per list entry,
    /// keyed Item_0, Item_1 and so on.
    /// </summary>
    private Dictionary<string, GameObject> m_dicRow = new Dictionary<string, GameObject>();
    /// <summary>
    /// Store id per row key, read by Click_URL through the clicked row's name.
    /// </summary>
    private Dictionary<string, string> m_dicProduct = new Dictionary<string, string>();
    /// <summary>
    /// Set from the texture-load callback and consumed once in Update, so the table is repositioned
    /// in the frame loop after icons arrive.
    /// </summary>
    private bool m_tableRepaint;

    private POPUP_TYPE m_popup_type;
    /// <summary>
    /// Handle to the auto-scroll coroutine so Press_URL can stop it; null when none is running.
    /// </summary>
    private Coroutine m_co_Wheel;

    public void init_yes_no(MonoBehaviour _sender, string _Yes_method, string _Yes_return, string _No_method, string _No_return, string _title, string _text, POPUP_TYPE _view_type)
    {
        m_popup_type = _view_type;

        switch (m_popup_type)
        {
            case POPUP_TYPE.EXIT:
                break;
            case POPUP_TYPE.OTHERS:
                // OTHERS layout: both anchors of OK drop by its x offset, e.g. OK at x 150 moves
                // left by 150. The text label is collapsed and hidden, cancel is hidden, and the
                // frame grows by 400.
                m_BtnOk.GetComponent<UISprite>().leftAnchor.absolute -= (int)m_BtnOk.transform.localPosition.x;
                m_BtnOk.GetComponent<UISprite>().rightAnchor.absolute -= (int)m_BtnOk.transform.localPosition.x;

                m_textLabel.GetComponent<UILabel>().topAnchor.absolute = m_textLabel.GetComponent<UILabel>().bottomAnchor.absolute;

                m_BtnCancel.SetActive(false);
                m_textLabel.SetActive(false);

                m_frame.height += 400;
                break;
        }
        
        // Callbacks are added only when a sender and a yes method are given.
        if (_sender != null && _Yes_method != null)
        {
            m_Ok_return = _Yes_return;
            m_Cancel_return = _No_return;

            EventDelegate edYes = new EventDelegate(_sender, _Yes_method);
            // Binds the callback's first parameter to this component's m_Ok_return field, so the
            // method named by _Yes_method receives _Yes_return on click; that method is expected
            // to take a parameter.
            edYes.parameters[0].obj = gameObject.GetComponent<ScriptPopupPause>();
            edYes.parameters[0].field = "m_Ok_return";

            EventDelegate.Add(m_BtnOk.GetComponent<UIButton>().onClick, edYes);


            if (_No_method != null)
            {
                EventDelegate edNo = new EventDelegate(_sender, _No_method);
                edNo.parameters[0].obj = gameObject.GetComponent<ScriptPopupPause>();
                edNo.parameters[0].field = "m_Cancel_return";

                // Cancel, the close button and a tap on the shadow all run the same no callback
                // with _No_return.
                EventDelegate.Add(m_BtnCancel.GetComponent<UIButton>().onClick, edNo);
                EventDelegate.Add(m_BtnClose.GetComponent<UIButton>().onClick, edNo);
                EventDelegate.Add(m_sprite_shadow.GetComponent<UIEventTrigger>().onClick, edNo);
            }
        }

        m_titleLabel.GetComponent<UILabel>().text = _title;
        m_textLabel.GetComponent<UILabel>().text = _text;
    }
    #region UnityMethod

    public void Event(MSG_TYPE _msg_type, MSG_paser _msg)
    {
        
    }

    // Use this for initialization
    void Start()
    {
        m_UI_SATATE = UI_STATE.CREATED;

        // The template row is registered so Check_List can tell it apart from clones, then hidden
        // until the list has entries.
        m_dicRow.Add(m_item_rowObj.name, m_item_rowObj);
        m_item_rowObj.SetActive(false);

        StartCoroutine(Check_List());

        // When an active object named ContinuePopup exists, OK is hidden and cancel is moved to x
        // 0.
        if (GameObject.Find("ContinuePopup") && GameObject.Find("ContinuePopup").activeSelf)
        {
            m_BtnOk.SetActive(false);
            m_BtnCancel.transform.localPosition = new Vector3(0, m_BtnCancel.transform.localPosition.y);
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (m_UI_SATATE)
        {
            case UI_STATE.CREATED:
                {
                    // The popup becomes touchable only after the shadow's fade tween has disabled
                    // itself.
                    if (!m_sprite_shadow.GetComponent<TweenAlpha>().isActiveAndEnabled)
                    {
                        m_UI_SATATE = UI_STATE.READY_TOUCH;
                    }
                }
                break;
        }

        if (m_tableRepaint)
        {
            m_tableRepaint = false;
            m_item_table.GetComponent<UITable>().Reposition();
            m_item_panel.GetComponent<UIScrollView>().ResetPosition();
        }

        if (m_UI_SATATE == UI_STATE.READY_TOUCH)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Escape acts as a cancel click and triggers whatever callbacks are bound to the
                // cancel button.
                m_BtnCancel.GetComponent<UIButton>().SendMessage("OnClick");
            }
        }
    }

    

    #endregion // UnityMethod

    #region ScrollMethod

    IEnumerator Scroll_List()
    {
        // With only the template row there is nothing to cycle.
        if (m_dicRow.Count <= 1)
        {
            yield break;
        }

        while (true)
        {
            // Each row in turn has its centering component enabled for one frame and then waits
            // three seconds; the loop repeats until the coroutine is stopped.
            foreach (var _go in m_dicRow.Values)
            {
                _go.GetComponent<UICenterOnChild>().enabled = true;
                yield return new WaitForEndOfFrame();
                _go.GetComponent<UICenterOnChild>().enabled = false;
                yield return new WaitForSeconds(3);
            }
        }
    }

    IEnumerator Check_List()
    {
        bool _is_new = false;
        // When offline, the saved list is used as it is, and debug builds show a toast saying so.
        if (Net_ST.I.Get_State() == SOCKET_STATE.DISCONNECT) //오프라인으로
        {
            if (Debug.isDebugBuild)
            {
                STM.I.ShowToast("[오프라인] 기존의 리스트 불러오기", string.Empty);
            }
        }
        else
        {
            Net_ST.QueueObj _result = new Net_ST.QueueObj();
            Net_ST.I.OfferWall_ver(this);
            yield return StartCoroutine(Net_ST.I.Receive_Coroutine(this, _result));

            // As with the list reply below, the first token is skipped; the second holds the
            // server's version.
            _result.m_msg_receive.NextToken();
            string _ver_new = _result.m_msg_receive.NextToken();
            string _ver_old = Net_ST.I.LOADTEXT("OFFERWALL_VER", string.Empty);

            // The list is fetched again only when the version request succeeded and the version
            // differs from the saved one.
            _is_new = _result.IsError == Net_ST.QueueObj.ERROR_STATE.OK && _ver_old != _ver_new;
            //ver가 다르면 새롭게 불러오기
            if (_is_new)
            {
                string _storeType = string.Empty;
                // The store type sent with the list request depends on the platform, and other
                // platforms send an empty string.
                switch (Application.platform)
                {
                    case RuntimePlatform.Android: _storeType = "google"; break;
                    case RuntimePlatform.IPhonePlayer: _storeType = "apple"; break;
                    default: _storeType = string.Empty; break;
                }

                Net_ST.I.OfferWall_list(this, _storeType);
                yield return StartCoroutine(Net_ST.I.Receive_Coroutine(this, _result));

                // On failure the saved version and list stay unchanged and no rows are built,
                // because the coroutine exits here.
                if (_result.IsError != Net_ST.QueueObj.ERROR_STATE.OK)
                {
                    Debug.LogError("네트워크 에러 Check_List_0: " + _result.m_netType + "[" + _result.m_msg_sand + "]");
                    STM.I.Default_Event(this, transform, _result.m_netType, _result.m_msg_receive);
                    yield break;
                }

                _result.m_msg_receive.NextToken();
                // The version is saved together with the list so a later check can skip the
                // download when nothing has changed.
                Net_ST.I.SAVETEXT("OFFERWALL_VER", _ver_new);
                Net_ST.I.SAVETEXT("OFFERWALL_LIST", _result.m_msg_receive.GetText());
            }
        }

        // From here the list is read from saved text in every case, whether it was just fetched or
        // left from an earlier run.
        MSG_paser _msg = new MSG_paser(Net_ST.I.LOADTEXT("OFFERWALL_LIST", string.Empty), 0);

        int _max = 0;
        try
        {
            // The first token is the entry count; a missing or non-numeric token leaves _max at 0,
            // so no rows are built.
            _max = int.Parse(_msg.NextToken());
        }
        catch
        {

        }

        m_dicProduct.Clear();

        // Clones from an earlier build are destroyed before the dictionary is reset; the template
        // row is kept.
        foreach (var _clone in m_dicRow.Values)
        {
            if (_clone != m_item_rowObj)
            {
                GameObject.Destroy(_clone);
            }
        }
        m_dicRow.Clear();
        m_dicRow.Add(m_item_rowObj.name, m_item_rowObj); //등록되지 않은 놈들을 지우기 위해  필요함

        // The template stays visible only when there is at least one entry.
        m_item_rowObj.SetActive(_max > 0);
        for (int i = 0; i < _max; i++)
        {
            // Each entry takes five tokens: the second is the store id and the fourth the icon
            // URL. For i 0 the row key is Item_0.
            _msg.NextToken();
            string _id = _msg.NextToken();
            _msg.NextToken();
            string _icon = _msg.NextToken();
            _msg.NextToken();
            string _key = "Item_" + i;

            if (m_dicRow.ContainsKey(_key) == false)
            {
                // Each clone is placed under the table, given the table's scale and put on the UI
                // layer.
                GameObject _go = GameObject.Instantiate(m_item_rowObj);
                _go.name = _key;
                _go.transform.parent = m_item_table.transform;
                _go.transform.localScale = m_item_table.transform.localScale;
                _go.layer = LayerMask.NameToLayer("UI");
                m_dicRow.Add(_key, _go);
            }

            if (m_dicProduct.ContainsKey(_key) == false)
            {
                m_dicProduct.Add(_key, _id);
            }

            // Rows stay hidden until their icon loads, so a null URL or a failed load leaves the
            // row hidden; icons load one after another.
            m_dicRow[_key].SetActive(false);
            yield return StartCoroutine(ImageLoad(m_dicRow[_key], _icon));
        }

        // Only the EXIT popup auto-scrolls.
        switch (m_popup_type)
        {
            case POPUP_TYPE.EXIT:
                this.m_co_Wheel = StartCoroutine(Scroll_List());
                break;
            case POPUP_TYPE.OTHERS:
                break;
        }


    }


    IEnumerator ImageLoad(GameObject target, string url)
    {
        if (url != null)
        {
            // The callback shows the row and requests a table relayout only when a texture
            // arrived.
            yield return STM.I.Load_Texture(url, (result) =>
            {
                if (result.m_texture != null)
                {
                    target.transform.Find("poster").gameObject.GetComponent<UITexture>().mainTexture = result.m_texture;
                    target.SetActive(true);
                    m_tableRepaint = true;
                }
            });
            yield return new WaitForEndOfFrame();
        }
    }

    #endregion // ScrollMethod

    #region Methos

    public void Click_URL(GameObject _val_1)
    {
        // The clicked object must be one of the row clones, since its name is looked up as the row
        // key.
        string _id = m_dicProduct[_val_1.name];

        // Empty ids, and ids containing comingsoon in any letter case, open nothing.
        if (string.IsNullOrEmpty(_id) || _id.ToLower().Contains("comingsoon"))
        {
            return;
        }

        // iOS gets an App Store link built from the id. Every other platform gets a market link
        // carrying the id and a referrer of ow_ plus the build's product name.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                {
                    _id = "https://itunes.apple.com/app/id" + _id;
                }
                break;
            case RuntimePlatform.Android:
            default:
                {
                    _id = "market://details?id=" + _id + "&referrer=ow_" + G.BuildSettings.ProductName;
                }
                break;
        }
        if (string.IsNullOrEmpty(_id))
        {
            return;
        }
        Application.OpenURL(_id);
    }

    public void Click_OUR_COMPANY(GameObject _val_1)
    {
        // Opens a fixed store developer page.
        Application.OpenURL(@"https://play.google.com/store/apps/developer?id=Example%20Studio");
    }

    /// <summary>
    /// Stops the auto-scroll so the list stays on the current row; once the handle is cleared,
    /// later calls do nothing.
    /// </summary>
    public void Press_URL()
    {
        if (m_co_Wheel == null)
        {
            return;
        }
        StopCoroutine(m_co_Wheel);
        m_co_Wheel = null;
    }

    public void Close()
    {
        // Ignored unless the popup is ready, and the state change keeps a second call during the
        // closing tween from replaying it; it also sets the drill's bIsPauseStart flag.
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }
        m_UI_SATATE = UI_STATE.CLOSE_ANI;
        GetComponent<UIPlayTween>().Play(true);
        Debug.Log("게임종료 닫기 요청");
        BrickMove Drill = GameObject.Find("Drill").GetComponent<BrickMove>();
        Drill.bIsPauseStart = true;
    }

    public void Closed()
    {
        // Removes the popup only once the shadow has faded below 0.1 alpha, so a call before the
        // tween finishes leaves it in place.
        if (m_sprite_shadow.GetComponent<UISprite>().alpha < 0.1f)
        {
            m_UI_SATATE = UI_STATE.CLOSED;
            Destroy(gameObject);
        }
    }

    public void GoHome()
    {
        // Clears the global pause flag before going home.
        if (Amazing_STM.Instance.isPause)
            Amazing_STM.Instance.isPause = false;

        Amazing_STM.Instance.GoHome();

    }

    public void Close_Watch_Success()
    {
        // Same guard and tween as Close, but it restores normal time scale, clears the pause flag
        // and tells the drill to continue.
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }

        m_UI_SATATE = UI_STATE.CLOSE_ANI;
        GetComponent<UIPlayTween>().Play(true);
        Time.timeScale = 1f;
        Debug.Log("게임종료 닫기 요청");
        BrickMove _Drill = GameObject.Find("Drill").GetComponent<BrickMove>();
        Amazing_STM.Instance.isPause = false;
        _Drill.ContinueReset();
    }

    public void Close_Watch_fail()
    {
        // Same closing steps as Close_Watch_Success, but the pause flag is left as it is and the
        // drill is told the watch failed.
        if (m_UI_SATATE != UI_STATE.READY_TOUCH)
        {
            return;
        }

        m_UI_SATATE = UI_STATE.CLOSE_ANI;
        GetComponent<UIPlayTween>().Play(true);
        Time.timeScale = 1f;
        Debug.Log("게임종료 닫기 요청");
        BrickMove _Drill = GameObject.Find("Drill").GetComponent<BrickMove>();
        _Drill.UCCWatch_fail();
    }

    #endregion // Methos
}
