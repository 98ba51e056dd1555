// Stand-in for the AF sprite-animation runtime (AF_SPRITE_ANI, AF_STM, ZOOM_SCROLL), a renderer of
// animated sprites: nothing is drawn, but an animation keeps its id, time, color and state and runs
// for its clip's length, then loops, goes on to the next one, or pauses. The art is missing: every
// clip is a blank placeholder of one default length with no slots, except what the placeholder clip
// data (StreamingAssets/ani/clips.json: clip id -> length and slots {slot id: [x, y]}) says.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class AF_SPRITE_ANI : MonoBehaviour
{
    public Color m_Color = new Color(1f, 1f, 1f, 1f);
    public bool m_isPause;
    public bool m_isLoop;
    public bool m_isAutoUpdate = true;
    public bool m_isNextAuto;

    [SerializeField] int m_nAniID;
    [SerializeField] int m_nNextAniID;
    float m_fTime;

    void Update()
    {
        if (!m_isAutoUpdate || m_isPause) return;

        m_fTime += Time.deltaTime;

        float _length = AF_STM.I.Get_Clip(m_nAniID).length;
        if (m_fTime < _length) return;

        if (m_nNextAniID != 0 && m_isNextAuto)
        {
            int _next = m_nNextAniID;
            m_nNextAniID = 0;
            SetAnimation(_next);
        }
        else if (m_isLoop && _length > 0f)
        {
            m_fTime %= _length;
        }
        else
        {
            m_fTime = _length;
            m_isPause = true;
        }
    }

    // starts the animation from its first frame
    public void SetAnimation(int aniId)
    {
        m_nAniID = aniId;
        m_fTime = 0f;
        m_isPause = false;
    }

    public void SetNextAnimation(int aniId) { m_nNextAniID = aniId; }

    public int GetAnimationID() => m_nAniID;

    // the slot's position relative to this object, when the current clip has the slot
    public bool Get_SlotPos(int slotId, ref Vector2 pos)
    {
        float[] _slot;
        if (!AF_STM.I.Get_Clip(m_nAniID).slots.TryGetValue(slotId, out _slot)) return false;

        pos = new Vector2(_slot[0], _slot[1]);
        return true;
    }
}

public class AF_STM
{
    internal class CLIP
    {
        public float length = 1f;
        public Dictionary<int, float[]> slots = new Dictionary<int, float[]>();
    }

    static AF_STM m_I;
    public static AF_STM I => m_I ?? (m_I = new AF_STM());

    static readonly CLIP BLANK = new CLIP();

    // loaded on first use; null until then
    Dictionary<int, CLIP> m_Clips;

    internal CLIP Get_Clip(int aniId)
    {
        if (m_Clips == null)
        {
            string _path = Application.streamingAssetsPath + "/ani/clips.json";
            m_Clips = File.Exists(_path) ? JsonConvert.DeserializeObject<Dictionary<int, CLIP>>(File.ReadAllText(_path)) : new Dictionary<int, CLIP>();
        }

        CLIP _clip;
        return m_Clips.TryGetValue(aniId, out _clip) ? _clip : BLANK;
    }

    public void Resource_Clear()
    {
        m_Clips = null;
    }
}

public class ZOOM_SCROLL : MonoBehaviour
{
    public Vector2 degrees;
}
