using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads INTRO with a PlayerPrefs file in the current folder, runs one
/// command a line from standard input, and saves PlayerPrefs at the end of the input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.OpenPrefs("playerprefs.json");
        Host.LoadScene(SCENE.INTRO.ToString());
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// One command: "object method [value]" (or "Type method" for a static call), "press|drag|release
    /// object [x]", "wait seconds" or "show". Everything but show and wait then runs one frame.
    /// </summary>
    public static void Run(string line)
    {
        var words = Regex.Replace(line, @"(^|\s)#.*", "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words.Length == 1 && words[0] == "show")
        {
            Show();
            return;
        }
        if (words[0] == "wait")
        {
            Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        if (words[0] == "press" || words[0] == "drag" || words[0] == "release")
        {
            var target = Find(words[1]);
            var pointer = new PointerEventData { position = target.transform.position };
            pointer.position.x += words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0;
            if (words[0] == "press") target.GetComponent<IPointerDownHandler>().OnPointerDown(pointer);
            if (words[0] == "drag") target.GetComponent<IDragHandler>().OnDrag(pointer);
            if (words[0] == "release") target.GetComponent<IPointerUpHandler>().OnPointerUp(pointer);
        }
        else if (Find(words[0]) != null)
        {
            Find(words[0]).SendMessage(words[1], words.Length > 2 ? Value(words[2]) : null);
        }
        else
        {
            CallStatic(words[0], words[1]);
        }
        Host.Frame();
    }

    /// <summary>The active object of that name; "Name#2" is the second of them.</summary>
    static GameObject Find(string name)
    {
        var parts = (name + "#1").Split('#');
        return Host.Live().Where(g => g.name == parts[0] && g.activeInHierarchy).ElementAtOrDefault(int.Parse(parts[1]) - 1);
    }

    /// <summary>An int, a float, a bool, an object of that name (active or not), or the text itself.</summary>
    static object Value(string text)
    {
        if (int.TryParse(text, out int number)) return number;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float real)) return real;
        if (bool.TryParse(text, out bool flag)) return flag;
        return (object)Host.FindAny(text) ?? text;
    }

    static void CallStatic(string typeName, string methodName)
    {
        var method = typeof(GameMatchStateControl).Assembly.GetType(typeName)?.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
        if (method == null) Console.WriteLine("no object or type " + typeName + " with " + methodName);
        else method.Invoke(null, null);
    }

    /// <summary>One line for each active object that shows something.</summary>
    static void Show()
    {
        foreach (var g in Host.Live().Where(g => g.activeInHierarchy))
        {
            var parts = new[]
            {
                g.GetComponent<Text>()?.text, g.GetComponent<TextMeshProUGUI>()?.text,
                Picture(g.GetComponent<Image>()),
                g.GetComponent<Button>()?.interactable == false ? "disabled" : null,
                g.GetComponent<MCController>() != null ? "at " + g.transform.position + " scale " + g.transform.localScale : null,
                g.GetComponent<Camera>() is Camera camera ? "at " + g.transform.position + " size " + camera.orthographicSize.ToString("0.##") : null,
                g.GetComponent<MeshRenderer>() is MeshRenderer background ? "offset " + background.material.mainTextureOffset.x.ToString("0.##") : null
            }.Where(p => !string.IsNullOrEmpty(p)).Select(p => p.Trim().Length == 0 ? "\"" + p + "\"" : p);
            if (parts.Any()) Console.WriteLine(Path(g.transform) + ": " + string.Join(" ", parts));
        }
    }

    static string Picture(Image image)
    {
        if (image == null) return null;
        string picture = image.sprite != null ? "[" + image.sprite.name + "]" : "";
        if (image.fillAmount < 1) picture += " fill " + image.fillAmount.ToString("0.##");
        if (image.color.a == 0) picture += " transparent";
        if (image.color.Equals(Color.gray)) picture += " grey";
        return picture.Trim();
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
