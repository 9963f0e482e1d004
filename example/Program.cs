/*
 * Registers the scenes, opens the scene named by the first argument (MainMenu if there is none),
 * then reads standard input one line at a time and hands each line's words to Play. Play either
 * advances game time, loads a scene, prints an object, invokes a method by reflection, or holds an
 * input for some seconds. An exception from any command is printed and the loop goes on. Show,
 * Members and Format turn an object's components into text by reflection.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: opens the scene named on the command line (MainMenu by default) and plays
/// frames from the commands typed on standard input, one a line (see README.md).
/// </summary>
public static class Program
{
    /// <summary>
    /// Names accepted as held buttons besides KeyCode names; any other word without '=' is reported
    /// as unknown.
    /// </summary>
    static readonly string[] Buttons = { "Atacar", "Protegerse", "Agacharse", "Saltar", "Start", "Back" };

    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Open(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        // Host.quit is checked before reading, so a quit raised during a command ends the loop
        // without waiting for another line.
        while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0) Play(words);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        if (Host.quit) Console.WriteLine("Application.Quit");
    }

    static void Play(string[] words)
    {
        var rest = string.Join(" ", words.Skip(1));
        // The last word is the duration; if it is missing or does not parse, seconds stays 0 and
        // Host.Run still plays one frame. For example, "Saltar 0.5" holds Saltar for 0.5 / 0.02 =
        // 25 frames.
        float.TryParse(words.Length > 1 ? words[^1] : "0", NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds);
        // A first word such as "Horizontal=-1" splits into an axis name and its value.
        var axis = words[0].Split('=');
        if (words[0] == "wait") Host.Run(seconds);
        else if (words[0] == "load")
        {
            SceneManager.LoadScene(rest);
            // LoadScene only records the scene; the frame played here loads it at its end.
            Host.Frame();
        }
        else if (words[0] == "show") Show(Find(rest));
        else if (words[0] == "call")
        {
            var method = words[^1];
            // The first component with a public method of that name is used; First throws if none
            // has one, and the method is invoked without arguments.
            var target = Find(string.Join(" ", words.Skip(1).SkipLast(1))).GetComponents<Component>()
                .First(c => c.GetType().GetMethod(method) != null);
            target.GetType().GetMethod(method).Invoke(target, null);
            Host.Frame();
        }
        else if (axis.Length == 2) Host.Press(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture), seconds);
        else if (Enum.IsDefined(typeof(KeyCode), words[0]) || Buttons.Contains(words[0])) Host.Press(words[0], 1, seconds);
        else Console.WriteLine("unknown command: " + string.Join(" ", words));
    }

    /// <summary>
    /// Searches every object, inactive ones included; the exception's message is printed by Main.
    /// </summary>
    static GameObject Find(string name) =>
        Host.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);

    static void Show(GameObject shown)
    {
        Console.WriteLine($"{shown.name} at {shown.transform.position}, active {shown.activeInHierarchy}");
        foreach (var component in shown.GetComponents<Component>())
            Console.WriteLine($"  {component.GetType().Name}: {Members(component)}");
    }

    static string Members(object owner)
    {
        var fields = owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Select(f => (f.DeclaringType, f.Name, Value: f.GetValue(owner)));
        var properties = owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetIndexParameters().Length == 0)
            .Select(p => (p.DeclaringType, p.Name, Value: p.GetValue(owner)));
        // Dropping members declared on UnityEngine.Object and Component leaves out name,
        // hideFlags, gameObject, transform and tag, so only the script's own state shows.
        return string.Join(", ", fields.Concat(properties)
            .Where(m => m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(Component))
            .Select(m => $"{m.Name}={Format(m.Value)}"));
    }

    /// <summary>Unity objects by name (assets with their values), lists by item, the rest by value.</summary>
    static string Format(object value)
    {
        if (value is UnityEngine.Object unity)
        {
            // A destroyed object converts to false, so it prints as null.
            if (!unity) return "null";
            // Assets expand into their members, for example "zone song {length=2}", while
            // components and GameObjects print by name only, so references between objects are not
            // followed.
            var members = value is Component || value is GameObject ? "" : Members(unity);
            return members == "" ? unity.name : $"{unity.name} {{{members}}}";
        }
        // This must come before the IEnumerable case, because a string would otherwise print as a
        // list of characters.
        if (value is null || value is string) return value as string ?? "null";
        if (value is IEnumerable items) return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        // Types that keep object's ToString print their public members in braces; the rest use
        // their own ToString, such as a Vector3 printing "(23.00, 0.00, 4.00)".
        var declared = value.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType;
        return declared == typeof(object) || declared == typeof(ValueType) ? "{" + Members(value) + "}" : value.ToString();
    }
}
