/*
 * Runs the game as a console program driven by standard input. Main resets the engine, registers
 * the scenes and builds the loading screen, then runs frames until the main scene exists. After
 * that it reads one command per line, hands it to Step, and prints the changes. Step and Set turn
 * commands into input, clicks, control changes or frame runs. Show and Status compare what is on
 * screen against state kept in three static fields, and print only what differs since the last
 * call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The host: builds the loading screen, runs frames, and plays keyboard and mouse from standard
// input, one line a step; after each line it prints what changed on screen.
public static class Program
{
    /// <summary>
    /// Maps each Text or Slider to the string printed for it last. Entries for destroyed or
    /// inactive components are removed, so a component that shows up again is printed again.
    /// </summary>
    static Dictionary<Component, string> shown = new Dictionary<Component, string>();
    /// <summary>
    /// Maps each Canvas child's name to whether it was last active. The first time a name is seen
    /// it is only recorded, and children that share a name share one entry.
    /// </summary>
    static Dictionary<string, bool> screens = new Dictionary<string, bool>();
    static string status = "";

    public static int Main()
    {
        Engine.Reset();
        Scenes.Register();
        Scenes.Build(0);
        // SceneManager.Build points at Scenes.Build, and this loop keeps running frames and
        // printing until that has set Scenes.Main.
        while (Scenes.Main == null)
        {
            Engine.Frame();
            Show();
        }
        // One more frame runs after the main scene is created, and then its starting state is
        // printed before any command is read.
        Engine.Frame();
        Show();
        string line;
        // The loop ends when a quit has been requested or standard input ends, whichever comes
        // first.
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // The line is trimmed and not empty here, so the split always gives at least one word
            // for Step to read as words[0].
            if (!Step(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                // A failed or unknown command prints the usage line, and Show still runs
                // afterwards.
                Console.WriteLine("? press KEY.. | hold KEY | release KEY | axis VALUE NAME | click BUTTON | set CONTROL VALUE | type TEXT | frames N | seconds S | show OBJECT | quit");
            }
            Show();
        }
        Console.WriteLine("[quit]");
        return 0;
    }

    static bool Step(string[] words)
    {
        // These are the words after the command, joined by single spaces. For example, "click Main
        // Menu" gives "Main Menu", and a command with no further words gives "".
        string rest = string.Join(" ", words, 1, words.Length - 1);
        float number;
        KeyCode key;
        switch (words[0])
        {
            case "press":
                // Keys are parsed without regard to case and pressed in order. A bad key returns
                // false at once, but the keys before it stay pressed and no frame runs.
                for (int i = 1; i < words.Length; i++)
                {
                    if (!Enum.TryParse(words[i], true, out key)) return false;
                    Input.Press(key);
                }
                Engine.Frame();
                return true;
            case "hold":
            // Hold and release only change the input state; no frame runs until a frames, seconds
            // or other stepping command.
            case "release":
                if (!Enum.TryParse(rest, true, out key)) return false;
                if (words[0] == "hold") Input.Hold(key);
                else Input.Release(key);
                return true;
            case "axis":
                // Takes the form "axis VALUE NAME". The value is parsed with the invariant
                // culture, so it needs a dot, as in 0.5, and the axis name may contain spaces.
                if (words.Length < 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return false;
                Input.SetAxis(string.Join(" ", words, 2, words.Length - 2), number);
                return true;
            case "click":
                // Find only returns active objects, so a hidden, missing or non-interactable
                // button makes the command fail without running a frame.
                GameObject target = GameObject.Find(rest);
                Button button = target ? target.GetComponent<Button>() : null;
                if (!button || !button.interactable) return false;
                button.onClick.Invoke();
                Engine.Frame();
                return true;
            case "set":
                return Set(words);
            case "type":
                // The same text goes into every InputField that FindObjectsOfType returns, not
                // just one.
                foreach (InputField field in UnityEngine.Object.FindObjectsOfType<InputField>()) field.text = rest;
                return true;
            case "frames":
                // The count is parsed as a float and cut down to an int, so "frames 2.7" runs 2
                // frames.
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return false;
                Engine.Run((int)number);
                return true;
            case "seconds":
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return false;
                Engine.RunSeconds(number);
                return true;
            case "show":
                // Prints the object's world position and the names of its children whose own
                // active flag is set.
                GameObject found = GameObject.Find(rest);
                if (!found) return false;
                string children = "";
                for (int i = 0; i < found.transform.childCount; i++)
                {
                    GameObject child = found.transform.GetChild(i).gameObject;
                    if (child.activeSelf) children += " " + child.name;
                }
                Console.WriteLine("[" + found.name + "] at " + found.transform.position + (children == "" ? "" : ", showing" + children));
                return true;
            case "quit":
                // This only asks to quit; the read loop in Main checks QuitRequested before it
                // reads the next line.
                Application.Quit();
                return true;
        }
        return false;
    }

    // A slider, toggle or dropdown changed by the player; the control sends its value-changed event.
    static bool Set(string[] words)
    {
        // Takes exactly "set NAME VALUE", so the name cannot contain spaces; any other word count
        // finds no target and fails.
        GameObject target = words.Length == 3 ? GameObject.Find(words[1]) : null;
        float number;
        if (!target || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return false;
        // A slider is tried first, then a toggle, then a dropdown. Any value other than 0 switches
        // a toggle on, and a dropdown index is cut down, so 1.9 becomes 1.
        Slider slider = target.GetComponent<Slider>();
        Toggle toggle = target.GetComponent<Toggle>();
        Dropdown dropdown = target.GetComponent<Dropdown>();
        if (slider) slider.value = number;
        else if (toggle) toggle.isOn = number != 0;
        else if (dropdown) dropdown.value = (int)number;
        else return false;
        Engine.Frame();
        return true;
    }

    // Texts and sliders that changed, screens shown or hidden, and where the player or vehicle is.
    static void Show()
    {
        // A Text is printed when it is new or has changed. Empty text is still recorded, so
        // clearing a label prints nothing.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (!shown.TryGetValue(text, out string before) || before != text.text)
            {
                shown[text] = text.text;
                if (text.text != "") Console.WriteLine(text.name + ": " + text.text);
            }
        }
        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            // Values are compared at two decimals, so 0.501 and 0.503 both read "0.50" and no
            // change is printed.
            string value = slider.value.ToString("F2", CultureInfo.InvariantCulture);
            if (!shown.TryGetValue(slider, out string before) || before != value)
            {
                shown[slider] = value;
                Console.WriteLine(slider.name + ": " + value);
            }
        }
        // The keys are copied first because removing entries while enumerating the dictionary
        // itself would throw. The !c test catches destroyed components.
        foreach (Component c in new List<Component>(shown.Keys))
        {
            if (!c || !c.gameObject.activeInHierarchy) shown.Remove(c);
        }
        // Only direct children of the object named "Canvas" count as screens, and nothing is done
        // if there is no such object.
        GameObject canvas = GameObject.Find("Canvas");
        for (int i = 0; canvas && i < canvas.transform.childCount; i++)
        {
            GameObject screen = canvas.transform.GetChild(i).gameObject;
            if (screens.TryGetValue(screen.name, out bool was) && was != screen.activeSelf)
            {
                Console.WriteLine("[screen] " + screen.name + (screen.activeSelf ? " shown" : " hidden"));
            }
            screens[screen.name] = screen.activeSelf;
        }
        Status();
    }

    static void Status()
    {
        MainScene main = Scenes.Main;
        // Nothing is printed before the main scene exists or while it has no rig.
        if (main == null || !main.Rig) return;
        string now;
        if (main.Rig.ActualVehicle.Count > 0)
        {
            GameObject vehicle = main.Rig.ActualVehicle[0];
            // The fuel gauge needle's z angle maps to a percentage. For example, 0 degrees gives
            // 100%, 90 gives 50% and 180 gives 0%, and angles past 180 give negative values.
            float fuel = (1 - main.Rig.fuelPointer.localEulerAngles.z / 180) * 100;
            now = "[vehicle] " + vehicle.name + " at " + vehicle.transform.position + ", speed " + vehicle.GetComponent<Rigidbody>().velocity.magnitude.ToString("F1", CultureInfo.InvariantCulture) + " m/s, fuel gauge " + fuel.ToString("F0", CultureInfo.InvariantCulture) + "%";
        }
        else
        {
            now = "[player] at " + main.Player.transform.position + ", view " + main.Rig.transform.eulerAngles.y.ToString("F0", CultureInfo.InvariantCulture) + " degrees";
        }
        // The status line is printed only when its text differs from the one printed last.
        if (now != status) Console.WriteLine(now);
        status = now;
    }
}
