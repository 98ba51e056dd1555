/// <summary>
/// Flags a nickname as not allowed when, once lowercased and stripped of spaces, it contains any
/// listed word; null or empty names are allowed.
/// </summary>
public static class NickNameChecker
{
    // 닉네임에 쓸 수 없는 단어
    private static readonly string[] BAD_WORDS =
    {
        "운영자", "관리자", "admin", "gm",
        "씨발", "시발", "병신", "개새끼",
        "fuck", "shit", "bitch",
    };

    public static bool badNameCheck(string _nick)
    {
        if (string.IsNullOrEmpty(_nick)) return false;

        string _lower = _nick.ToLower().Replace(" ", string.Empty);
        foreach (string _word in BAD_WORDS)
        {
            // Substring matching, so a blocked word anywhere inside a longer name also counts.
            if (_lower.Contains(_word)) return true;
        }
        return false;
    }
}
