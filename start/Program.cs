// The start: does the engine's part for the game's scripts and no more. It registers the scenes (built from
// code in Scenes.cs), loads scene 0, runs frames at 60 a second and takes typed commands until the input
// ends or Application.Quit is called.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// One frame is a sixtieth of a second, and the seconds command is turned into a whole number
    /// of such frames.
    /// </summary>
    const float FrameTime = 1f / 60;

    public static void Main()
    {
        Console.WriteLine("Commands: load <index|name>, frames <n>, seconds <s>, send <object> <method> [value], enter|stay|exit <object> <other>, show <object>");
        Boot();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            // A missing argument indexes past the end of word, and a bad number fails to parse;
            // both only report the line, and the loop reads the next one.
            try { Run(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("bad command: " + line); }
        }
    }

    /// <summary>Starts the game at scene 0 and runs its first frame.</summary>
    public static void Boot()
    {
        // Reset destroys every object, kept ones too, before the scene list is rebuilt.
        Engine.Reset();
        Scenes.Register();
        // Engine.Load is called directly, not queued, so scene 0 exists before the first frame
        // runs its Start and Update calls.
        Engine.Load(0);
        Frames(1);
    }

    public static void Run(string line)
    {
        string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        // Engine.Find also returns inactive objects, so show can report them; Ready turns them
        // away for messages and contacts.
        GameObject target = word.Length > 1 ? Engine.Find(word[1]) : null;
        GameObject other = word.Length > 2 ? Engine.Find(word[2]) : null;
        switch (word[0])
        {
            case "load":
                int index;
                // LoadLevel only queues the scene, and the frame that follows loads it and starts
                // its behaviours.
                if (int.TryParse(word[1], out index)) Application.LoadLevel(index);
                else Application.LoadLevel(word[1]);
                Frames(1);
                break;
            case "frames": Frames(int.Parse(word[1])); break;
            // Example: seconds 0.5 gives 0.5 / (1/60) = 30 frames; the invariant culture keeps the
            // dot as the decimal separator.
            case "seconds": Frames((int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) / FrameTime)); break;
            case "send":
                if (!Ready(target, word[1])) break;
                // A coroutine that a method returns is started by Engine.Send, not returned, so
                // only plain non-null return values are printed.
                foreach (object result in Engine.Send(target, word[2], word.Length > 3 ? Value(word[3]) : null))
                    Console.WriteLine(word[2] + " returned " + result);
                break;
            case "enter":
            case "stay":
            case "exit":
                if (!Ready(target, word[1]) || !Ready(other, word[2])) break;
                // enter becomes OnTriggerEnter, stay becomes OnTriggerStay and exit becomes
                // OnTriggerExit.
                string message = "OnTrigger" + char.ToUpper(word[0][0]) + word[0].Substring(1);
                target.SendMessage(message, other.GetComponent<Collider>());
                other.SendMessage(message, target.GetComponent<Collider>());
                break;
            case "show":
                if (target == null) { Console.WriteLine("no object named " + word[1]); break; }
                // Skip(1) leaves out the Transform, which every GameObject adds as its first
                // component.
                Console.WriteLine(target.name + (target.activeInHierarchy ? " active" : " inactive") + " at " + target.transform.position
                    + " scale " + target.transform.localScale + ": " + string.Join(", ", target.components.Skip(1))
                    + "; children: " + string.Join(", ", target.transform.children.Select(c => c.name)));
                break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    // The engine sends messages and contacts to active objects only.
    static bool Ready(GameObject target, string name)
    {
        if (target == null) Console.WriteLine("no object named " + name);
        else if (!target.activeInHierarchy) Console.WriteLine(name + " is inactive");
        return target != null && target.activeInHierarchy;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.Quit; i++) Engine.Frame(FrameTime);
    }

    static object Value(string text)
    {
        bool flag;
        int number;
        float real;
        // The order matters: true becomes a bool, 5 an int, 2.5 a float and anything else stays a
        // string, which Engine.Call later converts to the parameter's type.
        if (bool.TryParse(text, out flag)) return flag;
        if (int.TryParse(text, out number)) return number;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real)) return real;
        return text;
    }
}
