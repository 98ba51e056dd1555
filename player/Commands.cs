/*
 * Drives the engine host from typed commands. Run splits a line into a command word and the rest.
 * It then either calls Host to advance frames or to send key, touch and pause input, or uses the
 * helpers here to click, fill an input, list the screen or describe one object. Objects are named
 * by slash paths from a scene root, where "Name[n]" picks among siblings of that name counting
 * from 0. Show writes paths in that same form, so any path it prints can be given back to click,
 * input or find. Setup must run before Run, since it sets the host's folders, platform and
 * language and registers the views.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

// The typed commands of the player (one a line), also used by the tests.
public static class Commands
{
    // Settings: the language, the platform and the persistent data folder of the app.
    public static void Setup(SystemLanguage language, RuntimePlatform platform, string dataPath)
    {
        // CreateDirectory does nothing when the folder already exists, so the host is always given
        // a folder that exists, also on repeated Setup calls.
        Directory.CreateDirectory(dataPath);
        Host.SetPersistentDataPath(dataPath);
        // StreamingAssets is taken from beside the running program, not from dataPath.
        Host.SetStreamingAssetsPath(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
        Host.SetPlatform(platform);
        Host.SetLanguage(language);
        // the engine keeps what is registered across resets
        if (!s_registered)
        {
            s_registered = true;
            Views.RegisterAll();
        }
    }

    /// <summary>
    /// Static and never reset: later Setup calls still change the host settings but skip
    /// RegisterAll.
    /// </summary>
    static bool s_registered;

    // Runs one command and gives what it prints; null for quit.
    public static string Run(string line)
    {
        // Splits into at most two parts: "input UI Root/Field hello world" gives "input" and "UI
        // Root/Field hello world". After Trim, a blank line gives no words.
        string[] _words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (_words.Length == 0)
        {
            // A blank line answers an empty string, not null, so the caller's read loop keeps
            // going.
            return string.Empty;
        }
        // Trimmed again so spaces left after the command word don't reach the parsers.
        string _rest = _words.Length > 1 ? _words[1].Trim() : string.Empty;
        try
        {
            switch (_words[0])
            {
                case "frames":
                    // InvariantCulture, here and below, makes "0.5" read the same under any
                    // locale. A missing or non-numeric argument throws and comes back as an error
                    // line.
                    Host.Frames(int.Parse(_rest, CultureInfo.InvariantCulture));
                    return "ok";
                case "seconds":
                    Host.Seconds(float.Parse(_rest, CultureInfo.InvariantCulture));
                    return "ok";
                case "key":
                    // Ignores case, so "space" matches KeyCode.Space. The frame after the press
                    // lets scripts see it before "ok" is returned.
                    Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), _rest, true));
                    Host.Frame();
                    return "ok";
                case "touch":
                    {
                        string[] _xy = _rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        // Expects two numbers "x y". Fewer than two throws
                        // IndexOutOfRangeException, which is reported as an error line.
                        Host.Touch(float.Parse(_xy[0], CultureInfo.InvariantCulture), float.Parse(_xy[1], CultureInfo.InvariantCulture));
                        Host.Frame();
                        return "ok";
                    }
                case "click":
                    {
                        string _error = Click(_rest);
                        // The frame runs even when the click found no object, so every click
                        // advances time by one frame.
                        Host.Frame();
                        return _error ?? "ok";
                    }
                case "input":
                    return SetInput(_rest);
                case "pause":
                    // Pause and resume back to back, with one frame after, so pause listeners see
                    // both changes in a single command.
                    Host.Pause(true);
                    Host.Pause(false);
                    Host.Frame();
                    return "ok";
                case "show":
                    return Show();
                case "find":
                    return Describe(_rest);
                case "quit":
                    // null is the only quit signal; every other path returns text.
                    return null;
                default:
                    return "unknown command: " + _words[0];
            }
        }
        catch (Exception e)
        {
            // Any exception from parsing or from game code becomes one reply line, so a bad
            // command doesn't end the session.
            return "error: " + e.Message;
        }
    }

    // A tap on an active object: its OnClick answers (buttons, toggles, event triggers). Gives the
    // error, or null.
    public static string Click(string path)
    {
        // Find also returns inactive objects, so the active check limits clicks to what is on
        // screen.
        GameObject _go = Find(path);
        if (_go == null || !_go.activeInHierarchy)
        {
            return "no active object " + path;
        }
        // SendMessage calls OnClick on each script of that object that defines it.
        _go.SendMessage("OnClick");
        return null;
    }

    static string SetInput(string rest)
    {
        // the path ends where the text begins: the longest prefix that names an object
        string[] _words = rest.Split(' ');
        // Counts down from all the words, because paths may hold spaces ("UI Root"). For "UI
        // Root/Name hi there" it tries all four words, then three, and so on, and stops at the
        // first prefix that names an object with a UIInput.
        for (int n = _words.Length; n >= 1; n--)
        {
            GameObject _go = Find(string.Join(" ", _words, 0, n));
            if (_go != null && _go.GetComponent<UIInput>() != null)
            {
                // Split(' ') keeps empty entries, so rejoining with single spaces restores the
                // text's own spacing. When the path uses every word, the value becomes "".
                _go.GetComponent<UIInput>().value = string.Join(" ", _words, n, _words.Length - n);
                Host.Frame();
                return "ok";
            }
        }
        return "no input " + rest;
    }

    // An object by its path from a root ("UI Root/PopupParent/Btn_Ok"), active or not.
    public static GameObject Find(string path)
    {
        // The first name picks the root. If several roots share it, each is tried in turn, and the
        // first where the whole path resolves wins.
        string[] _names = path.Split('/');
        foreach (GameObject _root in Host.Roots())
        {
            if (_root.name != _names[0])
            {
                continue;
            }
            Transform _at = _root.transform;
            // Stops as soon as a step finds no child, leaving _at null so the next root of the
            // same name is tried.
            for (int i = 1; i < _names.Length && _at != null; i++)
            {
                _at = Child(_at, _names[i]);
            }
            if (_at != null)
            {
                return _at.gameObject;
            }
        }
        return null;
    }

    // The child of that name; "Name[2]" is the third child so named (copies share their name).
    static Transform Child(Transform parent, string name)
    {
        int _nth = 0;
        int _open = name.LastIndexOf('[');
        // For "Btn[2]", _open is 3 and the text between the brackets is "2", so name becomes
        // "Btn". If the index doesn't parse, TryParse leaves _nth at 0 and the whole text,
        // brackets included, is looked up as the name. Requiring _open > 0 keeps a name that
        // starts with '[' literal.
        if (_open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(_open + 1, name.Length - _open - 2), out _nth))
        {
            name = name.Substring(0, _open);
        }
        for (int c = 0; c < parent.childCount; c++)
        {
            // Because of &&, the countdown runs only on children with the right name, so "[2]"
            // passes two matches and returns the third. A negative index never reaches 0 and gives
            // null.
            if (parent.GetChild(c).name == name && _nth-- == 0)
            {
                return parent.GetChild(c);
            }
        }
        return null;
    }

    // The screen: the scene, then each active label, button, toggle and input.
    public static string Show()
    {
        // Starts with "scene <name>" and adds one '\n'-led line per item, so there is no trailing
        // newline.
        StringBuilder _out = new StringBuilder();
        _out.Append("scene ").Append(Host.ActiveSceneName);
        foreach (GameObject _root in Host.Roots())
        {
            ShowTree(_root.transform, _root.name, _out);
        }
        return _out.ToString();
    }

    static void ShowTree(Transform at, string path, StringBuilder output)
    {
        GameObject _go = at.gameObject;
        // Returning here skips the whole subtree, as every child of an inactive object is inactive
        // in the hierarchy too.
        if (!_go.activeInHierarchy)
        {
            return;
        }
        UILabel _label = _go.GetComponent<UILabel>();
        if (_label != null && _label.enabled)
        {
            // Carriage returns are dropped and line feeds are written as the two characters \n, so
            // each item stays on one output line.
            output.Append('\n').Append("label ").Append(path).Append(": ").Append((_label.text ?? string.Empty).Replace("\r", string.Empty).Replace("\n", "\\n"));
        }
        if (_go.GetComponent<UIButton>() != null)
        {
            output.Append('\n').Append("button ").Append(path);
        }
        UIToggle _toggle = _go.GetComponent<UIToggle>();
        if (_toggle != null)
        {
            output.Append('\n').Append("toggle ").Append(path).Append(" = ").Append(_toggle.value ? "on" : "off");
        }
        UIInput _input = _go.GetComponent<UIInput>();
        if (_input != null)
        {
            output.Append('\n').Append("input ").Append(path).Append(" = ").Append(_input.value);
        }
        // Counts siblings by name, so the second child named "Item" is listed as "Item[1]", the
        // index Child expects. The count includes inactive siblings, which keeps the index right
        // even when earlier ones are hidden.
        Dictionary<string, int> _seen = new Dictionary<string, int>();
        for (int i = 0; i < at.childCount; i++)
        {
            Transform _child = at.GetChild(i);
            int _nth;
            _seen.TryGetValue(_child.name, out _nth);
            _seen[_child.name] = _nth + 1;
            ShowTree(_child, path + "/" + _child.name + (_nth > 0 ? "[" + _nth + "]" : string.Empty), output);
        }
    }

    static string Describe(string path)
    {
        // Unlike click, find also describes inactive objects and says so.
        GameObject _go = Find(path);
        if (_go == null)
        {
            return "no object " + path;
        }
        Vector3 _local = _go.transform.localPosition;
        Vector3 _world = _go.transform.position;
        List<string> _types = new List<string>();
        foreach (Component _component in _go.GetComponents<Component>())
        {
            _types.Add(_component.GetType().Name);
        }
        UIWidget _widget = _go.GetComponent<UIWidget>();
        AF_SPRITE_ANI _ani = _go.GetComponent<AF_SPRITE_ANI>();
        // Local x and y are rounded to two decimals and world x and y to four. Alpha appears only
        // for a UIWidget and the animation id only for an AF_SPRITE_ANI. The line ends with the
        // tag and the component type names in GetComponents order.
        return string.Format(CultureInfo.InvariantCulture, "{0} local ({1:0.##}, {2:0.##}) world ({3:0.####}, {4:0.####}) {5}{6}{7} tag {8} [{9}]",
            path, _local.x, _local.y, _world.x, _world.y, _go.activeInHierarchy ? "active" : "inactive",
            _widget != null ? string.Format(CultureInfo.InvariantCulture, " alpha {0:0.##}", _widget.alpha) : string.Empty,
            _ani != null ? " animation " + _ani.GetAnimationID() : string.Empty, _go.tag, string.Join(", ", _types));
    }
}
