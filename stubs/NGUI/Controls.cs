// Stand-in for NGUI's input controls (UIButton, UIEventTrigger, UIToggle, UIInput, UIPlaySound): a tap
// is SendMessage("OnClick"), which each answers while it is enabled and its object active.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string m_HoverSprite;
    [SerializeField] string m_NormalSprite;
    [SerializeField] string m_PressedSprite;

    public string hoverSprite { get => m_HoverSprite; set => m_HoverSprite = value; }
    public string normalSprite { get => m_NormalSprite; set => m_NormalSprite = value; }
    public string pressedSprite { get => m_PressedSprite; set => m_PressedSprite = value; }

    void OnClick()
    {
        if (isActiveAndEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (isActiveAndEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIToggle : MonoBehaviour
{
    [SerializeField] bool m_isValue;
    // run after a tap has flipped the value (ScriptPopupShopLite.ToggleChange is such a handler)
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value { get => m_isValue; set => m_isValue = value; }

    void OnClick()
    {
        if (!isActiveAndEnabled) return;

        m_isValue = !m_isValue;
        EventDelegate.Execute(onChange);
    }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string m_Value = string.Empty;

    public string value { get => m_Value; set => m_Value = value; }
}

public class UIPlaySound : MonoBehaviour
{
    // nothing is heard: each sound played is counted here
    public int playCount { get; private set; }

    void OnClick()
    {
        if (isActiveAndEnabled) ++playCount;
    }
}
