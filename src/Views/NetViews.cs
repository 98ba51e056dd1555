using UnityEngine;

// Views of the net work: one method per view, each returning the view's root object.
public static partial class Views
{
    // the weekly ranking popup (ScriptPopupMultiRanking): shadow, rows in a grid, the player's own row, close
    public static GameObject PopupRanking()
    {
        GameObject _root = new GameObject("PopupRanking");
        _root.AddComponent<UIPanel>();
        ScriptPopupMultiRanking _pop = _root.AddComponent<ScriptPopupMultiRanking>();

        GameObject _shadow = new GameObject("Sprite_shadow");
        _shadow.transform.SetParent(_root.transform, false);
        _shadow.AddComponent<UISprite>().alpha = 0f;
        TweenAlpha _fade = _shadow.AddComponent<TweenAlpha>();
        _fade.from = 0f;
        _fade.to = 0.7f;
        _fade.duration = 0.2f;
        EventDelegate.Add(_shadow.AddComponent<UIEventTrigger>().onClick, new EventDelegate(_pop, "Close"));

        UIPlayTween _close = _root.AddComponent<UIPlayTween>();
        _close.tweenTarget = _shadow;
        _close.reverse = true;
        EventDelegate.Add(_close.onFinished, new EventDelegate(_pop, "Closed"));

        GameObject _grid = new GameObject("Grid");
        _grid.transform.SetParent(_root.transform, false);
        _grid.AddComponent<UIGrid>();

        GameObject _button = new GameObject("Btn_Close");
        _button.transform.SetParent(_root.transform, false);
        _button.AddComponent<UISprite>();
        EventDelegate.Add(_button.AddComponent<UIButton>().onClick, new EventDelegate(_pop, "Close"));

        _pop.m_sprite_shadow = _shadow;
        _pop.m_grid = _grid;
        _pop.m_RowBase = RankingRow(_root, "RowBase");
        _pop.m_MyRow = RankingRow(_root, "MyRow");
        return _root;
    }

    static GameObject RankingRow(GameObject _parent, string _name)
    {
        GameObject _row = new GameObject(_name);
        _row.transform.SetParent(_parent.transform, false);
        foreach (string _label in new string[] { "Label_Rank", "Label_Nick", "Label_Score" })
        {
            GameObject _go = new GameObject(_label);
            _go.transform.SetParent(_row.transform, false);
            _go.AddComponent<UILabel>();
        }
        return _row;
    }
}
