/*
 * Runs the in-game scene. On start it loads the saved nick and gem count into shared state through
 * Net_ST's offline load and restarts the banner ad. Each frame it mirrors Net_ST's gem count into
 * a label. Button handlers save a gem increment or a death-stage entry through the offline save;
 * after saving a death stage it moves to the guide scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SceneGame : MonoBehaviour, MonoBehaviour_Event
{


    public GameObject m_PopupParent;
    public UILabel m_Label_Gem;

    /// <summary>
    /// Last gem value shown. Starting at -1 makes the first UpdateMoney write the label, unless the
    /// shared count is also -1.
    /// </summary>
    int INVEN_GEM = -1;
    // Use this for initialization
    void Start()
    {
        //초기 내용 읽어오기
        {

            // Keys are pre-filled with the defaults empty nick and "0" gems. OFF_Load fills them,
            // and its callback copies them into STD and Net_ST.
            Dictionary<string, string> _data = new Dictionary<string, string>();
            _data.Add("nick", string.Empty);

            _data.Add("gem", "0");

            StartCoroutine(Net_ST.I.OFF_Load(_data, () =>
            {
                STD.I.m_myNick = _data["nick"];

                Net_ST.I.INVEN_GEM = int.Parse(_data["gem"]);



            }));



        }

        //씬변경시  배너광고 다시시작
        {
            G.Ads.BannerAd.Start();
        }




    }
    #region ShopManager, MessageBox_Manager, process <------------------------------
    public void CallBack(string _type)
    {
    }
    #endregion -------------------------------> ShopManager, MessageBox_Manager, process

    public void Event(MSG_TYPE _msg_type, MSG_paser _msg)
    {
        switch (_msg_type)
        {
            case MSG_TYPE.NONE:

                break;
        }
    }

    void Update()
    {
        UpdateMoney();
    }

    public void AddGem_10()
    {

        Dictionary<string, string> _data = new Dictionary<string, string>();
        // Saves the current count plus 10, so 25 is saved as "35". The label only changes when
        // Net_ST.I.INVEN_GEM itself changes.
        _data.Add("gem", (Net_ST.I.INVEN_GEM + 10).ToString());


        StartCoroutine(Net_ST.I.OFF_Save(_data, () =>
        {
            string _debug_str = "[SET]";
            foreach (string _key in _data.Keys)
            {

                _debug_str += "  [" + _key + ":" + _data[_key] + "]";
            }
            Debug.LogWarning(_debug_str);


        }));


    }

    public void Send_Death_Stage(GameObject _text)
    {
        try
        {
            // An empty field loads the guide scene without saving. A filled field is saved, and
            // the scene loads inside the save callback. An exception thrown in this block also
            // loads the guide scene.
            if (string.IsNullOrEmpty(_text.GetComponent<UIInput>().value))
            {
                //글이 비면..  그대로 패스
                SceneManager.LoadScene("MainScene_guide");
            }
            else
            {

                Dictionary<string, string> _data = new Dictionary<string, string>();
                _data.Add("death_stage", _text.GetComponent<UIInput>().value);


                StartCoroutine(Net_ST.I.OFF_Save(_data, () =>
                {
                    string _debug_str = "[SET]";
                    foreach (string _key in _data.Keys)
                    {

                        _debug_str += "  [" + _key + ":" + _data[_key] + "]";
                    }
                    Debug.LogWarning(_debug_str);

                    SceneManager.LoadScene("MainScene_guide");

                }));
            }
        }
        catch
        {
            //에러가 뜨면.. 그대로 패스
            SceneManager.LoadScene("MainScene_guide");


        }
    }


    //디버그용 포인트 추가
    public void AddPoint_50()
    {

        STD.I.PLAYING_POINT += 50;
    }

    public void UpdateMoney()
    {
        // Compares against the cached value so the label text is set only when the count changes,
        // not every frame.
        if (INVEN_GEM != Net_ST.I.INVEN_GEM)
        {
            INVEN_GEM = Net_ST.I.INVEN_GEM;
            m_Label_Gem.text = Net_ST.I.INVEN_GEM.ToString();
        }
    }

    void OnDestroy()
    {
        AF_STM.I.Resource_Clear();
    }
}
