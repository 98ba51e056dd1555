/*
 * Shows one rocket slot in the character shop. On Start it reads the saved unlock and selection
 * data, shows either a star or the rocket and the selection marker, and sets the sprite name and
 * price label from m_nIndex. Both records are JSON arrays with one 0 or 1 per character, saved
 * under charunlock and char_select. BuyCharacter spends gold to set this slot's unlock flag, and
 * SelectCharacter makes this slot the selected one, saves it and updates the rocket animations and
 * the grid. Slot 0 always displays as unlocked.
 */
using UnityEngine;

public class SlotScript : MonoBehaviour 
{
    /// <summary>
    /// Zero-based index, also used as the position in both saved arrays, so it must be below
    /// GOROCKET_Defines.nCharacterCount.
    /// </summary>
    public int m_nIndex;
    public GameObject Rocket;
    public GameObject Star;
    public GameObject Selected;
    /// <summary>
    /// Gold cost shown on the label and charged by BuyCharacter.
    /// </summary>
    int m_nPrice = 1000;

    public UILabel Cost;
    public UISprite RocketSprite;
	// Use this for initialization
	void Start () 
    {
        CheckisBuyed();
        CheckisSelected();

        // Sprite names are one-based, so index 0 shows drill_1.
        RocketSprite.spriteName = "drill_" + (m_nIndex + 1);
        Cost.text = m_nPrice.ToString();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void IndexSetting(int nindex)
    {
        m_nIndex = nindex;
    }

    void CheckisSelected()
    {
        string saved =string.Empty;
        saved = Net_ST.I.LOADTEXT("char_select", saved);
        CharacterSelectCheck selectcheck;
        // With nothing saved, slot 0 is marked selected and every other slot is not, since the
        // fresh array holds only zeros.
        if (saved == string.Empty)
        {
            selectcheck.m_nSelectCheck = new int[GOROCKET_Defines.nCharacterCount];
            if(m_nIndex == 0)
            {
                Selected.SetActive(true);
            }
            else
            {
                if (selectcheck.m_nSelectCheck[m_nIndex] == 1)
                    Selected.SetActive(true);
                else
                    Selected.SetActive(false);
            }
            
        }
        else
        {
            CharacterSelectCheck savedCheck = JsonUtility.FromJson<CharacterSelectCheck>(saved);
            if (savedCheck.m_nSelectCheck[m_nIndex] == 1)
                Selected.SetActive(true);
            else
                Selected.SetActive(false);

        }
    }


    void CheckisBuyed()
    {
        string ss = string.Empty;
        ss = Net_ST.I.LOADTEXT("charunlock", string.Empty);
        CharacterCheck check;
        // With nothing saved, slot 0 shows the rocket and every other slot shows the star, since
        // the fresh array holds only zeros.
        if (ss == string.Empty)
        {
            check.m_nbuycheck = new int[GOROCKET_Defines.nCharacterCount];
            if (m_nIndex == 0)
            {
                Star.SetActive(false);
                Rocket.SetActive(true);
            }
            else
            {
                if (check.m_nbuycheck[m_nIndex] == 0)
                {
                    Star.SetActive(true);
                    Rocket.SetActive(false);
                }
                    
                else if (check.m_nbuycheck[m_nIndex] == 1)
                {
                    Star.SetActive(false);
                    Rocket.SetActive(true);
                }
                    
            }
            
            
        }
        else
        {
            CharacterCheck Tempscript = JsonUtility.FromJson<CharacterCheck>(ss);
            // Slot 0 shows as owned even if its saved flag is 0; other slots follow their flag,
            // and values other than 0 or 1 change nothing.
            if (m_nIndex == 0)
            {
                Star.SetActive(false);
                Rocket.SetActive(true);
            }
            else
            {
                if (Tempscript.m_nbuycheck[m_nIndex] == 0)
                {
                    Star.SetActive(true);
                    Rocket.SetActive(false);
                }

                else if (Tempscript.m_nbuycheck[m_nIndex] == 1)
                {
                    Star.SetActive(false);
                    Rocket.SetActive(true);
                }
            }
        }
    }

    public void SelectCharacter()
    {
        // Shows this slot's marker at once, then rewrites the saved selection so this entry is 1
        // and any other 1 becomes 0.
        Selected.SetActive(true);

        string saved = string.Empty;
        saved = Net_ST.I.LOADTEXT("char_select", saved);
        CharacterSelectCheck selectcheck;
        selectcheck = new CharacterSelectCheck();
        if (saved == string.Empty)
        {
            selectcheck.m_nSelectCheck = new int[GOROCKET_Defines.nCharacterCount];
            
        }
        else
        {
            selectcheck = JsonUtility.FromJson<CharacterSelectCheck>(saved);
            
        }

        selectcheck.m_nSelectCheck[m_nIndex] = 1;

        for (int i = 0; i < GOROCKET_Defines.nCharacterCount; i++)
        {
            if (i != m_nIndex)
            {
                if (selectcheck.m_nSelectCheck[i] == 1)
                    selectcheck.m_nSelectCheck[i] = 0;

            }
        }
        string result = string.Empty;
        result = JsonUtility.ToJson(selectcheck, true);
        // Saved through the OFF_Save coroutine, while BuyCharacter writes with SAVETEXT directly.
        StartCoroutine(Net_ST.I.OFF_Save(new System.Collections.Generic.Dictionary<string, string> { { "char_select", result } }, null));
        // Each slot gets three consecutive animation ids plus one from a second range; e.g. index
        // 2 passes 40079, 40080, 40081 and 40138.
        Amazing_STM.Instance.SetRocketAni(40073 + m_nIndex * 3, 40074+ m_nIndex * 3, 40075 + m_nIndex * 3, 40136+ m_nIndex);

        CharacterSelect charSelect = GameObject.Find("CharGrid").GetComponent<CharacterSelect>();
        charSelect.SelectedRocket(m_nIndex);
        
    }

    public void BuyCharacter()
    {
        CharacterCheck check;
        check = new CharacterCheck();
        string Temp = string.Empty;
        Temp = Net_ST.I.LOADTEXT("charunlock", string.Empty);
       
        if (Temp == string.Empty)
        {
            check.m_nbuycheck = new int[GOROCKET_Defines.nCharacterCount];
        }
        else
        {
            check = JsonUtility.FromJson<CharacterCheck>(Temp);
            
        }
        // 로딩


        if (check.m_nbuycheck[m_nIndex] == 0)
        {
            if (Amazing_STM.Instance.m_nGold >= m_nPrice)
            {
                Amazing_STM.Instance.m_nGold -= m_nPrice;
                Star.SetActive(false);
                Rocket.SetActive(true);
                check.m_nbuycheck[m_nIndex] = 1;
                string result = string.Empty;
                result = JsonUtility.ToJson(check, true);
                Net_ST.I.SAVETEXT("charunlock", result);
            }
            else
            {
                Debug.Log("돈 부족");
            }
        }
        else
        {
            Debug.Log("이미 구마함");
        }
    }

    

}
