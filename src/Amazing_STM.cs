using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Text;
using System.Collections.Generic;

public class Amazing_STM : MonoBehaviour {
    //싱글톤
    static Amazing_STM _instance = null;
    public static Amazing_STM Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Amazing_STM)) as Amazing_STM;

                if (_instance == null)
                {
                    Debug.LogError("There is no active amazing_STM object");
                }
            }
            return _instance;
        }
    }

    private BrickMove brickmove;
    public int m_nAni;
    public int m_nAnil;
    public int m_nAnir;
    public int m_nPulse;
    public int m_nGold = 100000;
    public int m_nContinueCount = 2;
    public int m_pStarCost;
    public bool isPause = false;
    public bool isStartPause = false;


    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    #if UNITY_ANDROID
        
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;
        }
    #endif

        m_nContinueCount = GOROCKET_Defines.nMaxContinueCount;

        CharacterSelectCheck Check = new CharacterSelectCheck();

        Dictionary<string, string> _char_data = new Dictionary<string, string>();
        _char_data.Add("char_select", "");

        StartCoroutine(Net_ST.I.OFF_Load(_char_data, () =>
        {
            if (_char_data["char_select"] == "")
            {
                Check.m_nSelectCheck = new int[GOROCKET_Defines.nCharacterCount];
                Check.m_nSelectCheck[0] = 1;

                _char_data["char_select"] = JsonUtility.ToJson(Check, true);
                StartCoroutine(Net_ST.I.OFF_Save(_char_data, () =>
                {
                    return;
                }));
            }
            else
            {
                Check = JsonUtility.FromJson<CharacterSelectCheck>(_char_data["char_select"]);
            }

            for (int i = 0; i < GOROCKET_Defines.nCharacterCount; i++)
            {
                if (Check.m_nSelectCheck[i] == 1)
                {
                    SetRocketAni(40073 + i * 3, 40074 + i * 3, 40075 + i * 3, 40136 + i);
                    break;
                }
            }
        }));
    }

    public D_Int32 GetScore()
    {
        if (GameObject.Find("Drill"))
        {
            brickmove = GameObject.Find("Drill").GetComponent<BrickMove>();
            return brickmove.GetScore();
        }
        else
        {
            return 0;
        }
    }

    public bool IsBestBreak()
    {
        if (GameObject.Find("Drill"))
        {
            brickmove = GameObject.Find("Drill").GetComponent<BrickMove>();
            return brickmove.bBestBreak;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 캐릭터 선택 후 로켓에 이미지 보이게
    /// </summary>
    public void SetRocketAni(int nAni, int nAnil, int nAnir, int nPulse)
    {
        m_nAni = nAni;
        m_nAnil = nAnil;
        m_nAnir = nAnir;
        m_nPulse = nPulse;
    }

    public void SetStarCost(int starcost)
    {
        m_pStarCost = starcost;
    }

    public void StartGame()
    {
        CharacterSelectCheck Check = new CharacterSelectCheck();

        if (isPause == true)
        {
            isPause = false;
        }


        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            TweenAlpha obj = GameObject.Find("WidgedParent").GetComponent<TweenAlpha>();
            obj.enabled = true;
        }

        Dictionary<string, string> _char_data = new Dictionary<string, string>();
        _char_data.Add("char_select", "");

        StartCoroutine(Net_ST.I.OFF_Load(_char_data, () =>
        {
            if (_char_data["char_select"] == "")
            {
                Check.m_nSelectCheck = new int[GOROCKET_Defines.nCharacterCount];
                Check.m_nSelectCheck[0] = 1;

                _char_data["char_select"] = JsonUtility.ToJson(Check);
                StartCoroutine(Net_ST.I.OFF_Save(_char_data, () =>
                {
                    return;
                }));
            }
            else
            {
                Check = JsonUtility.FromJson<CharacterSelectCheck>(_char_data["char_select"]);
            }

            for (int i = 0; i < GOROCKET_Defines.nCharacterCount; i++)
            {
                if (Check.m_nSelectCheck[i] == 1)
                {
                    SetRocketAni(40073 + i * 3, 40074 + i * 3, 40075 + i * 3, 40136 + i);
                    break;
                }
                else if (i == GOROCKET_Defines.nCharacterCount - 1 && Check.m_nSelectCheck[i] == 0)
                {
                    SetRocketAni(40073, 40074, 40075, 40136);
                }
            }
        }));
    }

    public void GoHome()
    {
        m_nContinueCount = GOROCKET_Defines.nMaxContinueCount;
        m_pStarCost = 0;
        SceneManager.LoadScene("MainScene");
    }

    public void UseStar()
    {
        
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void SetRocketPriceInfo()
    {
        CharacterPrice cp_info = new CharacterPrice();
        cp_info.m_price = new int[GOROCKET_Defines.nCharacterCount];

        cp_info.m_price[0] = 0;
        cp_info.m_price[1] = 50;
        cp_info.m_price[2] = 100;
        cp_info.m_price[3] = 100;
        cp_info.m_price[4] = 200;
        cp_info.m_price[5] = 200;
        cp_info.m_price[6] = 300;
        cp_info.m_price[7] = 300;
        cp_info.m_price[8] = 400;
        cp_info.m_price[9] = 400;
        cp_info.m_price[10] = 500;
        cp_info.m_price[11] = 500;
        cp_info.m_price[12] = 1000;
        cp_info.m_price[13] = 1000;
        cp_info.m_price[14] = 1500;
        cp_info.m_price[15] = 1500;
        cp_info.m_price[16] = 2000;
        cp_info.m_price[17] = 2000;
        cp_info.m_price[18] = 5000;
        cp_info.m_price[19] = 5000;
        cp_info.m_price[20] = 10000;

        string jd = "";
        jd = JsonUtility.ToJson(cp_info, true);

        Net_ST.I.SAVETEXT("rocket_price", jd);
    }

    #region -시크릿 로컬 저장-

    public void SAVETEXT(string _key, string _val)
    {
        string k = Invers_233(_key);
        string v = Invers_233(GetHash(SystemInfo.deviceUniqueIdentifier + _val).ToString() + "," + _val);
        PlayerPrefs.SetString(k, System.Convert.ToBase64String(Encoding.UTF8.GetBytes(v)));

        if (Debug.isDebugBuild) Debug.LogWarning("[[SAVETEXT]] - " + _key + ":" + _val);
    }

    public string LOADTEXT(string _key, string _default)
    {
        try
        {
            string k = Invers_233(_key);
            if (!PlayerPrefs.HasKey(k))
                return _default;

            string vv = Invers_233(Encoding.UTF8.GetString(System.Convert.FromBase64String(PlayerPrefs.GetString(k, System.Convert.ToBase64String(Encoding.UTF8.GetBytes(_default))))));
            int sep = vv.IndexOf(",");
            string val = vv.Substring(sep + 1);
            if (vv.Substring(0, sep).Equals(GetHash(SystemInfo.deviceUniqueIdentifier + val).ToString()))
                _default = val;

            if (Debug.isDebugBuild) Debug.LogWarning("[[LOADTEXT]] - " + _key + ":" + _default);
        }
        catch { if (Debug.isDebugBuild) Debug.LogError("Error LOADTEXT"); }

        return _default;
    }

    public int GetHash(string text)
    {
        byte[] chars = Encoding.UTF8.GetBytes(text);

        if (chars.Length == 0) return 0;
        int hash = 245245245;
        int shift = hash;
        for (int i = chars.Length - 1; i >= 0; i--)
        {
            hash ^= (chars[i] << (shift = shift + chars[i]) % 32);
        }
        hash = (int)((hash << 1 & 0xffffffff) ^ (hash >> 1 & 0xffffffff));
        return hash < 0 ? -hash : hash;
    }

    #endregion



    public string Invers_233(string result)
    {
        char[] InversCode = new char[result.Length];

        for (int i = 0; i < result.Length; i++)
        {
            InversCode[i] = (char)(((int)(result[i] & 7) << 3) + ((int)(result[i] & 56) >> 3) + (result[i] & 65472));
        }

        return new string(InversCode);
    }
}
