// Section 4: sprite-animation runtime
using UnityEngine;
public class AF_SPRITE_ANI : MonoBehaviour
{
    public Color m_Color;
    public bool m_isPause;
    public bool m_isLoop;
    public bool m_isAutoUpdate;
    public bool m_isNextAuto;
    public void SetAnimation(int aniId) { }
    public void SetNextAnimation(int aniId) { }
    public int GetAnimationID() => 0;
    public bool Get_SlotPos(int slotId, ref Vector2 pos) => false;
}
public class AF_STM
{
    public static AF_STM I => null;
    public void Resource_Clear() { }
}
public class ZOOM_SCROLL : MonoBehaviour
{
    public Vector2 degrees;
}
