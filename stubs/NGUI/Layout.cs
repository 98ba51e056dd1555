// Stand-in for NGUI's layout helpers (UIGrid, UITable, UIScrollView, UICenterOnChild): Reposition lays
// the active children in one column, top down; nothing scrolls, so a scroll view is always at its start.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public void Reposition() { UITable.Column(transform); }
}

public class UITable : MonoBehaviour
{
    const float STEP = 100f;

    public void Reposition() { Column(transform); }

    internal static void Column(Transform parent)
    {
        int _row = 0;
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform _child = parent.GetChild(i);
            if (!_child.gameObject.activeSelf) continue;

            _child.localPosition = new Vector3(0f, -STEP * _row, _child.localPosition.z);
            ++_row;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}

public class UICenterOnChild : MonoBehaviour { }
