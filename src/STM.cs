/*
 * Gathers shared client services behind an eagerly created singleton: building NGUI popups from
 * Resources prefabs, mapping server error codes to error popups, scheduling local notifications,
 * looking up CSV tables with a per-file cache, localizing text, and downloading textures with a
 * disk cache. Trans is the centre of text localization. It finds a row in the lang table by
 * matching column 0, reads the column chosen by Lang_X, and reorders Arabic runs. Tables are read
 * from StreamingAssets through PATH_SA, parsed once, then served from Dic_DataTable. Dialog popups
 * share one layout: instantiate, parent, copy scale, step one unit lower on z, and raise the panel
 * depth above the parent.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Text.RegularExpressions;
using System;
using VoxelBusters;
using VoxelBusters.NativePlugins;
using System.Text;

public class STM
{
    private NetSocket NET_SOCKET;
    /// <summary>
    /// Holds parsed tables keyed by file name without extension. Each grid is a set of rows of
    /// cells, indexed [row][column].
    /// </summary>
    private Dictionary<string, string[][]> Dic_DataTable = new Dictionary<string, string[][]>();

    /// <summary>
    /// -1 marks the language column as not yet resolved; Lang_X fills it in.
    /// </summary>
    private int m_lang_x = -1;

    /// <summary>
    /// These two fields carry a back-key release from its frame to a later call of Is_PRESS_BACK.
    /// </summary>
    private bool m_pre_press_back = false;
    private object m_last_press_popup = null;
    /// <summary>
    /// Runs when the static instance is created. It keeps the screen awake and caches the NetSocket
    /// on the GUI_Mgr object. If that lookup throws, the exception is swallowed and GetSOCKET
    /// returns null.
    /// </summary>
    private STM()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        try { NET_SOCKET = GameObject.Find("GUI_Mgr").GetComponent<NetSocket>(); }
        catch { }
    }
    private static STM instance = new STM();
    public static STM I
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// A two-step check meant to be polled each frame with the same object. In the frame Escape is
    /// released, every call returns false and the last caller's object is recorded. A later call
    /// with that same object returns true once and clears the state. Calls with any other object
    /// keep returning false.
    /// </summary>
    public bool Is_PRESS_BACK(object _obj)
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            m_pre_press_back = true;
            m_last_press_popup = _obj;
            return false;
        }

        if (m_pre_press_back && m_last_press_popup == _obj)
        {
            m_last_press_popup = null;
            m_pre_press_back = false;
            return true;
        }

        return false;
    }
    /// <summary>
    /// Resolves once and then caches. It starts at column 0, switches to the TABLE_LANG_X value
    /// named EN if one exists, then to the value whose name matches Net_ST.I.m_LANG ignoring case.
    /// Example: m_LANG "fr" with no FR member falls back to EN. Assigning -1 forces a new lookup.
    /// </summary>
    public int Lang_X
    {
        get
        {
            if (m_lang_x != -1) return m_lang_x;

            m_lang_x = 0;

            foreach (Enum _Lang_X in Enum.GetValues(typeof(TABLE_LANG_X)))
            {
                if (_Lang_X.ToString().ToUpper() == "EN") m_lang_x = (int)(TABLE_LANG_X)_Lang_X;
            }
            foreach (Enum _Lang_X in Enum.GetValues(typeof(TABLE_LANG_X)))
            {
                if (_Lang_X.ToString().ToUpper() == Net_ST.I.m_LANG.ToUpper()) m_lang_x = (int)(TABLE_LANG_X)_Lang_X;
            }

            return m_lang_x;
        }
        set
        {
            m_lang_x = value;
        }
    }
    /// <summary>
    /// Eyecatch and loading overlays are only parented and scaled. Unlike the dialogs, they keep
    /// the position and panel depth the prefab sets. _moveScene is handed to the eyecatch script.
    /// </summary>
    public GameObject PopupEyecatch(Transform _parent, bool _IsFadeOut, string _moveScene = null)
    {
        GameObject _obj_eyeCatch = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Ui_Popup/PopupEyeCatch"));
        _obj_eyeCatch.SetActive(true);
        _obj_eyeCatch.transform.parent = _parent;
        _obj_eyeCatch.transform.localScale = _parent.localScale;
        _obj_eyeCatch.GetComponent<ScriptPopupEyeCatch>().Init(_IsFadeOut, _moveScene);

        return _obj_eyeCatch;
    }
    public GameObject PopupLoading(Transform _parent)
    {
        GameObject _obj_loading = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Ui_Popup/PopupLoading"));
        _obj_loading.SetActive(true);
        _obj_loading.transform.parent = _parent;
        _obj_loading.transform.localScale = _parent.localScale;

        return _obj_loading;
    }
    /// <summary>
    /// Spawned under the sender, one unit lower on z, with a panel depth 10 above the sender's, so
    /// the sender needs a UIPanel. ScriptFlyItem receives the start and end points and the optional
    /// end callback.
    /// </summary>
    public GameObject FlyItem(MonoBehaviour _sender, Vector3 _pos_start, Vector3 _pos_end, string _item_id, EventDelegate _end_ED = null)
    {
        GameObject _obj_flyItem = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Ui_Popup/FlyItem"));
        _obj_flyItem.SetActive(true);
        _obj_flyItem.transform.parent = _sender.transform;
        _obj_flyItem.transform.localScale = _sender.transform.localScale;
        _obj_flyItem.transform.localPosition = _sender.transform.localPosition + new Vector3(0, 0, -1);
        _obj_flyItem.GetComponent<UIPanel>().depth = _sender.GetComponent<UIPanel>().depth + 10;
		_obj_flyItem.GetComponent<ScriptFlyItem>().init_fly(_sender, _pos_start, _pos_end, _item_id, _end_ED);

        return _obj_flyItem;
    }
    /// <summary>
    /// The dialog builders share one layout. The popup script is initialized before activation. The
    /// object is then parented, given the parent's scale, placed one unit lower on z than the
    /// parent, and set 50 panel-depth levels above it so it draws over the parent. _parent must
    /// carry a UIPanel. Callbacks are passed as method names with return strings.
    /// </summary>
    public GameObject PopupExit(MonoBehaviour _sender, Transform _parent, string _title, string _text, string _Ok_method, string _Ok_return, string _Cancel_method = null, string _Cancel_return = null, ScriptPopupPause.POPUP_TYPE _view_type = ScriptPopupPause.POPUP_TYPE.EXIT)
    {
        GameObject _obj_popup = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Ui_Popup/PopupExit2"));
        _obj_popup.GetComponent<ScriptPopupPause>().init_yes_no(_sender, _Ok_method, _Ok_return, _Cancel_method, _Cancel_return, _title, _text, _view_type);
        _obj_popup.SetActive(true);
        _obj_popup.transform.parent = _parent;
        _obj_popup.transform.localScale = _parent.localScale;
        _obj_popup.transform.localPosition = _parent.localPosition + new Vector3(0, 0, -1);
        _obj_popup.GetComponent<UIPanel>().depth = _parent.GetComponent<UIPanel>().depth + 50;

        return _obj_popup;
    }
    public GameObject PopupOk(MonoBehaviour _sender, Transform _parent, string _title, string _text, string _Ok_method = null, string _Ok_return = null)
    {
        GameObject _obj_popup = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Ui_Popup/PopupOk1"));
        _obj_popup.GetComponent<ScriptPopupOk>().init_ok(_sender, _Ok_method, _Ok_return, _title, _text);
        _obj_popup.SetActive(true);
        _obj_popup.transform.parent = _parent;
        _obj_popup.transform.localScale = _parent.localScale;
        _obj_popup.transform.localPosition = _parent.localPosition + new Vector3(0, 0, -1);
        _obj_popup.GetComponent<UIPanel>().depth = _parent.GetComponent<UIPanel>().depth + 50;

        return _obj_popup;
    }
    /// <summary>
    /// Works like the string-callback overload but takes an EventDelegate; Default_Event uses it to
    /// send the OK press to MoveCi.
    /// </summary>
    public GameObject PopupOk(MonoBehaviour _sender, Transform _parent, string _title, string _text, EventDelegate _ok_ED)
    {
        GameObject _obj_popup = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Ui_Popup/PopupOk1"));
        _obj_popup.GetComponent<ScriptPopupOk>().init_ok(_sender, _ok_ED, _title, _text);
        _obj_popup.SetActive(true);
        _obj_popup.transform.parent = _parent;
        _obj_popup.transform.localScale = _parent.localScale;
        _obj_popup.transform.localPosition = _parent.localPosition + new Vector3(0, 0, -1);
        _obj_popup.GetComponent<UIPanel>().depth = _parent.GetComponent<UIPanel>().depth + 50;

        return _obj_popup;
    }
    /// <summary>
    /// Uses the same prefab as PopupOk, but init_yes_no sets it up with separate OK and cancel
    /// callbacks.
    /// </summary>
    public GameObject PopupYesNo(MonoBehaviour _sender, Transform _parent, string _title, string _text, string _Ok_method, string _Ok_return, string _Cancel_method = null, string _Cancel_return = null)
    {
        GameObject _obj_popup = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Ui_Popup/PopupOk1"));
        _obj_popup.GetComponent<ScriptPopupOk>().init_yes_no(_sender, _Ok_method, _Ok_return, _Cancel_method, _Cancel_return, _title, _text);
        _obj_popup.SetActive(true);
        _obj_popup.transform.parent = _parent;
        _obj_popup.transform.localScale = _parent.localScale;
        _obj_popup.transform.localPosition = _parent.localPosition + new Vector3(0, 0, -1);
        _obj_popup.GetComponent<UIPanel>().depth = _parent.GetComponent<UIPanel>().depth + 50;

        return _obj_popup;
    }
    public GameObject PopupText(MonoBehaviour _sender, Transform _parent, string _Ok_method, string _Ok_return, string _title, string _text = "", string _order = "", bool _isMultiLine = true, bool isRed = false)
    {
        GameObject _obj_popup = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Ui_Popup/PopupText"));
        _obj_popup.GetComponent<ScriptPopupText>().init_ok(_sender, _Ok_method, _Ok_return, _title, _text, _order, _isMultiLine, isRed);
        _obj_popup.SetActive(true);
        _obj_popup.transform.parent = _parent;
        _obj_popup.transform.localScale = _parent.localScale;
        _obj_popup.transform.localPosition = _parent.localPosition + new Vector3(0, 0, -1);
        _obj_popup.GetComponent<UIPanel>().depth = _parent.GetComponent<UIPanel>().depth + 50;

        return _obj_popup;
    }
    /// <summary>
    /// Shows an error popup for a server status code. A null sender or parent does nothing, and so
    /// does any code not listed. Codes that set _force_quit give the OK button MoveCi, which loads
    /// CiScene; the rest show a plain OK popup.
    /// </summary>
    public void Default_Event(MonoBehaviour _sender, Transform _parent, MSG_TYPE _msg_type, MSG_paser _msg)
    {
        if (_sender == null) return;
        if (_parent == null) return;

        string _msg_text = string.Empty;
        bool _force_quit = false;

        switch (_msg_type)
        {
            case MSG_TYPE.SERVER_MSG_BAD_CHUNK: //청크값이 틀렸음
                _msg_text = "청크값이 틀렸음";
                _force_quit = true;
                break;
            case MSG_TYPE.SERVER_MSG_TYPE_NOT_FOUND: //없는 형식을 요청했음
                _msg_text = "없는 형식을 요청";
                break;
            case MSG_TYPE.SERVER_MSG_EMPTY_PACKET: //빈 메세지를 보냈음
                _msg_text = "빈 메세지를 보냈음";
                break;
            case MSG_TYPE.SERVER_MSG_SERVER_BUSY: //서버 혼잡, 20초 뒤에 재시도 바람
                _msg_text = "서버 혼잡, 20초 뒤에 재시도 바람";
                break;
            case MSG_TYPE.SERVER_MSG_DUPLICATE_LOGIN: //다른 기기에서 해당 계정으로 접속 했음
                _msg_text = "다른 기기에서 해당 계정으로 접속을 하였습니다.\n게임을 종료 합니다.";
                _force_quit = true;
                break;
            case MSG_TYPE.SERVER_MSG_BLOCK_USER: //유저가 블록됬음
                // Reads two tokens from the message in order. First comes the block end time in
                // yyyy-MM-dd-HH-mm form, parsed with the invariant culture; a token in any other
                // form makes ParseExact throw. Second comes the reason, appended to the text.
                DateTime EndDate = DateTime.ParseExact(_msg.NextToken(), "yyyy-MM-dd-HH-mm", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);

                _msg_text = "시스템에 의해 " + EndDate.ToString("[yyyy년 MM월 dd일 HH시]") + " 까지\n 게임 접속을 제한 합니다.\n사유 : " + _msg.NextToken();
                break;
            case MSG_TYPE.SERVER_MSG_FAIL: //실패
                _msg_text = "실패";
                break;
            case MSG_TYPE.SERVER_MSG_LOGIN_FIRST: //로그인 먼저 해야함
                _msg_text = "로그인 먼저 해야함";
                break;
            case MSG_TYPE.SERVER_MSG_REQ_INVALID_VAL: //요청한 값이 잘못 되었음
                _msg_text = "잘못된 값을 요청하였음";
                break;
            case MSG_TYPE.SERVER_MSG_NOT_FOUND_ID: //아이디를 찾을 수 없음
                _msg_text = "아이디를 찾을 수 없습니다.";
                break;
            case MSG_TYPE.SERVER_MSG_LOG_OUT_FIRST: //로그아웃 먼저 해야함
                _msg_text = "로그아웃을 먼저 해야함";
                _force_quit = true;
                break;
            case MSG_TYPE.SERVER_MSG_ALREADY_USE_VAL: //이미 존재하는 데이터
                _msg_text = "중복된 닉네임입니다.";
                break;
            case MSG_TYPE.SERVER_MSG_NO_PUSH_ID: //Push 값이 등록되지 않음
                _msg_text = "Push 값 미등록";
                break;
            case MSG_TYPE.SERVER_MSG_NO_OS_TYPE: //OS 타입이 등록되지 않음
                _msg_text = "OS 타입(1:and,2:ios) 값 미등록";
                break;
            case MSG_TYPE.SERVER_MSG_PASSWORD_WRONG: //패스워드가 틀림
                _msg_text = "패스워드 틀렸음";
                break;
            case MSG_TYPE.SERVER_MSG_NO_TASK_PERMISSION: //작업 권한이 없음
                _msg_text = "작업 권한이 없음";
                break;
            case MSG_TYPE.SERVER_MSG_SOCIAL_TOKENS_EXPIRE: //Social 엑세스토큰 이 유효하지않음
                _msg_text = "Social 엑세스토큰 이 유효하지않음";
                break;
            case MSG_TYPE.SERVER_MSG_DB_MAINTENANCE: //서버 점검중
                // Appends the next message token to the maintenance text.
                _msg_text = "서버 점검중\n" + _msg.NextToken();
                break;
            default: return;
        }

        if (_force_quit) PopupOk(_sender, _parent, "오류", _msg_text, new EventDelegate(MoveCi));
        else PopupOk(_sender, _parent, "오류", _msg_text);
    }
    public void MoveCi()
    {
        SceneManager.LoadScene("CiScene");
    }
    public string PATH_SA(string _filePath)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return Application.streamingAssetsPath + "/" + _filePath;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "file://" + Application.streamingAssetsPath + "/" + _filePath;
        }
        else // in editor
        {
            return "file://" + Application.streamingAssetsPath + "/" + _filePath;
        }
    }
    public void RequestLocalNotificationPermissions()
    {
        NotificationManager.RequestPermissions();
        
    }
    /// <summary>
    /// Schedules one non-repeating local notification _sec seconds from now under _id.
    /// </summary>
    public void Local_PUSH(string _id, string _title, string _msg, int _sec)
    {
        NotificationManager.ScheduleLocalNotification(_id, _title, _msg, _sec, null, eNotificationRepeatInterval.NONE);
    }
	public void Local_PUSH_CancelAll()
	{
		NotificationManager.CancelAllLocalNotifications ();
	}

    /// <summary>
    /// Table_Num and Table_Text index [row _y][column _x]. Table_Num throws if the cell is not
    /// integer text.
    /// </summary>
    public int Table_Num(string _u8csv_fileName, int _x, int _y)
    {
        return int.Parse(Table_Load(_u8csv_fileName)[_y][_x]);
    }
    public string Table_Text(string _u8csv_fileName, int _x, int _y)
    {
        return Table_Load(_u8csv_fileName)[_y][_x];
    }
    /// <summary>
    /// Returns the first row whose cell in column _targetX equals _findVal, or -1. The search text
    /// is normalized first: every CR is removed, then each LF becomes CRLF. So "a\nb" and "a\r\nb"
    /// both become "a\r\nb", which matches cells stored with CRLF line breaks.
    /// </summary>
    public int Table_FindRow(string _u8csv_fileName, int _targetX, string _findVal)
    {
        string[][] _tableDatas = Table_Load(_u8csv_fileName);

        _findVal = _findVal.Replace("\r", string.Empty).Replace("\n", "\r\n");

        for (int _i = 0; _i < _tableDatas.Length; _i++)
        {
            if (_findVal.Equals(_tableDatas[_i][_targetX]))
                return _i;
        }

        return -1;
    }
    /// <summary>
    /// Returns the cached grid, dropping and reloading any null entry. Otherwise it reads
    /// table/&lt;name&gt;.u8csv from StreamingAssets, loops until WWW reports done, parses the text
    /// with CsvParser and caches the result. Any exception is logged and null is returned.
    /// </summary>
    private string[][] Table_Load(string _u8csv_fileName)
    {
        try
        {
            if (Dic_DataTable.ContainsKey(_u8csv_fileName))
            {
                if (Dic_DataTable[_u8csv_fileName] == null) Dic_DataTable.Remove(_u8csv_fileName);
                else return Dic_DataTable[_u8csv_fileName];
            }

            string filePath = I.PATH_SA("table/" + _u8csv_fileName + ".u8csv");
            WWW _www = new WWW(filePath);
            while (true) { if (_www.isDone) break; }

            CsvParser _parser = new CsvParser();
            System.IO.StringReader _reader = new System.IO.StringReader(_www.text);
            string[][] _grid = _parser.Parse(_reader);

            Dic_DataTable.Add(_u8csv_fileName, _grid);

            return Dic_DataTable[_u8csv_fileName];
        }
        catch (Exception e)
        {
            Debug.LogError("TableLoad 에러 : " + e.ToString());
        }

        return null;
    }

    /// <summary>
    /// Both resource helpers loop until WWW completes, then return its text or its audio clip.
    /// </summary>
    public string GetResource_String(string _filePath)
    {
        WWW _www = new WWW(_filePath);
        while (true) { if (_www.isDone) break; }
        return _www.text;
    }
    public AudioClip GetResource_Sound(string _filePath)
    {
        WWW _www = new WWW(_filePath);
        while (true) { if (_www.isDone) break; }
        return _www.GetAudioClip();
    }

    public void SaveString(string _key, string _val)
    {
        PlayerPrefs.SetString(_key, _val);
    }
    public string LoadString(string _key)
    {
        // PlayerPrefs.GetString returns an empty string for a missing key.
        return PlayerPrefs.GetString(_key);
    }
    public NetSocket GetSOCKET()
    {
        return NET_SOCKET;
    }
    /// <summary>
    /// Replaces every tag matched by &lt;...&gt; with replaceStr. It then shrinks CRLF runs in
    /// three passes (four to one, three to one, two to one) and turns &amp;nbsp; into a space.
    /// Example: five CRLFs become two after the first pass, stay two after the second, and become
    /// one after the third.
    /// </summary>
    public string ReplaceHtmlTag(string orgText, string replaceStr)
    {
        string pattern = "<[^>]+>";

        Regex regEx = new Regex(pattern);
        string ret = regEx.Replace(orgText, replaceStr);
        ret = ret.Replace("\r\n\r\n\r\n\r\n", "\r\n");
        ret = ret.Replace("\r\n\r\n\r\n", "\r\n");
        ret = ret.Replace("\r\n\r\n", "\r\n");
        ret = ret.Replace("&nbsp;", " ");
        return ret;
    }
    /// <summary>
    /// Always logs the message. Only Android and iOS also show a short native toast, and the title
    /// is only logged.
    /// </summary>
    public void ShowToast(string messgae, string title = "")
    {
        Debug.Log("SHOW TOAST : " + messgae + " - " + title);
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                NPBinding.UI.ShowToast(messgae, eToastMessageLength.SHORT);
                break;
            case RuntimePlatform.IPhonePlayer:
                NPBinding.UI.ShowToast(messgae, eToastMessageLength.SHORT);
                break;
        }
    }

    /// <summary>
    /// Returns the input unchanged when it is not found in column 0 of the lang table or when the
    /// lookup throws. A found row yields the text in the Lang_X column, with Arabic runs reordered.
    /// </summary>
    public string Trans(string _origin_text)
    {
        try
        {
            int _row = I.Table_FindRow("lang", 0, _origin_text);
            if (_row >= 0)
            {
                _origin_text = I.Table_Text("lang", I.Lang_X, _row);
                _origin_text = Invert_ArabicText(_origin_text);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Localization 에러:" + e.Message);
        }

        return _origin_text;
    }
    /// <summary>
    /// Works on the UTF-16 little-endian bytes, where each odd index holds a character's high byte.
    /// For each run of consecutive characters with high byte 0x06, it swaps characters from both
    /// ends inward to reverse the run, then resumes after it. Example: Arabic characters at
    /// positions 2 to 4 give i = 5 and j = 9, so the loop runs ((9-5)/2+1)/2 = 1 time and swaps
    /// positions 2 and 4.
    /// </summary>
    static string Invert_ArabicText(string s)
    {
        //아랍어는 영어와 반대로 쓰고 읽기때문에 뒤집어줘야함
        // 1. 변환전 유니코드 byte array 에서 아랍어는 앞부분 unicode가 0x0600대로 시작함
        byte[] bytes = Encoding.Unicode.GetBytes(s);

        for (int i = 1; i < bytes.Length; i += 2)
        {
            if (bytes[i] == 0x06)
            {
                // string => char[]
                char[] array = s.ToCharArray();
                // 2. 변환전 유니코드 byte array 에서 0x0600대의 시작과 끝지점 찾기
                int j = i;
                for (; j + 2 < bytes.Length; j += 2)
                    if (bytes[j + 2] != 0x06)
                        break;

                // 3. 바뀔 지점의 시작과 끝도 바꿔줌 (예. 시작은 41에서 끝 21로바꿔줌)
                for (int k = 0; k < ((j - i) / 2 + 1) / 2; k++)
                {
                    char tmp = array[i / 2 + k]; ;
                    array[i / 2 + k] = array[j / 2 - k];
                    array[j / 2 - k] = tmp;
                }

                //char[] => string
                s = new string(array);
                // 4. 다음 찾기 위치 갱신
                i = j;
            }
        }
        return s;
    }

    /// <summary>
    /// Wraps the texture so the callback always receives an object; m_texture stays null when
    /// loading fails.
    /// </summary>
    public class Texture2DResult
    {
        public Texture2D m_texture = null;
    }

    /// <summary>
    /// A coroutine that hands a texture for a URL to completeAction. It uses a disk cache file
    /// named by the URL's hash code under Banner in the persistent data path. A cached file is
    /// decoded and returned without network access. An exception while reading it is swallowed and
    /// the method falls through to download.
    /// </summary>
    public IEnumerator Load_Texture(string _textureUrl, System.Action<Texture2DResult> completeAction = null)
    {
        Debug.Log("[Load_Texture - 인터넷 경로] : " + _textureUrl);
        string _findPath = Path.Combine(PathHelper.persistentDataPath, "Banner/" + _textureUrl.GetHashCode().ToString());
        var _textureResult = new Texture2DResult();
        Debug.Log("[Load_Texture - 저장 경로] : " + _findPath);
        try
        {
            if (File.Exists(_findPath))
            {
                byte[] _imageData = File.ReadAllBytes(_findPath);
                _textureResult.m_texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                _textureResult.m_texture.LoadImage(_imageData);
                if (completeAction != null)
                {
                    completeAction(_textureResult);
                }
                yield break;
            }
        }
        catch { }

        if (_textureResult.m_texture == null)
        {
            using (WWW www = new WWW(_textureUrl))
            {
                while (!www.isDone)
                {
                    yield return www;
                }

                // On a download error the callback gets the result with a null texture, and
                // nothing is written to the cache.
                if (www.error != null)
                {
                    if (completeAction != null)
                    {
                        completeAction(_textureResult);
                    }
                    yield break;
                }
                else
                {
                    _textureResult.m_texture = www.texture;
                }
            }

            FileInfo file = new FileInfo(_findPath);
            // FileInfo.Directory.Create does nothing if the Banner directory already exists. The
            // PNG is written before the callback runs, so the next call finds it on disk.
            file.Directory.Create();
            File.WriteAllBytes(_findPath, _textureResult.m_texture.EncodeToPNG());
            if (completeAction != null)
            {
                completeAction(_textureResult);
            }
        }
        yield break;
    }
}
