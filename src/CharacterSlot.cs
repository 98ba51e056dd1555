/*
 * Shows one ship's lock cover, price, picture and select button, and performs purchases. The
 * selection window passes in the state and the button delegates through InitializeCharacterSlot,
 * and Buy spends from the shared gem count in Net_ST.I and unlocks the slot.
 */
using UnityEngine;

public class CharacterSlot : MonoBehaviour {

    public GameObject lockObject;
    public UILabel priceLabel;
    public UISprite characterSprite;

    public UIButton btnBuy;
    public UIButton btnSelect;

    public int m_nIndex;
    /// <summary>
    /// Stays -1 until InitializeCharacterSlot sets the real price.
    /// </summary>
    int price = -1;
    bool isLocked = true;

    // Use this for initialization
    void Start () {
	
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void RefreshLockStatus()
    {
        lockObject.SetActive(isLocked);
    }

    /// <summary>
    /// Must run before Buy so that price and lock state are real; the delegates are added to the
    /// buttons' onClick lists, and the index is what the window's handlers read.
    /// </summary>
    public void InitializeCharacterSlot(bool isLocked, bool isSelected, int price, string spriteName, EventDelegate buyEvent, EventDelegate selectEvent, int index)
    {
        gameObject.SetActive(true);
        this.isLocked = isLocked;
        RefreshLockStatus();

        this.price = price;
        priceLabel.text = price.ToString();

        characterSprite.spriteName = spriteName;

        if(isSelected)
        {
            UISprite spritecolor = btnSelect.GetComponent<UISprite>();

            spritecolor.spriteName = "cha_selected";

            btnSelect.hoverSprite = "cha_selected";
            btnSelect.normalSprite = "cha_selected";
            btnSelect.pressedSprite = "cha_selected";
        }
        else
        {
			UISprite spritecolor = btnSelect.GetComponent<UISprite>();

			spritecolor.spriteName = "cha_nonselect";

			btnSelect.hoverSprite = "cha_nonselect";
			btnSelect.normalSprite = "cha_nonselect";
			btnSelect.pressedSprite = "cha_nonselect";
        }

        btnBuy.onClick.Add(buyEvent);
        btnSelect.onClick.Add(selectEvent);

        m_nIndex = index;

        

    }

    public bool Buy()
    {
        // An already unlocked ship reports false and is not charged again.
        if(!isLocked)
        {
            return false;
        }

        // Equal gems are enough: 100 gems for a price of 100 leaves 0 and unlocks the ship.
        if (Net_ST.I.INVEN_GEM >= price)
        {
            Net_ST.I.INVEN_GEM = Net_ST.I.INVEN_GEM - price;
            isLocked = false;
            RefreshLockStatus();

            return true;
        }
        else
        {
            return false;
        }
    }
}
