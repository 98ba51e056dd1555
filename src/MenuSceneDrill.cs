/*
 * Shows the menu character with the animation of the currently selected rocket. On enable it loads
 * the saved char_select entry through Net_ST. When that entry is still empty, it creates and saves
 * a selection with only the first rocket marked; otherwise it parses the saved JSON. It then plays
 * the animation of the first marked rocket.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuSceneDrill : MonoBehaviour
{
    private AF_SPRITE_ANI af;

    void OnEnable()
    {
        af = gameObject.GetComponent<AF_SPRITE_ANI>();

        Dictionary<string, string> _check = new Dictionary<string, string>();
        _check.Add("char_select", String.Empty);

        StartCoroutine(Net_ST.I.OFF_Load(_check, () =>
        {
            CharacterSelectCheck Check = new CharacterSelectCheck();
            if (_check["char_select"] == string.Empty)
            {
                Check.m_nSelectCheck = new int[GOROCKET_Defines.nCharacterCount];

                Check.m_nSelectCheck[0] = 1; // 조기 지급템

                _check["char_select"] = JsonUtility.ToJson(Check);

                StartCoroutine(Net_ST.I.OFF_Save(_check, () =>
                {
                    return;
                }));
            }
            else
            {
                Check = JsonUtility.FromJson<CharacterSelectCheck>(_check["char_select"]);

            }
            for (int i = 0; i < GOROCKET_Defines.nCharacterCount; i++)
            {
                if (Check.m_nSelectCheck[i] == 1)
                {
                    // Each rocket's animation ID is three above the previous one's, so index 2
                    // plays 40079.
                    af.SetAnimation(40073 + (i * 3));
                    break;                    
                }
                else if(i == GOROCKET_Defines.nCharacterCount-1)
                {
                    if (Check.m_nSelectCheck[i] == 0)
                    {
                        af.SetAnimation(40073);
                    }
                }
            }
       }));
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetAni(int nAni)
    {
        af.SetAnimation(nAni);
    }
}
