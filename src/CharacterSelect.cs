/*
 * Builds the character selection grid and keeps at most one slot marked as selected. Awake
 * instantiates one slot per character as a child and gives each its index. SelectedRocket later
 * hides the "Selected" marker under every other slot's "Rocket1" child and leaves the chosen
 * slot's marker as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelect : MonoBehaviour {
	public GameObject CharSlot;
    
    void Awake()
    {
        for (int i = 0; i < GOROCKET_Defines.nCharacterCount; i++)
        {
            GameObject slotObject = Instantiate(CharSlot);
            slotObject.transform.SetParent(this.transform);
            slotObject.transform.localScale = slotObject.transform.localScale;
            slotObject.transform.localPosition = this.transform.localPosition;

            SlotScript slot = slotObject.GetComponent<SlotScript>();
            slot.IndexSetting(i);
        }
    }
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void SelectedRocket(int nIndex)
    {
        for(int i=0;i<GOROCKET_Defines.nCharacterCount;i++)
        {
            if(i != nIndex)
            {
                // Child i is taken to be slot i, so the slots must stay the first children, in
                // creation order.
                GameObject slotObject = this.transform.GetChild(i).gameObject;

                GameObject Rocket1 = slotObject.transform.Find("Rocket1").gameObject;

                GameObject Selected = Rocket1.transform.Find("Selected").gameObject;
                Selected.SetActive(false);
            }
        }
    }

	
}
