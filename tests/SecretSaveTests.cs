using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

// Amazing_STM's secret local save: the stored entry is found by comparing PlayerPrefs before
// and after, never by decoding its key.
public class SecretSaveTests
{
    static Amazing_STM Local()
    {
        TestWorld.Start();
        GameObject _go = new GameObject("Amazing_STM");
        _go.SetActive(false);
        return _go.AddComponent<Amazing_STM>();
    }

    static Dictionary<string, string> Prefs()
    {
        string _file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        return File.Exists(_file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_file)) : new Dictionary<string, string>();
    }

    [Fact]
    public void SaveThenLoad_GivesTheValueBack()
    {
        Amazing_STM _stm = Local();

        _stm.SAVETEXT("best", "1234567890");

        Assert.Equal("1234567890", _stm.LOADTEXT("best", "0"));
        Assert.Equal("0", _stm.LOADTEXT("other", "0"));
    }

    [Fact]
    public void ValueChangedByHand_LoadsAsTheDefault()
    {
        Amazing_STM _stm = Local();
        Dictionary<string, string> _before = Prefs();
        _stm.SAVETEXT("best", "1234567890");
        string _key = Prefs().Keys.Single(k => !_before.ContainsKey(k));

        // one character of the stored text changed (the first of its last group of four)
        string _stored = PlayerPrefs.GetString(_key);
        int _at = _stored.TrimEnd('=').Length - 1;
        _at -= _at % 4;
        PlayerPrefs.SetString(_key, _stored.Substring(0, _at) + (_stored[_at] == 'A' ? 'B' : 'A') + _stored.Substring(_at + 1));

        Assert.Equal("0", _stm.LOADTEXT("best", "0"));
    }
}
