// Stands in for the engine's player and the touch screen: builds the scenes (Scenes.cs), starts
// the first one and turns typed commands into taps, the back key and a printed screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "SceneMain");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>One command (click NAME, key Escape, wait SECONDS, show), then one frame.</summary>
    public static void Run(string line)
    {
        string[] parts = line.Trim().Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click":
                Click(arg);
                break;
            case "key":
                if (Enum.TryParse(arg, out KeyCode key)) Engine.PressKey(key);
                else Console.WriteLine("No key " + arg);
                break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Time.deltaTime); i > 0 && !Engine.QuitRequested; i--)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                break;
            case "":
                break;
            default:
                Console.WriteLine("Commands: click NAME, key Escape, wait SECONDS, show");
                break;
        }
        if (!Engine.QuitRequested) Engine.Frame();
    }

    static void Click(string name)
    {
        var buttons = Engine.Objects.Where(g => g.name == name).Select(g => g.GetComponent<Button>()).Where(b => b != null).ToList();
        Button target = buttons.FirstOrDefault(b => WhyNot(b) == null);
        if (target != null) Engine.Guard(() => target.onClick.Invoke());
        else Console.WriteLine(buttons.Count == 0 ? "No button " + name : name + " is " + WhyNot(buttons[0]));
    }

    static string WhyNot(Button button)
    {
        if (!Visible(button.gameObject)) return "hidden";
        if (!button.interactable || !button.enabled) return "not interactable";
        if (Groups(button.gameObject).Any(g => !g.interactable)) return "under a CanvasGroup that is not interactable";
        return null;
    }

    /// <summary>The CanvasGroups on an object and above it.</summary>
    static IEnumerable<CanvasGroup> Groups(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null) yield return group;
        }
    }

    /// <summary>Active in the hierarchy, under no CanvasGroup whose alpha is 0, and on the screen.</summary>
    static bool Visible(GameObject go)
    {
        if (!go.activeInHierarchy || Groups(go).Any(g => g.alpha <= 0)) return false;
        Vector3 p = go.transform.position;
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    static void Show()
    {
        Console.WriteLine("--- " + Engine.SceneName);
        foreach (GameObject go in Engine.Objects.Where(Visible))
        {
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            if (text == null && image == null && go.GetComponent<Button>() == null) continue;
            string line = go.name;
            if (text != null) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
            if (image != null && image.sprite != null) line += " [" + image.sprite.name + "]";
            if (image != null && image.fillAmount < 1) line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            Console.WriteLine(line);
        }
    }
}
