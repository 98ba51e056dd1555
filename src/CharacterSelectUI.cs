/*
 * Runs the ship selection window. On start it loads the saved selection and ownership arrays
 * through Net_ST.I.OFF_Load, fills in defaults on first run and saves them back. It then reads the
 * price list and builds one CharacterSlot per ship. Each slot's buy and select buttons call back
 * into OnBuySlot and OnSelect, which reload, change and resave the same saved keys, while nindex,
 * isSelected and isBuyed keep the screen's copy of that state. A small state machine accepts
 * touches and the back key only after the intro fade ends and the data is loaded, and Close
 * followed by Closed tears the window down.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class CharacterSelectUI : MonoBehaviour
{
    /// <summary>
    /// Window lifecycle: CREATED until both the intro fade and the data load finish, READY_TOUCH
    /// while accepting input, CLOSE_ANI while the closing tween plays, and CLOSED just before
    /// destruction.
    /// </summary>
    public enum UI_STATE
    {
        CREATED,
        READY_TOUCH,
        CLOSE_ANI,
        CLOSED
    }



    public GameObject CharacterSlotPrefab;
    public UIGrid slotParent;
    public GameObject m_sprite_shadow;
    public UIScrollView scroll;
    public GameObject shopPopup;
    public GameObject Grid;
    public GameObject m_PopupShop;
    public GameObject m_Gem;
    public UILabel m_Gem_label;
    public GameObject m_Ani_icon;

    /// <summary>
    /// Index of the currently selected ship; OnSelect uses it to clear the old saved flag and
    /// restore the old slot's button sprite.
    /// </summary>
    private int nindex;
    SceneMain scene;
    /// <summary>
    /// Count of owned ships, used only for the ownership achievements; OnBuySlot resets it to zero
    /// before and after recounting.
    /// </summary>
    int m_nMyCharacter;

    private CharacterSelectUI.UI_STATE m_UI_SATATE;

    public void Close()
    {


        // Ignored unless input is open, so repeated back presses or taps during the fade-in or the
        // closing tween don't restart the animation.
        if (m_UI_SATATE != CharacterSelectUI.UI_STATE.READY_TOUCH)
            return;

        m_UI_SATATE = CharacterSelectUI.UI_STATE.CLOSE_ANI;
        GetComponent<UIPlayTween>().Play(true);
        Debug.Log("확인팝업 닫기 요청");

    }

    public void Closed()
    {

        // Destroys the window only once the shadow has faded below alpha 0.1; an earlier call
        // leaves it alive and in CLOSE_ANI.
        if(m_sprite_shadow.GetComponent<UISprite>().alpha < 0.1f)
        {
            m_UI_SATATE = CharacterSelectUI.UI_STATE.CLOSED;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Per-index flags built in Start from the saved arrays; isBuyed is true for ships whose saved
    /// flag is 0, meaning not owned, and is passed to AddSlot as isLocked.
    /// </summary>
    bool[] isSelected = new bool[GOROCKET_Defines.nCharacterCount];
    bool[] isBuyed = new bool[GOROCKET_Defines.nCharacterCount];

    bool bDataloaded = false;
    void Start()
    {
        m_UI_SATATE = CharacterSelectUI.UI_STATE.CREATED;
        // Without the prefab no slots can be built, so the window stays in CREATED and never
        // accepts input.
        if (CharacterSlotPrefab == null)
        {
            Debug.LogError("슬롯 프리팹이 없음");
            return;
        }
        scene = GameObject.Find("UI Root").GetComponent<SceneMain>();



        GameObject _loading = STM.I.PopupLoading(this.transform);
        // The template is hidden so that only initialized copies show; InitializeCharacterSlot
        // reactivates each copy.
        CharacterSlotPrefab.SetActive(false);



        CharacterSelectCheck check = new CharacterSelectCheck();
        CharacterCheck check1 = new CharacterCheck();


        // Keys to load; each value is replaced by the saved JSON, or stays empty when nothing has
        // been saved yet.
        Dictionary<string, string> _char_data = new Dictionary<string, string>
        {
            {"char_select", string.Empty},
            {"char_unlock", string.Empty},
        };

        StartCoroutine(Net_ST.I.OFF_Load(_char_data, () =>
        {
            // First run: a fresh array with only index 0 set, so ship 0 starts selected and nindex
            // becomes 0.
            if (_char_data["char_select"] == string.Empty)
            {
                check.m_nSelectCheck = new int[GOROCKET_Defines.nCharacterCount];

                check.m_nSelectCheck[0] = 1;

                for (int i = 0; i < GOROCKET_Defines.nCharacterCount; i++)
                {
                    if (check.m_nSelectCheck[i] == 0)
                    {
                        isSelected[i] = false;
                    }

                    else if (check.m_nSelectCheck[i] == 1)
                    {
                        isSelected[i] = true;
                        nindex = i;

                    }
                }

                _char_data["char_select"] = JsonUtility.ToJson(check, true);
            }
            else
            {
                check = JsonUtility.FromJson<CharacterSelectCheck>(_char_data["char_select"]);
                // If several entries are 1, nindex ends at the last of them.
                for (int i = 0; i < GOROCKET_Defines.nCharacterCount; i++)
                {
                    if (check.m_nSelectCheck[i] == 0)
                    {
                        isSelected[i] = false;
                    }

                    if (check.m_nSelectCheck[i] == 1)
                    {
                        isSelected[i] = true;
                        nindex = i;

                    }
                }

                _char_data["char_select"] = JsonUtility.ToJson(check, true);
            }


            if (_char_data["char_unlock"] == string.Empty)
            {
                // First run: only ship 0 is owned, and the ownership count and achievements are
                // skipped on this path.
                check1.m_nbuycheck = new int[GOROCKET_Defines.nCharacterCount];


                check1.m_nbuycheck[0] = 1;

                for (int i = 0; i < GOROCKET_Defines.nCharacterCount; i++)
                {
                    if (check1.m_nbuycheck[i] == 0)
                    {
                        isBuyed[i] = true;
                    }

                    else if (check1.m_nbuycheck[i] == 1)
                    {
                        isBuyed[i] = false;
                    }
                }

                _char_data["char_unlock"] = JsonUtility.ToJson(check1, true);
            }
            else
            {
                check1 = JsonUtility.FromJson<CharacterCheck>(_char_data["char_unlock"]);
                // Counts owned ships; for example, flags 1,1,0,1 give m_nMyCharacter 3, with
                // isBuyed false for indices 0, 1 and 3.
                for (int i = 0; i < GOROCKET_Defines.nCharacterCount; i++)
                {
                    if (check1.m_nbuycheck[i] == 0)
                    {
                        isBuyed[i] = true;
                    }

                    else if (check1.m_nbuycheck[i] == 1)
                    {
                        isBuyed[i] = false;
                        m_nMyCharacter++;
                    }
                }
                Debug.Log(m_nMyCharacter);
                // Each threshold is checked separately, so 15 owned ships reports all three
                // achievements.
                if (m_nMyCharacter >= 5)
                {
                    G.Platform.Game.SetAchievementComplete("5_starship");
                }
                if (m_nMyCharacter >= 10)
                {
                    G.Platform.Game.SetAchievementComplete("10_starship");
                }
                if (m_nMyCharacter >= 15)
                {
                    G.Platform.Game.SetAchievementComplete("15_starship");
                }

                _char_data["char_unlock"] = JsonUtility.ToJson(check1, true);
            }

            // Writes both keys back so the first-run defaults are persisted even before any
            // purchase.
            StartCoroutine(Net_ST.I.OFF_Save(_char_data, () => { }));

            string str1 = string.Empty;
            str1 = Net_ST.I.LOADTEXT("rocket_price", string.Empty);
            // With no cached price list, SetRocketPriceInfo is asked to provide one and the key is
            // read again.
            if (str1 == string.Empty)
            {
                Amazing_STM.Instance.SetRocketPriceInfo();
                str1 = Net_ST.I.LOADTEXT("rocket_price", string.Empty);
            }

            CharacterPrice price = new CharacterPrice();

            price = JsonUtility.FromJson<CharacterPrice>(str1);

            // Builds 21 slots in index order, so slot i is also child i of the grid; slot 0 gets
            // sprite drill_1 and slot 20 gets drill_21.
            for (var i = 0; i < GOROCKET_Defines.nCharacterCount; i++)
            {
                AddSlot(isBuyed[i], isSelected[i], price.m_price[i], "drill_" + (i + 1).ToString(), i);
            }

            Destroy(_loading);

            // Lets Update leave CREATED; it is set last so input opens only after all slots exist.
            bDataloaded = true;
        }));

    }

    void Update()
    {

        switch (m_UI_SATATE)
        {
            case CharacterSelectUI.UI_STATE.CREATED: ;
                // Waits both for the shadow's TweenAlpha to be disabled, which ends the intro
                // fade, and for the data load.
                if (!m_sprite_shadow.GetComponent<TweenAlpha>().isActiveAndEnabled)
                {
                    if (bDataloaded)
                    {
                        m_UI_SATATE = CharacterSelectUI.UI_STATE.READY_TOUCH;
                    }
                        


                }
                break;
        }


        if (m_UI_SATATE == CharacterSelectUI.UI_STATE.READY_TOUCH)
            if (STM.I.Is_PRESS_BACK(this))
            {
                Close();
            }

        // Shifts the gem icon left as the gem label grows so it stays clear of the digits; a count
        // of 250 (three characters) puts it at x -70, and five or more characters all use -120.
        if(m_Gem_label.text.Length <= 1)
        {
            m_Ani_icon.transform.localPosition = new Vector3(-30, 412);
        }

        if(m_Gem_label.text.Length == 2)
        {
            m_Ani_icon.transform.localPosition = new Vector3(-50, 412);
        }

        if(m_Gem_label.text.Length == 3)
        {
            m_Ani_icon.transform.localPosition = new Vector3(-70, 412);
        }

        if(m_Gem_label.text.Length == 4)
        {
            m_Ani_icon.transform.localPosition = new Vector3(-90, 412);
        }

        if(m_Gem_label.text.Length >= 5)
        {
            m_Ani_icon.transform.localPosition = new Vector3(-120, 412);
        }

    }



    public void Initialize(int characterNumbers, bool[] isLocked, int[] prices, string[] spriteNames)
    {
        for (int i = 0; i < characterNumbers; i++)
        {
            GameObject slot = Instantiate(CharacterSlotPrefab, slotParent.transform, false);
            CharacterSlot slotScrript = slot.GetComponent<CharacterSlot>();

            EventDelegate OnBuyEvent = new EventDelegate(this, "OnBuySlot");
            OnBuyEvent.parameters[0] = new EventDelegate.Parameter(slotScrript);

            EventDelegate OnSelectEvent = new EventDelegate(this, "OnSelect");
            OnSelectEvent.parameters[0] = new EventDelegate.Parameter(slotScrript);
        }

        slotParent.Reposition();
        scroll.ResetPosition();
    }

    public void Cash_RESTORE()
    {
        StartCoroutine(Waitforsecond(2f));
    }

    /// <summary>
    /// Shows a loading popup for two seconds and then removes it.
    /// </summary>
    IEnumerator Waitforsecond(float ftime)
    {
        var busy = STM.I.PopupLoading(transform);
        yield return new WaitForSeconds(2);
        Destroy(busy);
    }

    public void AddSlot(bool isLocked, bool isSelected, int price, string spriteName, int index)
    {
        GameObject slot = Instantiate(CharacterSlotPrefab, slotParent.transform, false);
        CharacterSlot slotScrript = slot.GetComponent<CharacterSlot>();

        // Each button's delegate targets this window by method name and takes the slot as its
        // single argument, so OnBuySlot and OnSelect know which ship was pressed.
        EventDelegate OnBuyEvent = new EventDelegate(this, "OnBuySlot");
        OnBuyEvent.parameters[0] = new EventDelegate.Parameter(slotScrript);

        EventDelegate OnSelectEvent = new EventDelegate(this, "OnSelect");
        OnSelectEvent.parameters[0] = new EventDelegate.Parameter(slotScrript);
        slotScrript.InitializeCharacterSlot(isLocked, isSelected, price, spriteName, OnBuyEvent, OnSelectEvent, index);

        // Lays the list out again after every add so the grid and scroll view match the current
        // slot count.
        slotParent.Reposition();
        scroll.ResetPosition();
    }

    public void OnSelect(CharacterSlot slot)
    {
        CharacterSelectCheck Check;
        GameObject _loading = STM.I.PopupLoading(this.transform);

        Dictionary<string, string> _char_select = new Dictionary<string, string>
        {
            {"char_select", string.Empty},
        };

        Check = new CharacterSelectCheck();
        StartCoroutine(Net_ST.I.OFF_Load(_char_select, () =>
        {
            // Works on freshly loaded JSON rather than isSelected, then marks the new index and
            // clears the old one unless the two are the same.
            Check = JsonUtility.FromJson<CharacterSelectCheck>(_char_select["char_select"]);

            {
                Check.m_nSelectCheck[slot.m_nIndex] = 1;
                if (slot.m_nIndex != nindex)
                    Check.m_nSelectCheck[nindex] = 0;
            }

            UISprite spritecol = slot.btnSelect.GetComponent<UISprite>();

            spritecol.spriteName = "cha_selected";
            

            slot.btnSelect.hoverSprite = "cha_selected";
            slot.btnSelect.normalSprite = "cha_selected";
            slot.btnSelect.pressedSprite = "cha_selected";

            // Restores the previous slot's button; this relies on child nindex of Grid being that
            // ship's slot, which holds when slots were added in index order.
            if (slot.m_nIndex != nindex)
            {
                GameObject origin = Grid.transform.GetChild(nindex).gameObject;
                CharacterSlot slotScrript = origin.GetComponent<CharacterSlot>();

                UISprite spritecolor = slotScrript.btnSelect.GetComponent<UISprite>();

                spritecolor.spriteName = "cha_nonselect";

                slotScrript.btnSelect.hoverSprite = "cha_nonselect";
                slotScrript.btnSelect.normalSprite = "cha_nonselect";
                slotScrript.btnSelect.pressedSprite = "cha_nonselect";

            }
            nindex = slot.m_nIndex;

            _char_select["char_select"] = JsonUtility.ToJson(Check, true);

            StartCoroutine(Net_ST.I.OFF_Save(_char_select, () => { }));

            // Animation ids step by three per ship for the first three arguments and by one for
            // the last; for example, index 2 gives 40079, 40080, 40081 and 40138.
            Amazing_STM.Instance.SetRocketAni(40073 + slot.m_nIndex * 3, 40074 + slot.m_nIndex * 3, 40075 + slot.m_nIndex *3, 40136 + slot.m_nIndex);

            MenuSceneDrill drill = GameObject.Find("Drill").GetComponent<MenuSceneDrill>();

            drill.SetAni(40073 + slot.m_nIndex * 3);

            Destroy(_loading);
        }));
    }



    public void OnBuySlot(CharacterSlot slot)
    {
        // When Buy returns true it has already deducted the price from the shared gem count; the
        // rest of this branch records ownership.
        if (slot.Buy())
        {

            CharacterCheck check;

            m_nMyCharacter = 0;

            check = new CharacterCheck();

            string str = string.Empty;

            Dictionary<string, string> _char_unlock = new Dictionary<string, string>
            {
                {"char_unlock", string.Empty},
            };
            StartCoroutine(Net_ST.I.OFF_Load(_char_unlock, () =>
            {

                // Marks the bought ship in the freshly loaded array, then recounts all owned ships
                // from it for the achievements.
                check = JsonUtility.FromJson<CharacterCheck>(_char_unlock["char_unlock"]);

                {
                    check.m_nbuycheck[slot.m_nIndex] = 1;
                }

                _char_unlock["char_unlock"] = JsonUtility.ToJson(check, true);

                for (int i = 0; i <GOROCKET_Defines.nCharacterCount; i++)
                {
                    if (check.m_nbuycheck[i] == 1)
                    {
                        isBuyed[i] = false;
                        m_nMyCharacter++;
                    }
                }

                Debug.Log(m_nMyCharacter);
                if (m_nMyCharacter >= 5)
                {
                    G.Platform.Game.SetAchievementComplete("5_starship");

                }
                if(m_nMyCharacter >= 10)
                {
                    G.Platform.Game.SetAchievementComplete("10_starship");
                }

                if(m_nMyCharacter >= 15)
                {
                    G.Platform.Game.SetAchievementComplete("15_starship");
                }

                // Saves the current gem count with the unlock flags so the deduction made in Buy
                // is persisted; the dictionary is new, so Add cannot hit an existing key.
                _char_unlock.Add("gem", "0");
                _char_unlock["gem"] = Net_ST.I.INVEN_GEM.ToString();

                StartCoroutine(Net_ST.I.OFF_Save(_char_unlock, () => { }));

                m_nMyCharacter = 0;

            }));


            }
        else if (Net_ST.I.IsConnect())
        {
            // When online, offers the shop; the player's answer comes back to CallBack on this
            // object with the type string given here.
            STM.I.PopupYesNo(this, GameObject.Find("panel_팝업영역").transform, STM.I.Trans("별 부족"), "상점으로 이동하시겠습니까?", "CallBack", "ok_상점열기", null);

        }
        else
        {
            STM.I.PopupOk(this, GameObject.Find("panel_팝업영역").transform, "별이 부족합니다.", "서버 연결 실패", null, null);
        }
    }

    public void CallBack(string _type)
    {
        Debug.Log("CallBack: " + _type);

        if (string.IsNullOrEmpty(_type))
            return;

        // Only the part before the first '|' picks the action; the shop-open type passed from
        // OnBuySlot opens the shop popup, and other types do nothing.
        var type = _type.Split('|')[0];
        switch (type)
        {
            case "ok_상점열기":
                Make_Popup(m_PopupShop);
                break;
            case "ok_상점취소":
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Clones a popup under this window at the same scale, one unit nearer in z and ten panel
    /// depths higher, so it draws above the list; a window at depth 5 gets a popup at depth 15.
    /// </summary>
    GameObject Make_Popup(GameObject _Prefab)
    {
        GameObject ptmTempPopup = GameObject.Instantiate(_Prefab);
        ptmTempPopup.SetActive(true);
        ptmTempPopup.transform.parent = transform;
        ptmTempPopup.transform.localScale = transform.localScale;
        ptmTempPopup.transform.localPosition = transform.localPosition + new Vector3(0, 0, -1);
        ptmTempPopup.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 10;

        return ptmTempPopup;
    }
}
