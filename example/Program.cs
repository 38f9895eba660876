// The console host: plays the engine's part for the game. It builds the scene, runs frames in real
// time and takes typed commands; after each one it prints what is on screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UI;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed once at start and again for any unknown command word; in the click form the button
    /// name may end in #n to pick the nth button of that name, followed by the handler method name
    /// and an optional integer passed to it.
    /// </summary>
    private const string HELP = "commands: touch down | touch up | click <button>[#n] <handler> [number] | key escape"
        + " | pause | resume | offline | online | lowmemory | wait <seconds> | quit";

    public static void Main(string[] args)
    {
        // Array.IndexOf gives -1 when the flag is absent, and then saves go to a save folder under
        // the current directory; otherwise the word right after --data is the save folder.
        int dataArg = Array.IndexOf(args, "--data");
        Application.persistentDataPath = dataArg >= 0 ? args[dataArg + 1] : Path.Combine(Directory.GetCurrentDirectory(), "save");
        // The platform and tracking switches are set on Application before the scene is built, so
        // the built components see these values from the start.
        if (Array.IndexOf(args, "--iphone") >= 0)
        {
            Application.platform = RuntimePlatform.IPhonePlayer;
        }
        if (Array.IndexOf(args, "--no-tracking") >= 0)
        {
            Application.advertisingTrackingEnabled = false;
        }
        Console.WriteLine(HELP);
        // Subscribing here makes a back event show up in the transcript between command echoes.
        Core.Events.GeneralEvents.SystemBackPressed += () => Console.WriteLine("[back pressed]");
        SceneBuilder.Build();
        // One frame is run before the first printout so the freshly activated scene has something
        // to show.
        Engine.Step();
        Print();
        string line;
        // The loop ends at end of input, when ReadLine gives null, or at a line whose trimmed text
        // is quit; Engine.Quit runs either way.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // RemoveEmptyEntries drops repeated spaces, so a blank or all-space line gives no
            // words and is skipped with no echo and no printout.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            // An exception from any command, such as a bad number, is shown as an error and the
            // screen is still printed. A handler's own exception reaches this point wrapped by
            // reflection, so the message shown is the wrapper's.
            try
            {
                Execute(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Print();
        }
        Engine.Quit();
    }

    private static void Execute(string[] words)
    {
        // The second word, or empty when there is none; click reads its further words itself.
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "touch":
                // A null result is reported rather than touched.
                GameObject area = Engine.Find("TouchArea");
                if (area == null)
                {
                    Console.WriteLine("nothing to touch here");
                }
                else if (argument == "down")
                {
                    Engine.PointerDown(area);
                }
                else
                {
                    Engine.PointerUp(area);
                }
                break;
            case "click":
                Click(argument, words.Length > 2 ? words[2] : "", words.Length > 3 ? words[3] : null);
                break;
            case "key":
                // The argument is not read, so any key command presses Escape.
                Engine.PressKey(KeyCode.Escape);
                break;
            case "pause":
            case "resume":
                // One call serves both words, with true only for pause.
                Engine.Pause(words[0] == "pause");
                break;
            case "offline":
            case "online":
                Application.internetReachability = words[0] == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "lowmemory":
                Engine.LowMemory();
                break;
            case "wait":
                // The seconds are parsed with the invariant culture, so "0.5" means half a second
                // on any machine. A missing number leaves an empty argument, whose parse throws
                // and is reported by the loop.
                DateTime end = DateTime.UtcNow.AddSeconds(double.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
                // Each pass sleeps one frame of real time, then steps by the real time elapsed,
                // clamped to end. If a sleep overshoots the end, the last step covers only the
                // remainder, so the step times add up to exactly the requested seconds.
                for (DateTime last = DateTime.UtcNow; last < end; )
                {
                    Thread.Sleep((int)(Engine.FRAME_TIME * 1000));
                    DateTime now = DateTime.UtcNow < end ? DateTime.UtcNow : end;
                    Engine.Step((float)(now - last).TotalSeconds);
                    last = now;
                }
                // wait has already stepped its own frames, and an unknown word changes nothing, so
                // both skip the extra step below.
                return;
            default:
                Console.WriteLine(HELP);
                return;
        }
        // Every other command is followed by one frame so its effect is visible in the printout.
        Engine.Step();
    }

    /// <summary>
    /// The screen or popup on top, the last shown under the canvas, a popup before any screen:
    /// only its buttons take taps.
    /// </summary>
    private static Transform Top()
    {
        // If no child is active, the canvas itself is returned, and Click then searches every
        // button under it.
        Transform canvas = Engine.Find("Canvas").transform;
        Transform top = canvas;
        for (int i = 0; i < canvas.childCount; i++)
        {
            Transform child = canvas.GetChild(i);
            // Later active children replace earlier ones, but once top is a popup only another
            // popup can replace it. For example, with GameplayScreen, PopUpGDPR and StartScreen
            // all active in that order, top ends as PopUpGDPR.
            if (child.gameObject.activeSelf && (top.GetComponent<Core.Utils.PopupBase>() == null || child.GetComponent<Core.Utils.PopupBase>() != null))
            {
                top = child;
            }
        }
        return top;
    }

    /// <summary>
    /// Taps a button on the top screen: calls the handler that its onClick would call, found on the
    /// button or the nearest parent that has it; a disabled button takes no click. "name#2" is the
    /// second button of that name; a clone answers to its prefab's name.
    /// </summary>
    private static void Click(string target, string handler, string number)
    {
        // "OkButton#2" gives name OkButton and index 2, and a name with no # gives index 1. A
        // non-number after # makes int.Parse throw.
        string[] parts = target.Split('#');
        int index = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        Transform top = Top();
        foreach (Component c in Engine.SceneComponents(true))
        {
            // Because && short-circuits, --index runs only for active buttons under top with the
            // right name, so it reaches 0 at the nth such button in SceneComponents order.
            if (c is Button button && c.gameObject.activeInHierarchy && c.transform.IsChildOf(top)
                && c.name.Replace("(Clone)", "") == parts[0] && --index == 0)
            {
                // The component's enabled flag is checked here, not its interactable setting.
                if (!button.enabled)
                {
                    Console.WriteLine(parts[0] + " is disabled");
                    return;
                }
                // The walk goes from the button up to the scene root, checking every component on
                // each object for a public instance method of that name; the first one found is
                // invoked. A type with overloads of that name makes GetMethod throw.
                for (Transform owner = c.transform; owner != null; owner = owner.parent)
                {
                    foreach (Component behaviour in owner.gameObject.GetComponents<Component>())
                    {
                        MethodInfo method = behaviour.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance);
                        if (method != null)
                        {
                            // With no number, Invoke passes no arguments, so the handler must take
                            // none; otherwise the number is parsed as an int and passed as the
                            // single argument.
                            method.Invoke(behaviour, number == null ? null : new object[] { int.Parse(number) });
                            return;
                        }
                    }
                }
                Console.WriteLine(parts[0] + " has no " + handler);
                return;
            }
        }
        // Shown when fewer than n matching buttons are found. The top's name is added unless top
        // is the canvas, whose parent is null.
        Console.WriteLine("no " + target + " button on screen" + (top.parent != null ? " (" + top.name.Replace("(Clone)", "") + " is on top)" : ""));
    }

    private static void Print()
    {
        Console.WriteLine("----");
        Transform canvas = Engine.Find("Canvas").transform;
        Transform top = Top();
        string buttons = "";
        // For each active component under the canvas, only the first matching branch applies. A
        // direct child's Transform prints a screen header for every active screen, not only the
        // top one. Texts are printed with rich-text tags stripped, then sprite names, then current
        // animations. Buttons are gathered into one line, but only those under the top.
        foreach (Component c in Engine.SceneComponents(true))
        {
            string name = c.name.Replace("(Clone)", "");
            if (!c.gameObject.activeInHierarchy || !c.transform.IsChildOf(canvas))
            {
                continue;
            }
            if (c.transform.parent == canvas && c is Transform)
            {
                Console.WriteLine("[" + name + "]");
            }
            else if (c is Text text && text.text.Length > 0)
            {
                // The regex removes anything between angle brackets, so "<b>Go</b>" prints as Go.
                Console.WriteLine("  " + name + ": " + Regex.Replace(text.text, "<[^>]+>", ""));
            }
            else if (c is Image image && image.sprite != null)
            {
                Console.WriteLine("  " + name + ": " + image.sprite.name);
            }
            else if (c is UIAnimator anim && anim.GetCurrentAnim() != null)
            {
                Console.WriteLine("  " + name + " (" + anim.GetCurrentAnim() + ")");
            }
            else if (c is Button && c.transform.IsChildOf(top))
            {
                buttons += " " + name;
            }
        }
        if (buttons.Length > 0)
        {
            Console.WriteLine("  buttons:" + buttons);
        }
        string platforms = "";
        foreach (Component c in Engine.SceneComponents(true))
        {
            // Each platform is listed by world position, with a note when a cage or a prize exists
            // anywhere beneath it.
            if (c is Platform)
            {
                platforms += " " + c.transform.position + (c.GetComponentInChildren<Cage>() != null ? " with a cage" : "")
                    + (c.GetComponentInChildren<Prize>() != null ? " with a gift" : "");
            }
        }
        Transform trail = Engine.Find("Animals").transform;
        string animals = "";
        for (int i = 0; i < trail.childCount; i++)
        {
            // Each animal under Animals is named by the clientID of its follow controller's item.
            animals += " " + trail.GetChild(i).GetComponent<FollowController>().GetAccessor().clientID + " at " + trail.GetChild(i).position;
        }
        GameObject tape = Engine.Find("TapeMeasure");
        Gameplay gameplay = Gameplay.Instance;
        PlayerPawn pawn = gameplay.GetPlayerPawn();
        Transform models = Engine.Find("ModelContainer").transform;
        // The last child of the model container is taken as the model being worn.
        Transform worn = models.childCount > 0 ? models.GetChild(models.childCount - 1) : null;
        // Index 1 is the Body material that SceneBuilder puts after Outline; a red of exactly zero
        // in its _ColorBot colour is read as the silhouette look.
        bool silhouette = worn != null && worn.GetComponent<Renderer>().materials[1].GetColor("_ColorBot").r == 0f;
        Console.WriteLine("  world: platforms reached " + gameplay.GetNumPlatforms() + ", score " + gameplay.GetScore()
            + ", player at " + pawn.transform.position + (pawn.IsFalling() ? " falling, model at " + worn.position : "")
            + (worn != null ? " as " + worn.name.Replace("(Clone)", "") : "")
            + (silhouette ? " (silhouette)" : "") + (FTUE.Instance.GetActive(1) ? ", tutorial step 1"
            : FTUE.Instance.GetActive(2) ? ", tutorial step 2" : "")
            + ", animals following:" + (animals.Length > 0 ? animals : " none"));
        // The plank length is the tape's local x scale to two decimals, added only when Find
        // returns the TapeMeasure object.
        Console.WriteLine("  platforms at" + platforms + (tape != null ? ", plank " + tape.transform.localScale.x.ToString("F2") + " long" : ""));
    }
}
