// Stand-in for NGUI's widgets and panels (UIRect, UIWidget, UISprite, UILabel, UITexture, UIAtlas,
// UIPanel), UIRoot and UICamera: they keep what the scripts set and read (text, color, alpha, size,
// sprite names, anchors, depth); nothing is drawn. UIRoot scales its transform so 1280 UI units are
// 2 world units.
using System;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint { public int absolute; }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color m_Color = new Color(1f, 1f, 1f, 1f);
    [SerializeField] protected int m_nWidth = 100;
    [SerializeField] protected int m_nHeight = 100;

    public float alpha { get => m_Color.a; set => m_Color.a = value; }
    public Color color { get => m_Color; set => m_Color = value; }
    public int width { get => m_nWidth; set => m_nWidth = value; }
    public int height { get => m_nHeight; set => m_nHeight = value; }
}

public class UISprite : UIWidget
{
    [SerializeField] string m_SpriteName;
    [SerializeField] UIAtlas m_Atlas;

    public string spriteName { get => m_SpriteName; set => m_SpriteName = value; }
    public UIAtlas atlas { get => m_Atlas; set => m_Atlas = value; }
}

public class UILabel : UIWidget
{
    [SerializeField] string m_Text = string.Empty;

    public string text { get => m_Text; set => m_Text = value; }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture m_MainTexture;

    public Texture mainTexture { get => m_MainTexture; set => m_MainTexture = value; }
}

public class UIAtlas : MonoBehaviour { }

public class UIPanel : UIRect
{
    [SerializeField] int m_nDepth;

    public int depth { get => m_nDepth; set => m_nDepth = value; }
}

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 720;
    public int manualHeight = 1280;

    void Awake()
    {
        float _scale = 2f / manualHeight;
        transform.localScale = new Vector3(_scale, _scale, _scale);
    }
}

public class UICamera : MonoBehaviour
{
    public static Camera mainCamera => (Camera)UnityEngine.Object.FindObjectOfType(typeof(Camera));

    // no UI collider is hit here: every touch reaches the game
    public static bool Raycast(Vector3 inPos) => false;
}
