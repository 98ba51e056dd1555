using UnityEngine;

// The views the server fills (the weekly ranking and its rows, the mail box): one method per view, each returning its root object.
public static partial class Views
{
    // The weekly ranking (ScriptPopupMultiRanking): rows in a grid from a row template, the player's own row, close.
    public static GameObject PopupRanking()
    {
        GameObject _popup = ViewParts.Node("PopupRanking", null);
        ScriptPopupMultiRanking _script = _popup.AddComponent<ScriptPopupMultiRanking>();
        _script.m_sprite_shadow = ViewParts.Shell(_popup, _script, 50);
        ViewParts.OnShadowTap(_script.m_sprite_shadow, _script, "Close");
        _script.m_grid = ViewParts.Node("Grid", _popup);
        _script.m_grid.AddComponent<UIGrid>();
        _script.m_RowBase = RankingRow("Row", _popup);
        _script.m_MyRow = RankingRow("MyRow", _popup);
        ViewParts.SoundButton("Btn_Close", _popup, _script, "Close");
        return _popup;
    }

    // The mail box (RankingEmailReceiver fills it as it opens): one row a mail in a grid, from a row template.
    static GameObject PopupMail(GameObject parent)
    {
        GameObject _popup = Blank("PopupMail", parent);
        ViewParts.Node("Grid", _popup).AddComponent<UIGrid>();
        GameObject _row = ViewParts.Node("Row", _popup);
        ViewParts.Label("Label_From", _row, string.Empty);
        ViewParts.Label("Label_Title", _row, string.Empty);
        _row.SetActive(false);
        return _popup;
    }

    static GameObject RankingRow(string name, GameObject parent)
    {
        GameObject _row = ViewParts.Node(name, parent);
        ViewParts.Label("Label_Rank", _row, string.Empty);
        ViewParts.Label("Label_Nick", _row, string.Empty);
        ViewParts.Label("Label_Score", _row, string.Empty);
        return _row;
    }
}
