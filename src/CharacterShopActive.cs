using UnityEngine;
using UnityEngine.UI;

public class CharacterShopActive : MonoBehaviour
{
    public UILabel UserStarLabel;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        UserStarLabel.text = Amazing_STM.Instance.m_nGold.ToString(); ;
    }

    public void ActiveCharShop()
    {
        this.gameObject.SetActive(true);
    }
    public void ExitCharShop()
    {
        Destroy(this.gameObject);
    }
}
