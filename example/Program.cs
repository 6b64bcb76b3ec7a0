// The start: a console host that loads the menu scene and plays the game from typed commands,
// one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    static GameObject hovered;

    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Registers the scenes and prefabs, loads scene 0 and runs its first frame.</summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.Start(0);
        Engine.Frame();
    }

    /// <summary>Runs one command: N [KEY ...], click NAME, set NAME VALUE, hover [NAME], mouse X Y or show.</summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        if (int.TryParse(words[0], out int frames))
        {
            var keys = new KeyCode[words.Length - 1];
            for (int i = 1; i < words.Length; i++)
            {
                if (!Enum.TryParse(words[i], true, out keys[i - 1])) { Console.WriteLine($"unknown key {words[i]}"); return; }
            }
            Input.SetKeys(keys);
            for (int i = 0; i < frames; i++) Engine.Frame();
            Input.SetKeys();
        }
        else if (words[0] == "show" && words.Length == 1) Show();
        else if (words[0] == "hover" && words.Length == 1) Hover(null);
        else if (words[0] == "mouse" && words.Length == 3 && float.TryParse(words[1], CultureInfo.InvariantCulture, out float x) && float.TryParse(words[2], CultureInfo.InvariantCulture, out float y))
        {
            Input.mousePosition = new Vector3(x, y, 0);
        }
        else if (!(words[0] == "click" && words.Length == 2 || words[0] == "set" && words.Length == 3 || words[0] == "hover" && words.Length == 2))
        {
            Console.WriteLine($"unknown command: {line}");
        }
        else if (target == null) Console.WriteLine($"no active object {words[1]}");
        else if (words[0] == "hover") Hover(target);
        else Use(target, words[0] == "set" ? words[2] : null);
    }

    /// <summary>Clicks a button or flips a toggle; with a value, sets a slider or a dropdown.</summary>
    static void Use(GameObject target, string value)
    {
        var selectable = target.GetComponent<Selectable>();
        if (selectable != null && !selectable.interactable) Console.WriteLine($"{target.name} is locked");
        else if (value == null && selectable is Button button) button.onClick.Invoke();
        else if (value == null && selectable is Toggle toggle) toggle.isOn = !toggle.isOn;
        else if (value != null && selectable is Slider slider && float.TryParse(value, CultureInfo.InvariantCulture, out float number)) slider.value = number;
        else if (value != null && selectable is TMP_Dropdown dropdown && int.TryParse(value, out int option)) dropdown.value = option;
        else Console.WriteLine($"{target.name} can't take that");
    }

    /// <summary>Leaves the object under the pointer and enters the new one, firing their enabled event triggers.</summary>
    static void Hover(GameObject target)
    {
        var exit = hovered != null ? hovered.GetComponent<EventTrigger>() : null;
        if (exit != null && exit.enabled) exit.pointerExit.Invoke();
        hovered = target;
        var enter = target != null ? target.GetComponent<EventTrigger>() : null;
        if (enter != null && enter.enabled) enter.pointerEnter.Invoke();
    }

    /// <summary>The display state, each active object by depth with what it shows, then what OnGUI draws.</summary>
    static void Show()
    {
        Console.WriteLine($"screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "fullscreen" : "window")} vSyncCount {QualitySettings.vSyncCount}"
            + $" targetFrameRate {Application.targetFrameRate} cursor {(Cursor.texture != null ? Cursor.texture.name : "default")} {Cursor.lockState} {(Cursor.visible ? "visible" : "hidden")}");
        foreach (var root in Engine.Objects.Where(o => o.transform.parent == null)) Print(root.transform, 0);
        Engine.Draw();
    }

    static void Print(Transform transform, int depth)
    {
        if (!transform.gameObject.activeSelf) return;
        var shown = transform.gameObject.GetComponents<Component>().Select(c => c switch
        {
            TextMeshProUGUI text => $"\"{text.text}\" {text.color}",
            TextMesh mesh => $"\"{mesh.text}\"",
            Image image => image.color.ToString(),
            Toggle toggle => toggle.isOn ? "on" : "off",
            Slider slider => $"value {slider.value}",
            TMP_Dropdown dropdown => $"value {dropdown.value} \"{dropdown.options.ElementAtOrDefault(dropdown.value)}\"",
            _ => null,
        } + (c is Selectable { interactable: false } ? " locked" : ""));
        Console.WriteLine(new string(' ', 2 * depth) + string.Join(" ", new[] { transform.gameObject.name, transform.position.ToString() }.Concat(shown.Where(s => s != ""))));
        for (int i = 0; i < transform.childCount; i++) Print(transform.GetChild(i), depth + 1);
    }
}
