/*
 * Drives the registered scenes from text commands, read one line at a time until "quit", end of
 * input or Application.quit. Run parses each command: it presses buttons found by name, sets Input
 * axes, buttons or keys for a span, and steps PlayerLoop frames through Frames. After every
 * command, Run prints the Debug messages logged meanwhile, with repeats collapsed, and then clears
 * them, so each command's output follows it.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game from typed commands, one a line, in place of Unity's window and touch screen.
/// </summary>
public static class Program
{
    static Program()
    {
        // The scene builders must be registered before Main loads the first scene, and a static
        // constructor runs before Main.
        Scenes.Register();
        SceneManager.sceneLoaded += scene => Console.WriteLine("Loaded scene " + scene);
    }

    public static void Main()
    {
        Load("MainMenu");
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // When input is piped from a file, echoing each command keeps it next to its output in
            // the transcript.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Run(line);
        }
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // One frame runs here and one more comes from "wait 0", which also prints the messages
        // both frames logged.
        PlayerLoop.Frame();
        Run("wait 0");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The second word names the button or key. For hold, the seconds follow as the third word,
        // while walk and wait take their seconds as the second word.
        string name = words.Length > 1 ? words[1] : "";
        Button button;
        switch (words.FirstOrDefault())
        {
            case "click":
                if ((button = Find(name)) != null)
                {
                    button.onClick?.Invoke();
                    Frames(0);
                }
                break;
            case "hold":
                if ((button = Find(name)) != null)
                {
                    button.onPointerDown?.Invoke();
                    // The press also counts as the Fire1 button for as long as the hold lasts,
                    // e.g. "hold ShootButton 2" keeps both down for two seconds of frames.
                    Input.buttons.Add("Fire1");
                    Frames(Seconds(words, 2));
                    button.onPointerUp?.Invoke();
                    Input.buttons.Remove("Fire1");
                }
                break;
            case "walk":
                Input.axes["Vertical"] = 1;
                Frames(Seconds(words, 1));
                Input.axes["Vertical"] = 0;
                break;
            case "key":
                if (Enum.TryParse(name, out KeyCode key))
                {
                    Input.keysDown.Add(key);
                    Frames(0);
                    Input.keysDown.Clear();
                }
                else Console.WriteLine("No key " + name);
                break;
            case "wait":
                Frames(Seconds(words, 1));
                break;
            case "show":
                foreach (GameObject go in SceneManager.objects.Where(go => go.transform.parent == null && go.activeSelf).ToArray())
                    Show(go.transform, "");
                Console.WriteLine("timeScale " + Time.timeScale);
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
        // Repeated messages print once with their count, e.g. three identical lines show as that
        // line plus " (x3)", in the order each first appeared.
        foreach (var message in Debug.messages.GroupBy(m => m))
            Console.WriteLine(message.Count() > 1 ? message.Key + " (x" + message.Count() + ")" : message.Key);
        Debug.messages.Clear();
    }

    static float Seconds(string[] words, int index)
    {
        float seconds;
        // A missing or unreadable number gives 0, which Frames turns into a single frame. The
        // invariant culture makes "1.5" read the same on any machine.
        return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? seconds : 0;
    }

    /// <summary>Runs frames for that many seconds of real time, one frame at least.</summary>
    static void Frames(float seconds)
    {
        // Math.Round rounds halves to even. The bound and Application.quit are checked again on
        // each pass, so a quit stops the run midway.
        for (int i = 0; i < Math.Max(1, Math.Round(seconds / PlayerLoop.step)) && !Application.quit; i++)
            PlayerLoop.Frame();
    }

    static Button Find(string name)
    {
        // Several objects may share a name, so the first active one in SceneManager.objects order
        // that has a Button wins.
        Button button = SceneManager.objects.Where(go => go.activeInHierarchy && go.name == name)
            .Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null) Console.WriteLine("No active button " + name);
        else if (!button.interactable) Console.WriteLine(name + " is not interactable");
        // A button that is found but not interactable is reported and then treated as missing.
        return button != null && button.interactable ? button : null;
    }

    static void Show(Transform t, string indent)
    {
        string line = indent + t.name;
        if (t.GetComponent<Text>() != null) line += ": " + t.GetComponent<Text>().text;
        if (t.GetComponent<Slider>() != null) line += ": " + t.GetComponent<Slider>().value.ToString("0");
        if (t.GetComponent<Button>() != null && !t.GetComponent<Button>().interactable) line += " (not interactable)";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), indent + "  ");
    }
}
