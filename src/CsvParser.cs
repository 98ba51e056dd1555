/*
 * Splits CSV text into rows of string fields in one pass. Commas end fields, line feeds end rows,
 * and carriage returns outside quotes are dropped. A double quote starts a quoted run that keeps
 * commas and line breaks and reads "" as one quote.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

// u8csv 읽기: 쉼표로 나눈 열, 따옴표 안의 쉼표 / 줄바꿈 / 두 번 쓴 따옴표("")
public class CsvParser
{
    public string[][] Parse(TextReader _reader)
    {
        List<string[]> _rows = new List<string[]>();
        List<string> _row = new List<string>();
        StringBuilder _field = new StringBuilder();
        bool _isQuoted = false;
        // Stays true until a field character or comma is seen. So an empty or "\r"-only line adds
        // no row, while a line holding just "," adds two empty fields.
        bool _isEmptyLine = true;

        int _read;
        while ((_read = _reader.Read()) != -1)
        {
            char _c = (char)_read;

            if (_isQuoted)
            {
                // Inside quotes every character is kept, CR and LF included. A quote followed by
                // another quote adds one quote and stays quoted, so "a""b" reads as a"b.
                if (_c != '"') _field.Append(_c);
                else if (_reader.Peek() == '"') _field.Append((char)_reader.Read());
                else _isQuoted = false;
                continue;
            }

            switch (_c)
            {
                case '"':
                    // A quote can open mid-field: ab"c,d"e reads as the single field abc,de.
                    _isQuoted = true;
                    _isEmptyLine = false;
                    break;
                case ',':
                    _row.Add(_field.ToString());
                    _field.Length = 0;
                    _isEmptyLine = false;
                    break;
                case '\r':
                    break;
                case '\n':
                    if (!_isEmptyLine)
                    {
                        _row.Add(_field.ToString());
                        _rows.Add(_row.ToArray());
                    }
                    _row.Clear();
                    _field.Length = 0;
                    _isEmptyLine = true;
                    break;
                default:
                    _field.Append(_c);
                    _isEmptyLine = false;
                    break;
            }
        }

        // Adds the last row when the text doesn't end with a line feed. An unclosed quote leaves
        // the rest of the text in that last field.
        if (!_isEmptyLine)
        {
            _row.Add(_field.ToString());
            _rows.Add(_row.ToArray());
        }

        return _rows.ToArray();
    }
}
