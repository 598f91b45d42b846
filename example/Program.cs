using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: Unity's part and no more. It builds the main scene, activates it and runs the player
/// loop on commands read from standard input, one a line, echoing each.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        PlayerLoop.Activate(MainScene.Build());
        PlayerLoop.Frame(0.05f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                break;
            }
        }
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>
    /// Carries out one command; false on quit.
    /// </summary>
    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "send":
                GameObject target = Find(words[1]);
                // The argument is the object at that path, or else the text itself.
                object value = words.Length > 3 ? (object)PlayerLoop.Find(words[3]) ?? words[3] : null;
                if (target != null)
                {
                    target.SendMessage(words[2], value);
                    PlayerLoop.Frame(0.05f);
                }
                break;
            case "message":
                // Posted as a scene script posts it: the type and its texts, nothing else.
                s_message message = new s_message();
                message.m_type = words[1];
                for (int i = 2; i < words.Length; i++)
                {
                    message.m_string.Add(words[i]);
                }
                cmessage_center._instance.add_message(message);
                PlayerLoop.Frame(0.05f);
                break;
            case "activate":
                GameObject shown = Find(words[1]);
                if (shown != null)
                {
                    shown.SetActive(true);
                    PlayerLoop.Frame(0.05f);
                }
                break;
            case "wait":
                PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                GameObject described = Find(words[1]);
                if (described != null)
                {
                    Describe(described.transform, 0);
                }
                break;
            case "pause":
            case "resume":
                // The frame ends as the app is suspended or comes back: pending destroys complete.
                PlayerLoop.SendApplicationPause(words[0] == "pause");
                PlayerLoop.Frame(0.05f);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// Prints the subtree: each object's name, whether it is active, and its widgets' text or sprite.
    /// </summary>
    static void Describe(Transform node, int depth)
    {
        string line = new string(' ', depth * 2) + node.name + (node.gameObject.activeSelf ? "" : " (inactive)");
        UILabel label = node.GetComponent<UILabel>();
        UISprite sprite = node.GetComponent<UISprite>();
        UITexture texture = node.GetComponent<UITexture>();
        if (label != null) line += " text=\"" + label.text + "\"";
        if (sprite != null) line += " sprite=" + sprite.spriteName + " width=" + sprite.width;
        if (texture != null && texture.mainTexture != null) line += " texture=" + texture.mainTexture.name;
        Console.WriteLine(line);
        foreach (Transform child in node)
        {
            Describe(child, depth + 1);
        }
    }

    static GameObject Find(string path)
    {
        GameObject found = PlayerLoop.Find(path);
        if (found == null)
        {
            Console.WriteLine("no object at " + path);
        }
        return found;
    }
}
