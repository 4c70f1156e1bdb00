// The start: loads 0_Menu and reads commands, one a line (# starts a comment), from a file or standard
// input. Each command is echoed, turned into the player's taps and keys or the physics' collisions,
// followed by one frame, and the game output that it caused is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game one command at a time: each Run echoes the command, applies it, advances one
/// frame unless quitting, and returns the output collected since the last call.
/// </summary>
public static class Host
{
    /// <summary>
    /// Fixed real time per simulated frame, 30 frames a second; wait and shoot durations are
    /// rounded to whole multiples of it.
    /// </summary>
    public const float frameTime = 1f / 30f;
    /// <summary>
    /// Set once Quit has sent OnApplicationQuit, so Run stops stepping frames and Main stops
    /// reading input.
    /// </summary>
    public static bool quit;

    /// <summary>
    /// Marks command mistakes that Run prints as an error line instead of letting them end the
    /// program.
    /// </summary>
    class CommandError : Exception
    {
        public CommandError(string message) : base(message) { }
    }

    /// <summary>
    /// Must run before any Run: it clears the engine, registers the scenes, loads the menu and
    /// steps one frame so the menu's Start methods run.
    /// </summary>
    public static List<string> Start()
    {
        // Numbers are parsed and printed in the invariant culture, so "1.5" reads the same on any
        // machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        quit = false;
        Engine.Reset();
        Scenes.Register();
        Engine.Load("0_Menu");
        Engine.Frame(frameTime);
        return Output();
    }

    public static List<string> Run(string line)
    {
        // Dropping empty entries makes "shoot  0.1 0.2" the same as with single spaces.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Engine.Output.Add("> " + line.Trim());
        try
        {
            // A missing argument, such as "shoot 0.1", makes words[2] throw
            // IndexOutOfRangeException, which the filter below turns into an error line.
            switch (words[0])
            {
                case "call": Call(words[1], Rest(line, 2)); break;
                case "set": Set(words[1], Rest(line, 2)); break;
                // Prints the field's value through Format, so a GameObject field shows as active
                // or inactive rather than its name.
                case "show": Engine.Output.Add(words[1] + " = " + Format(Field(words[1], out Component c).GetValue(c))); break;
                case "prefs":
                    foreach (KeyValuePair<string, string> p in PlayerPrefs.All()) Engine.Output.Add(p.Key + " = " + p.Value);
                    break;
                case "key": Input.key = words[1]; break;
                // Without a third number the shot is held for 1.2 seconds.
                case "shoot": Shoot(float.Parse(words[1]), float.Parse(words[2]), words.Length > 3 ? float.Parse(words[3]) : 1.2f); break;
                case "hit": Hit(words[1]); break;
                case "wait": Frames(float.Parse(words[1])); break;
                case "quit": Quit(); break;
                default: throw new CommandError("no such command " + words[0]);
            }
        }
        catch (Exception e) when (e is CommandError || e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException)
        {
            Engine.Output.Add("error: " + e.Message);
        }
        // Every command, even a failed one, is followed by one frame, so its effects show up in
        // the returned output.
        if (!quit) Frames(frameTime);
        // Clearing the key here keeps it from being seen again on the next command's frames.
        Input.key = null;
        // The game may ask to quit during the frames above; Quit then sends OnApplicationQuit just
        // once, since it sets quit.
        if (Engine.quitRequested && !quit) Quit();
        return Output();
    }

    /// <summary>
    /// Re-splits the line so the words after the first skip come back joined by single spaces: "set
    /// X.f  hello   world" with skip 2 gives "hello world".
    /// </summary>
    static string Rest(string line, int skip) => string.Join(" ", line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(skip));

    /// <summary>
    /// Rounds seconds to a frame count: 1 second is 30 frames and 0.01 seconds is 0 frames; the
    /// loop stops early once the game asks to quit.
    /// </summary>
    static void Frames(float seconds)
    {
        for (int i = (int)Math.Round(seconds / frameTime); i > 0 && !Engine.quitRequested; i--)
        {
            Engine.Frame(frameTime);
            Input.key = null;
        }
    }

    static void Quit()
    {
        Engine.Quit();
        quit = true;
    }

    // One line for each distinct line of output, at its first place, with (xN) where it came N > 1 times.
    static List<string> Output()
    {
        // GroupBy keeps groups in the order of each line's first occurrence, so a line printed
        // three times between commands becomes one line ending in " (x3)".
        List<string> lines = Engine.Output.GroupBy(l => l).Select(g => g.Count() > 1 ? g.Key + " (x" + g.Count() + ")" : g.Key).ToList();
        Engine.Output.Clear();
        return lines;
    }

    /// <summary>
    /// Looks the name up first as a full type name in the game's assembly, then by short name in
    /// the engine's assembly; an active instance is preferred, but an inactive one is still
    /// returned so it can be read or called.
    /// </summary>
    static Component Component(string typeName)
    {
        Type type = typeof(IO).Assembly.GetType(typeName) ?? typeof(Engine).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName)
            ?? throw new CommandError("no such type " + typeName);
        List<Component> all = Engine.Components.Where(type.IsInstanceOfType).ToList();
        return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault() ?? throw new CommandError("no " + typeName + " in the scene");
    }

    static FieldInfo Field(string target, out Component c)
    {
        string[] parts = target.Split('.');
        c = Component(parts[0]);
        // With no dot the field name is empty, which finds no field and gives the error.
        return c.GetType().GetField(parts.Length > 1 ? parts[1] : "", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            ?? throw new CommandError("no field " + target);
    }

    // A button: the public method of the first active component of the type.
    static void Call(string target, string args)
    {
        string[] parts = target.Split('.');
        Component c = Component(parts[0]);
        string[] values = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Overloads whose parameter count matches the number of given words sort first; otherwise
        // another overload of that name is taken and the count check below rejects it if it needs
        // more words. With no dot in the target, nothing matches.
        MethodInfo method = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => parts.Length > 1 && m.Name == parts[1])
            .OrderBy(m => m.GetParameters().Length == values.Length ? 0 : 1).FirstOrDefault()
            ?? throw new CommandError("no public method " + target);
        ParameterInfo[] parameters = method.GetParameters();
        // A single string parameter takes the whole rest of the line, so the words "two words"
        // arrive as one argument with the space kept.
        if (parameters.Length == 1 && parameters[0].ParameterType == typeof(string)) values = new[] { args };
        if (values.Length < parameters.Length) throw new CommandError(target + " takes " + parameters.Length + " arguments");
        // Extra words are ignored; a word that does not convert, such as "x" for an int, throws
        // FormatException, which Run reports as an error.
        object[] converted = parameters.Select((p, i) => Convert.ChangeType(values[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // An exception inside the called method is printed as an exception line and the command
        // goes on to its frame.
        try { method.Invoke(c, converted); }
        catch (TargetInvocationException e) { Engine.Report(e); }
    }

    // Types into the control that the field holds, or sets a plain field.
    static void Set(string target, string value)
    {
        FieldInfo f = Field(target, out Component c);
        // The field's current value picks the case, so a control field holding null reaches the
        // default branch and is rejected there.
        switch (f.GetValue(c))
        {
            case InputField input: input.text = value; break;
            case Text text: text.text = value; break;
            case Slider slider: slider.value = float.Parse(value); break;
            case Dropdown dropdown: dropdown.value = int.Parse(value); break;
            case Image image: image.fillAmount = float.Parse(value); break;
            default:
                // Only primitive and string fields are written directly; anything else, such as a
                // Vector3, is refused.
                if (!f.FieldType.IsPrimitive && f.FieldType != typeof(string)) throw new CommandError(target + " is not a control or a plain field");
                f.SetValue(c, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
                break;
        }
    }

    /// <summary>
    /// Case order matters: string must come before IEnumerable, or a string would print as its
    /// characters joined by commas; list elements are formatted by these same rules.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        GameObject go => go.activeInHierarchy ? "active" : "inactive",
        Text text => text.text,
        InputField input => input.text,
        Slider slider => slider.value.ToString(),
        Dropdown dropdown => dropdown.value.ToString(),
        Image image => image.fillAmount.ToString(),
        string s => s,
        IEnumerable list => string.Join(", ", list.Cast<object>().Select(Format)),
        _ => value.ToString(),
    };

    // Mouse down at the viewport centre, dragged by (dx, dy) viewport units, held, then released.
    static void Shoot(float dx, float dy, float seconds)
    {
        // Trace with dx 0.1, dy -0.2 and the default 1.2 seconds: press at (960, 540), drag to
        // (1152, 324), hold for 35 frames, release, 37 frames in all before Run's own frame.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f);
        Input.buttonPressed = true;
        Engine.Frame(frameTime);
        Input.buttonPressed = false;
        Input.mousePosition = new Vector3(Screen.width * (0.5f + dx), Screen.height * (0.5f + dy));
        // The press frame already counts as the first frame of the hold, hence one frame less.
        Frames(seconds - frameTime);
        Input.buttonReleased = true;
        Engine.Frame(frameTime);
        Input.buttonReleased = false;
    }

    // The physics: the current arrow enters a ring collider (a number) or a collider with that tag.
    static void Hit(string what)
    {
        // Needs Shooter.currentArrow to be set; a number picks an active collider on layer 8 with
        // that name, any other word an active collider with that tag.
        GameObject arrow = ((Shooter)Component("Shooter")).currentArrow ?? throw new CommandError("no arrow");
        Collider other = Engine.Components.OfType<Collider>().FirstOrDefault(c => c.gameObject.activeInHierarchy
            && (int.TryParse(what, out _) ? c.gameObject.layer == 8 && c.name == what : c.gameObject.tag == what))
            ?? throw new CommandError("no active collider " + what);
        arrow.SendMessage("OnTriggerEnter", other);
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        // A path argument reads commands from that file; otherwise commands come from standard
        // input.
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        foreach (string line in Host.Start()) Console.WriteLine(line);
        string command;
        while (!Host.quit && (command = input.ReadLine()) != null)
        {
            // A # starts a comment only at the line start or after whitespace, so "#x" and "a #x"
            // are cut while "a#x" stays.
            command = Regex.Replace(command, @"(^|\s)#.*", "");
            // Blank and comment-only lines are skipped with no echo and no frame.
            if (command.Trim().Length > 0)
                foreach (string line in Host.Run(command)) Console.WriteLine(line);
        }
        // When input ends without a quit command, OnApplicationQuit still runs once.
        if (!Host.quit) Engine.Quit();
        return 0;
    }
}
