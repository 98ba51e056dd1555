/*
 * Reads '|'-separated tokens from a message, starting at a given index and undoing the escapes
 * that Escape writes. One position advances past each token and its separator, so NextToken, Skip
 * and GetText read the message in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

// one message a line: MSG_TYPE|token|token...  ('\' escapes '|' as \p, new lines as \n \r, and itself)
public class MSG_paser
{
    private string m_text;
    private int m_pos;

    public MSG_paser(string text, int start)
    {
        m_text = text == null ? string.Empty : text;
        // A null text reads as empty and a start past the end is clamped, so every token is then
        // "".
        m_pos = Math.Min(start, m_text.Length);
    }

    public string NextToken()
    {
        StringBuilder _token = new StringBuilder();
        // The end of the text and an empty field both give "", so loops that stop on "" also stop
        // at the first empty field.
        while (m_pos < m_text.Length)
        {
            char _c = m_text[m_pos++];
            if (_c == '|')
            {
                break;
            }
            if (_c == '\\' && m_pos < m_text.Length)
            {
                _c = m_text[m_pos++];
                // "a\pb|c" gives "a|b" and then "c". Any other escaped character stands for
                // itself, so "\\" gives one backslash, and a lone backslash at the end is kept.
                _c = _c == 'p' ? '|' : _c == 'n' ? '\n' : _c == 'r' ? '\r' : _c;
            }
            _token.Append(_c);
        }
        return _token.ToString();
    }

    public string GetText()
    {
        return m_text.Substring(m_pos);
    }

    public void Skip(int count)
    {
        for (int i = 0; i < count; i++)
        {
            NextToken();
        }
    }

    public static string Escape(string text)
    {
        if (text == null)
        {
            return string.Empty;
        }
        // Backslashes are doubled first, so the ones the later replacements add are not doubled
        // again; "a|b" becomes "a\pb".
        return text.Replace("\\", "\\\\").Replace("|", "\\p").Replace("\n", "\\n").Replace("\r", "\\r");
    }
}
