/*
 * Singleton game server client. Connect opens TCP on a background thread that queues its results,
 * and Update_Socket runs them on the main thread. Send writes one escaped line and keeps the
 * request in m_list_send. Each reply line that isn't an alert completes the oldest pending request
 * and moves it to m_list_done, where a waiting Receive_Coroutine takes it or Update_Socket hands
 * it to the sender's Event. Each Close bumps m_gen, so queued results of an older connection are
 * ignored. Local keys live in Amazing_STM; keys OFF_SAVE hasn't confirmed are listed under
 * "OFF_DIRTY".
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using LitJson;
using UnityEngine;

// the game server's client: one TCP line a message (MSG_paser), replies in the order of the requests
public class Net_ST
{
    /// <summary>
    /// One request and, once matched, its reply. The reply's type replaces m_netType, IsError is
    /// set, and m_msg_receive reads from the reply's body.
    /// </summary>
    public class QueueObj
    {
        public enum ERROR_STATE { OK, ERROR }
        public QueueObj() { }
        public QueueObj(MonoBehaviour_Event sender, MSG_TYPE type, string send)
        {
            m_sender = sender;
            m_netType = type;
            m_msg_sand = send;
        }
        public MonoBehaviour_Event m_sender;
        public MSG_paser m_msg_receive;
        public MSG_TYPE m_netType;
        public string m_msg_sand;
        public ERROR_STATE IsError;
        /// <summary>
        /// Runs on the main thread when the reply is matched, before the sender's Event or
        /// coroutine sees it. It gets its own parser, so reading in it does not move m_msg_receive.
        /// </summary>
        public Action<QueueObj, MSG_paser> m_complete;
    }

    public int INVEN_GEM;
    public string m_LANG
    {
        get
        {
            // "ko" only for a Korean system language, "en" for every other.
            return Application.systemLanguage == SystemLanguage.Korean ? "ko" : "en";
        }
    }
    public Dictionary<int, JsonData> DIC_JSON_PRICE_DB;
    public JsonData JSON_INVEN_NOW;
    public Dictionary<string, Texture2D> eventImage = new Dictionary<string, Texture2D>();

    private SOCKET_STATE m_state = SOCKET_STATE.DISCONNECT;
    /// <summary>
    /// Bumped by each Close. Background results carry the value they started with and are dropped
    /// once it no longer matches.
    /// </summary>
    private int m_gen;
    private TcpClient m_tcp;
    private StreamWriter m_writer;
    private bool m_isLogin;
    private MonoBehaviour_Event m_connect_sender;
    private Amazing_STM m_local;
    private ConcurrentQueue<Action> m_queue = new ConcurrentQueue<Action>();
    /// <summary>
    /// Requests written and not yet answered, oldest first; replies are matched to them by
    /// position.
    /// </summary>
    private List<QueueObj> m_list_send = new List<QueueObj>();
    /// <summary>
    /// Answered or failed requests not yet delivered to their sender.
    /// </summary>
    private List<QueueObj> m_list_done = new List<QueueObj>();
    /// <summary>
    /// Per sender, how many Receive_Coroutines are waiting. Keys compare by reference, and while a
    /// sender has an entry, Update_Socket leaves its replies for the coroutine.
    /// </summary>
    private Dictionary<MonoBehaviour_Event, int> m_dic_wait = new Dictionary<MonoBehaviour_Event, int>(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// Forms that get SERVER_ALERT and SERVER_MSG_DUPLICATE_LOGIN lines; Call_Event drops a form
    /// once it is destroyed.
    /// </summary>
    private List<MonoBehaviour_Event> m_list_alert = new List<MonoBehaviour_Event>();

    private static Net_ST instance = new Net_ST();
    public static Net_ST I
    {
        get
        {
            return instance;
        }
    }
    private Net_ST()
    {
    }

    #region 접속
    public void Connect(bool isReconnect, MonoBehaviour_Event sender)
    {
        m_connect_sender = sender;
        // The sender is replaced before this check, so during an attempt already in progress the
        // latest caller is the one told if it fails. A reconnect also does nothing while
        // connected.
        if (isReconnect && m_state != SOCKET_STATE.DISCONNECT)
        {
            return;
        }
        // Close bumps m_gen and fails all pending requests, so a fresh attempt abandons the old
        // connection.
        Close();

        m_state = SOCKET_STATE.CONNECTING;
        int _gen = m_gen;
        // Read here, on the main thread, before the thread starts.
        string _host = G.BuildSettings.ServerHost;
        int _port = G.BuildSettings.ServerPort;

        System.Threading.Thread _thread = new System.Threading.Thread(() =>
        {
            TcpClient _tcp = new TcpClient();
            try
            {
                // nothing answers: the attempt ends after a second
                using (new System.Threading.Timer(_o => { if (!_tcp.Connected) _tcp.Dispose(); }, null, 1000, System.Threading.Timeout.Infinite))
                {
                    // Connect blocks. If the timer disposes the client first, Connect throws and
                    // the catch reports failure.
                    _tcp.Connect(_host, _port);
                }
            }
            catch
            {
                _tcp.Dispose();
                // A null client tells On_Connect the attempt failed.
                m_queue.Enqueue(() => On_Connect(_gen, null));
                return;
            }
            // Queued before any line, so the main thread has the writer before it handles the
            // first reply.
            m_queue.Enqueue(() => On_Connect(_gen, _tcp));
            try
            {
                StreamReader _reader = new StreamReader(_tcp.GetStream(), new UTF8Encoding(false));
                string _line;
                // Ends at end of stream or on an exception, e.g. when Close disposes the client;
                // either way On_Close is queued.
                while ((_line = _reader.ReadLine()) != null)
                {
                    string _text = _line;
                    m_queue.Enqueue(() => On_Line(_gen, _text));
                }
            }
            catch { }
            m_queue.Enqueue(() => On_Close(_gen));
        });
        _thread.IsBackground = true;
        _thread.Start();
    }

    void On_Connect(int _gen, TcpClient _tcp)
    {
        // A result from an older attempt: its client is disposed, not kept.
        if (_gen != m_gen)
        {
            if (_tcp != null) _tcp.Dispose();
            return;
        }
        if (_tcp == null)
        {
            m_state = SOCKET_STATE.DISCONNECT;
            Call_Event(m_connect_sender, MSG_TYPE.SERVER_NOTFOUND, new MSG_paser(string.Empty, 0));
            return;
        }
        m_tcp = _tcp;
        m_writer = new StreamWriter(_tcp.GetStream(), new UTF8Encoding(false));
        // "\n" gives the same line end on every platform, and AutoFlush sends each WriteLine at
        // once.
        m_writer.NewLine = "\n";
        m_writer.AutoFlush = true;
        m_state = SOCKET_STATE.MSGREADY;
    }

    void On_Close(int _gen)
    {
        // A close from an older connection must not tear down the current one.
        if (_gen == m_gen)
        {
            Close();
        }
    }

    void Close()
    {
        // Bumped first, so anything the old thread still queues is ignored.
        m_gen++;
        m_state = SOCKET_STATE.DISCONNECT;
        m_isLogin = false;
        if (m_tcp != null)
        {
            m_tcp.Dispose();
            m_tcp = null;
        }
        // Each pending request fails with SERVER_NOTFOUND and goes to the done list, so waiting
        // coroutines end and senders are told.
        foreach (QueueObj _q in m_list_send)
        {
            Fail(_q);
        }
        m_list_send.Clear();
    }

    public SOCKET_STATE Get_State()
    {
        return m_state;
    }

    public bool IsConnect()
    {
        return m_state == SOCKET_STATE.MSGREADY;
    }

    public void Exit()
    {
        Close();
    }

    public void Regist_AlertForm(MonoBehaviour_Event form)
    {
        if (!m_list_alert.Contains(form))
        {
            m_list_alert.Add(form);
        }
    }

    public void ACCOUNT_Init()
    {
        // Clearing the saved uid makes QUICK_LOGIN send nothing, and clearing OFF_DIRTY forgets
        // keys not yet sent.
        m_isLogin = false;
        SAVETEXT("LOGIN_UID", string.Empty);
        SAVETEXT("OFF_DIRTY", string.Empty);
    }

    public void Clear_Coroutine(MonoBehaviour_Event sender)
    {
        // Drops this sender's waits and undelivered replies. Requests still pending stay and are
        // delivered when answered.
        m_dic_wait.Remove(sender);
        m_list_done.RemoveAll(_q => _q.m_sender == sender);
    }
    #endregion

    #region 송수신
    QueueObj Send(MonoBehaviour_Event _sender, MSG_TYPE _type, params string[] _tokens)
    {
        // Type name, then each escaped token: Send(s, PRIVATE_VAL_SET, "a|b", "1") writes
        // "PRIVATE_VAL_SET|a\pb|1".
        StringBuilder _text = new StringBuilder(_type.ToString());
        foreach (string _token in _tokens)
        {
            _text.Append('|').Append(MSG_paser.Escape(_token));
        }

        QueueObj _q = new QueueObj(_sender, _type, _text.ToString());
        if (m_state == SOCKET_STATE.MSGREADY)
        {
            try
            {
                m_writer.WriteLine(_q.m_msg_sand);
                // Added only after the write succeeds, keeping the list in step with what the
                // server received.
                m_list_send.Add(_q);
                return _q;
            }
            catch
            {
                // A failed write closes the connection, failing all pending requests; this one
                // then fails below.
                Close();
            }
        }
        // When not connected, the request fails at once but is still returned. Fail runs before
        // the caller can set m_complete, so a completion set afterwards does not run for it.
        Fail(_q);
        return _q;
    }

    void Fail(QueueObj _q)
    {
        _q.m_netType = MSG_TYPE.SERVER_NOTFOUND;
        _q.IsError = QueueObj.ERROR_STATE.ERROR;
        _q.m_msg_receive = new MSG_paser(string.Empty, 0);
        if (_q.m_complete != null) _q.m_complete(_q, new MSG_paser(string.Empty, 0));
        m_list_done.Add(_q);
    }

    void On_Line(int _gen, string _line)
    {
        if (_gen != m_gen)
        {
            return;
        }

        MSG_paser _msg = new MSG_paser(_line, 0);
        MSG_TYPE _type;
        // A first token that names no MSG_TYPE becomes SERVER_MSG_TYPE_NOT_FOUND.
        if (!Enum.TryParse(_msg.NextToken(), out _type))
        {
            _type = MSG_TYPE.SERVER_MSG_TYPE_NOT_FOUND;
        }
        // Offset of the body: for "INVEN_MONEY|gem|5" the rest is "gem|5", so 17 - 5 = 12, just
        // past the first '|'.
        int _start = _line.Length - _msg.GetText().Length;

        // Alerts go to every registered form and take no pending request, so later replies still
        // match in order.
        if (_type == MSG_TYPE.SERVER_ALERT || _type == MSG_TYPE.SERVER_MSG_DUPLICATE_LOGIN)
        {
            if (_type == MSG_TYPE.SERVER_MSG_DUPLICATE_LOGIN)
            {
                m_isLogin = false;
            }
            foreach (MonoBehaviour_Event _form in m_list_alert.ToArray())
            {
                // Each form gets its own parser, since reading advances it.
                Call_Event(_form, _type, new MSG_paser(_line, _start));
            }
            return;
        }

        // A reply with nothing pending is dropped.
        if (m_list_send.Count == 0)
        {
            return;
        }
        QueueObj _q = m_list_send[0];
        m_list_send.RemoveAt(0);

        _q.m_netType = _type;
        // Any type whose name begins "SERVER_MSG_" counts as an error, SERVER_MSG_TYPE_NOT_FOUND
        // included. The reply type may differ from the request's.
        _q.IsError = _type.ToString().StartsWith("SERVER_MSG_") ? QueueObj.ERROR_STATE.ERROR : QueueObj.ERROR_STATE.OK;
        _q.m_msg_receive = new MSG_paser(_line, _start);
        if (_q.m_complete != null) _q.m_complete(_q, new MSG_paser(_line, _start));
        m_list_done.Add(_q);
    }

    // NetSocket.Update: the lines read so far (waiting a moment for an answer that is due), then the replies that no coroutine waits for go to their sender's Event
    public void Update_Socket()
    {
        // Waits only when a result is expected.
        if (m_state == SOCKET_STATE.CONNECTING || m_list_send.Count != 0)
        {
            System.Threading.SpinWait.SpinUntil(() => !m_queue.IsEmpty, 50);   // a loopback answer lands in this frame
        }

        Action _act;
        while (m_queue.TryDequeue(out _act))
        {
            _act();
        }

        for (int i = 0; i < m_list_done.Count;)
        {
            QueueObj _q = m_list_done[i];
            // Replies whose sender has a waiting coroutine stay for it. The rest go to Event, and
            // Call_Event drops those with a null sender, such as OFF_SAVE's.
            if (_q.m_sender != null && m_dic_wait.ContainsKey(_q.m_sender))
            {
                i++;
                continue;
            }
            m_list_done.RemoveAt(i);
            Call_Event(_q.m_sender, _q.m_netType, _q.m_msg_receive);
        }
    }

    void Call_Event(MonoBehaviour_Event _target, MSG_TYPE _type, MSG_paser _msg)
    {
        // A null target or a destroyed Unity object gets nothing and is taken off the alert list.
        if (_target == null || (_target is UnityEngine.Object && (_target as UnityEngine.Object) == null))
        {
            m_list_alert.Remove(_target);
            return;
        }
        try
        {
            // Exceptions are logged, so one failing handler doesn't stop delivery of the rest.
            _target.Event(_type, _msg);
        }
        catch (Exception _e)
        {
            Debug.LogError("Net_ST Event 에러: " + _type + " " + _e);
        }
    }

    /// <summary>
    /// Call right after Send with the same sender. While it runs, that sender's replies come here
    /// instead of to its Event, and result receives the reply.
    /// </summary>
    public IEnumerator Receive_Coroutine(MonoBehaviour_Event sender, QueueObj result)
    {
        int _count;
        m_dic_wait.TryGetValue(sender, out _count);
        m_dic_wait[sender] = _count + 1;

        QueueObj _q = null;
        while (true)
        {
            // Pumps the socket itself, so the reply can arrive in the same frame and without
            // NetSocket.
            Update_Socket();
            _q = m_list_done.FirstOrDefault(_o => _o.m_sender == sender);
            // Ends once a reply for the sender is done, or once it has nothing pending. For a
            // failed Send, Fail has already put the request in the done list.
            if (_q != null || !m_list_send.Any(_o => _o.m_sender == sender))
            {
                break;
            }
            yield return null;
        }

        if (m_dic_wait.TryGetValue(sender, out _count))
        {
            if (_count <= 1) m_dic_wait.Remove(sender);
            else m_dic_wait[sender] = _count - 1;
        }

        // When nothing was pending or done for this sender, result gets a SERVER_NOTFOUND error
        // through Fail.
        if (_q == null)
        {
            _q = new QueueObj(sender, MSG_TYPE.NONE, string.Empty);
            Fail(_q);
        }
        m_list_done.Remove(_q);

        // Copied into the caller's object, since an iterator cannot return a value.
        result.m_netType = _q.m_netType;
        result.IsError = _q.IsError;
        result.m_msg_receive = _q.m_msg_receive;
        result.m_msg_sand = _q.m_msg_sand;
    }
    #endregion

    #region 로컬 저장 (Amazing_STM 의 시크릿 로컬 저장)
    Amazing_STM Local()
    {
        if (m_local == null)
        {
            // Reuses an Amazing_STM already in the scene. Otherwise it creates one on an object
            // that is activated only after the component is added.
            m_local = UnityEngine.Object.FindObjectOfType(typeof(Amazing_STM)) as Amazing_STM;
            if (m_local == null)
            {
                GameObject _go = new GameObject("Amazing_STM");
                _go.SetActive(false);
                m_local = _go.AddComponent<Amazing_STM>();
                _go.SetActive(true);
            }
        }
        return m_local;
    }

    public string LOADTEXT(string key, string defaultValue)
    {
        return Local().LOADTEXT(key, defaultValue);
    }

    public void SAVETEXT(string key, string value)
    {
        Local().SAVETEXT(key, value);
    }

    // keys saved while the server could not take them ("OFF_DIRTY": key|key..)
    List<string> Dirty_Keys()
    {
        // An empty OFF_DIRTY gives an empty list.
        return LOADTEXT("OFF_DIRTY", string.Empty).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    void Dirty_Set(IEnumerable<string> _keys, bool _isDirty)
    {
        List<string> _dirty = Dirty_Keys();
        foreach (string _key in _keys)
        {
            // Remove then Add keeps each key once; keys marked again move to the end.
            _dirty.Remove(_key);
            if (_isDirty) _dirty.Add(_key);
        }
        SAVETEXT("OFF_DIRTY", string.Join("|", _dirty));
    }

    void Save_Server(List<string> _keys)
    {
        // Only when logged in; offline saves stay dirty for the next login.
        if (!m_isLogin || _keys.Count == 0)
        {
            return;
        }
        List<string> _tokens = new List<string>();
        foreach (string _key in _keys)
        {
            // Tokens alternate key and value: ["gem","5","gold","10"] is sent as
            // "OFF_SAVE|gem|5|gold|10".
            _tokens.Add(_key);
            _tokens.Add(LOADTEXT(_key, string.Empty));
        }
        // No sender, so the reply only runs m_complete; keys turn clean only when the server
        // answers OK.
        QueueObj _q = Send(null, MSG_TYPE.OFF_SAVE, _tokens.ToArray());
        _q.m_complete = (_o, _msg) =>
        {
            if (_o.IsError == QueueObj.ERROR_STATE.OK) Dirty_Set(_keys, false);
        };
    }

    void Set_Local(string _key, string _value)
    {
        SAVETEXT(_key, _value);
        // The value came from the server, so the key is clean. "gem" also refreshes INVEN_GEM and
        // must hold an integer.
        Dirty_Set(new string[] { _key }, false);
        if (_key == "gem")
        {
            INVEN_GEM = int.Parse(_value);
        }
    }

    public IEnumerator OFF_Load(Dictionary<string, string> data, Action complete)
    {
        if (m_isLogin)
        {
            // Pushes dirty keys first. Replies come in order, so if that OFF_SAVE succeeds, its
            // completion has cleared the keys it saved before the OFF_LOAD reply is read.
            Save_Server(Dirty_Keys());

            QueueObj _result = new QueueObj();
            // A new sender per call, so Receive_Coroutine takes only this reply.
            ScriptNet _sander = new ScriptNet();
            Send(_sander, MSG_TYPE.OFF_LOAD, data == null ? new string[0] : data.Keys.ToArray());
            yield return Receive_Coroutine(_sander, _result);

            if (_result.IsError == QueueObj.ERROR_STATE.OK)
            {
                List<string> _dirty = Dirty_Keys();
                string _key;
                // Reads key and value pairs until an empty key; keys still dirty keep their local
                // value.
                while ((_key = _result.m_msg_receive.NextToken()) != string.Empty)
                {
                    string _value = _result.m_msg_receive.NextToken();
                    if (!_dirty.Contains(_key))
                    {
                        SAVETEXT(_key, _value);
                    }
                }
            }
        }

        // Runs offline too. LOADTEXT keeps the given value as the default for keys never saved.
        if (data != null)
        {
            foreach (string _key in data.Keys.ToArray())
            {
                data[_key] = LOADTEXT(_key, data[_key]);
            }
        }
        if (complete != null) complete();
    }

    public IEnumerator OFF_Save(Dictionary<string, string> data, Action complete)
    {
        foreach (string _key in data.Keys)
        {
            SAVETEXT(_key, data[_key]);
            if (_key == "gem") INVEN_GEM = int.Parse(data[_key]);
        }
        // Marked dirty before sending, so a save made offline, or one the server never confirms,
        // is sent again at the next login.
        Dirty_Set(data.Keys, true);
        Save_Server(data.Keys.ToList());

        // Called without waiting for the server's reply.
        if (complete != null) complete();
        yield break;
    }
    #endregion

    #region 계정
    public IEnumerator QUICK_JOIN(Action<Net_Result> complete = null)
    {
        Net_Result _net_result = new Net_Result();
        QueueObj _result = new QueueObj();
        ScriptNet _sander = new ScriptNet();
        Send(_sander, MSG_TYPE.QUICK_JOIN, SystemInfo.deviceUniqueIdentifier);
        yield return Receive_Coroutine(_sander, _result);

        if (_result.IsError == QueueObj.ERROR_STATE.OK)
        {
            // The first reply token is skipped and the second is saved as LOGIN_UID. This does not
            // set m_isLogin; QUICK_LOGIN does.
            _result.m_msg_receive.NextToken();
            SAVETEXT("LOGIN_UID", _result.m_msg_receive.NextToken());
            _net_result.IsSuccess = true;
        }
        if (complete != null) complete(_net_result);
    }

    public IEnumerator QUICK_LOGIN(Action<Net_Result> complete = null)
    {
        Net_Result _net_result = new Net_Result();
        string _uid = LOADTEXT("LOGIN_UID", string.Empty);
        // With no saved uid, no request goes out and the result stays false.
        if (!string.IsNullOrEmpty(_uid))
        {
            QueueObj _result = new QueueObj();
            ScriptNet _sander = new ScriptNet();
            Send(_sander, MSG_TYPE.QUICK_LOGIN, _uid);
            yield return Receive_Coroutine(_sander, _result);

            if (_result.IsError == QueueObj.ERROR_STATE.OK)
            {
                m_isLogin = true;
                // Logged in first, so Save_Server will send the dirty keys.
                Save_Server(Dirty_Keys());
                _net_result.IsSuccess = true;
            }
        }
        if (complete != null) complete(_net_result);
    }

    public void Call_SocialLogin(MonoBehaviour_Event sender, string socialType, string socialId, string token, string apkType)
    {
        QueueObj _q = Send(sender, MSG_TYPE.SOCIAL_LOGIN, socialType, socialId, token, apkType);
        _q.m_complete = (_o, _msg) =>
        {
            // Runs before the sender's Event sees the reply, so the login state is already set by
            // then.
            if (_o.IsError == QueueObj.ERROR_STATE.OK)
            {
                m_isLogin = true;
                Save_Server(Dirty_Keys());
            }
        };
    }

    public void Call_SocialLink(MonoBehaviour_Event sender, string socialType, string socialId, bool force)
    {
        Send(sender, MSG_TYPE.SOCIAL_LINK, socialType, socialId, force ? "true" : "false");
    }

    public void Call_Logout(MonoBehaviour_Event sender)
    {
        // Cleared before sending, so no OFF_SAVE goes out after logout.
        m_isLogin = false;
        Send(sender, MSG_TYPE.LOGOUT);
    }
    #endregion

    #region 값
    public void Call_PublicValue(MonoBehaviour_Event sender, string key)
    {
        Send(sender, MSG_TYPE.PUBLIC_VALUE, key);
    }

    public void Call_PrivateValGet(MonoBehaviour_Event sender, string key)
    {
        Send(sender, MSG_TYPE.PRIVATE_VAL_GET, key);
    }

    public void Call_PrivateValSet(MonoBehaviour_Event sender, string key, string value)
    {
        QueueObj _q = Send(sender, MSG_TYPE.PRIVATE_VAL_SET, key, value);
        _q.m_complete = (_o, _msg) =>
        {
            // The local copy takes the sent value only once the server answers OK.
            if (_o.IsError == QueueObj.ERROR_STATE.OK) Set_Local(key, value);
        };
    }

    // reply: key|new total
    public void Call_PrivateValAdd(MonoBehaviour_Event sender, string key, int add)
    {
        QueueObj _q = Send(sender, MSG_TYPE.PRIVATE_VAL_ADD, key, add.ToString());
        _q.m_complete = (_o, _msg) =>
        {
            // Key and new total are read from the reply, e.g. "gem|120" stores 120 under "gem".
            if (_o.IsError == QueueObj.ERROR_STATE.OK) Set_Local(_msg.NextToken(), _msg.NextToken());
        };
    }

    // reply: gem|n|gold|n|heart2|n
    public void Call_InvenMoney(MonoBehaviour_Event sender)
    {
        QueueObj _q = Send(sender, MSG_TYPE.INVEN_MONEY);
        _q.m_complete = (_o, _msg) =>
        {
            if (_o.IsError != QueueObj.ERROR_STATE.OK) return;
            string _key;
            // Pairs until an empty key. Each goes through Set_Local, so "gem" also updates
            // INVEN_GEM.
            while ((_key = _msg.NextToken()) != string.Empty)
            {
                Set_Local(_key, _msg.NextToken());
            }
        };
    }
    #endregion

    #region 상점
    // reply: ok|[{uid, is_buy, buy_gem, buy_gold, buy_heart}..]
    public void Call_InvenDB(MonoBehaviour_Event sender)
    {
        QueueObj _q = Send(sender, MSG_TYPE.INVEN_DB);
        _q.m_complete = (_o, _msg) =>
        {
            // A failed request has an empty body, so this check also skips failures.
            if (_msg.NextToken() != "ok") return;
            JsonData _jdata = JsonMapper.ToObject(_msg.NextToken());
            // A new dictionary replaces the old one; a repeated uid keeps the last entry.
            DIC_JSON_PRICE_DB = new Dictionary<int, JsonData>();
            for (int i = 0; i < _jdata.Count; i++)
            {
                DIC_JSON_PRICE_DB[(int)_jdata[i]["uid"]] = _jdata[i];
            }
        };
    }

    // reply: ok|{"item_list":[{id, count}..]}
    public void Call_InvenNow(MonoBehaviour_Event sender)
    {
        QueueObj _q = Send(sender, MSG_TYPE.INVEN_NOW);
        _q.m_complete = (_o, _msg) =>
        {
            if (_msg.NextToken() == "ok") JSON_INVEN_NOW = JsonMapper.ToObject(_msg.NextToken());
        };
    }

    // items: uid:count; reply: ok|inventory|gem, or why it failed
    public void Call_InvenBuy(MonoBehaviour_Event sender, string items)
    {
        QueueObj _q = Send(sender, MSG_TYPE.INVEN_BUY, items);
        _q.m_complete = (_o, _msg) =>
        {
            if (_msg.NextToken() != "ok") return;
            // Inventory JSON first, then the new gem count.
            JSON_INVEN_NOW = JsonMapper.ToObject(_msg.NextToken());
            Set_Local("gem", _msg.NextToken());
        };
    }

    /// <summary>
    /// These requests only send; the reply reaches the sender through its Event or a
    /// Receive_Coroutine, and no local state changes.
    /// </summary>
    public void Call_PakageDB(MonoBehaviour_Event sender)
    {
        Send(sender, MSG_TYPE.PAKAGE_DB);
    }
    #endregion

    #region 기타
    public void Call_MailAdmin(MonoBehaviour_Event sender, string title, string text, string kind)
    {
        Send(sender, MSG_TYPE.MAIL_ADMIN, title, text, kind);
    }

    public void Call_MailList(MonoBehaviour_Event sender, int start, int count)
    {
        Send(sender, MSG_TYPE.MAIL_LIST, start.ToString(), count.ToString());
    }

    public void Call_Ranking(MonoBehaviour_Event sender)
    {
        Send(sender, MSG_TYPE.RANKING);
    }

    public void OfferWall_ver(MonoBehaviour_Event sender)
    {
        Send(sender, MSG_TYPE.OFFERWALL_VER);
    }

    public void OfferWall_list(MonoBehaviour_Event sender, string storeType)
    {
        Send(sender, MSG_TYPE.OFFERWALL_LIST, storeType);
    }
    #endregion
}
