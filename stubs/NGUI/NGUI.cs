// Section 2: NGUI stubs (global namespace)
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint { public int absolute; }
    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
}
public class UIWidget : UIRect
{
    public float alpha { get => 0; set { } }
    public Color color { get => default; set { } }
    public int width { get => 0; set { } }
    public int height { get => 0; set { } }
}
public class UIBasicSprite : UIWidget { }
public class UISprite : UIBasicSprite
{
    public string spriteName { get => null; set { } }
    public UIAtlas atlas { get => null; set { } }
}
public class UILabel : UIWidget { public string text { get => null; set { } } }
public class UITexture : UIBasicSprite { public Texture mainTexture { get => null; set { } } }
public class UIAtlas : MonoBehaviour { }
public class UIPanel : UIRect { public int depth { get => 0; set { } } }
public class UIRoot : MonoBehaviour { public int manualWidth; public int manualHeight; }
public class UICamera : MonoBehaviour
{
    public static Camera mainCamera => null;
    public static bool Raycast(Vector3 inPos) => false;
}
public class UIButtonColor : MonoBehaviour { }
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite { get => null; set { } }
    public string normalSprite { get => null; set { } }
    public string pressedSprite { get => null; set { } }
}
public class UIEventTrigger : MonoBehaviour { public List<EventDelegate> onClick = new List<EventDelegate>(); }
public class UIToggle : MonoBehaviour { public bool value { get => false; set { } } }
public class UIInput : MonoBehaviour { public string value { get => null; set { } } }
public class UIGrid : MonoBehaviour { public void Reposition() { } }
public class UITable : MonoBehaviour { public void Reposition() { } }
public class UIScrollView : MonoBehaviour { public void ResetPosition() { } }
public class UICenterOnChild : MonoBehaviour { }
public class UIPlayTween : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public void Play(bool forward) { }
}
public class UIPlaySound : MonoBehaviour { }
public abstract class UITweener : MonoBehaviour
{
    public void Play(bool forward) { }
    public void PlayForward() { }
    public void ResetToBeginning() { }
}
public class TweenAlpha : UITweener { }
public class TweenPosition : UITweener { }
public class EventDelegate
{
    public delegate void Callback();
    public class Parameter
    {
        public Object obj;
        public string field;
        public Parameter(Object obj) { }
    }
    public EventDelegate(Callback call) { }
    public EventDelegate(MonoBehaviour target, string methodName) { }
    public Parameter[] parameters => null;
    public static void Add(List<EventDelegate> list, EventDelegate ev) { }
}
