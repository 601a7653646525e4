/*
 * Runs the game from the console. It prints the save path, loads StartScene, steps one frame, then
 * reads commands until input ends or Host reports a quit. Tap and key set an input for one frame
 * and release it on the next, so the game sees both the press and the release. Show prints the
 * visible text and the audio playing at that frame.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace App
{
    // The start: loads StartScene, runs frames and takes typed commands, one a line.
    public static class Program
    {
        public static void Main()
        {
            // This is the same path that GameState reads and writes.
            Console.WriteLine("Save file: " + Path.Combine(Application.persistentDataPath, "GameState.txt"));
            Scenes.Start();
            // The loaded scene gets one frame before the first command is read.
            Host.Step(1);
            Console.WriteLine("Commands: tap NAME [N], key KEYCODE, wait SECONDS, show, pause, quit");
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // Splits into at most two parts, so "tap ChurchNode2/Button 2" gives "tap" and
                // "ChurchNode2/Button 2".
                string[] part = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                // Blank lines and lines starting with # are skipped, so a command script can hold
                // comments.
                if (part.Length == 0 || part[0].StartsWith("#")) continue;
                string arg = part.Length > 1 ? part[1].Trim() : string.Empty;
                switch (part[0])
                {
                    case "tap": Tap(arg); break;
                    case "key": Key(arg); break;
                    case "wait":
                        // Invariant culture, so "2.5" parses the same in any locale.
                        if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s)) Host.Wait(s);
                        else Console.WriteLine("wait needs seconds, e.g. wait 2");
                        break;
                    case "show": Show(); break;
                    case "pause":
                        // Pauses for one stepped frame, then resumes and steps another.
                        Host.Pause(true);
                        Host.Step(1);
                        Host.Pause(false);
                        Host.Step(1);
                        break;
                    // The quit takes effect when the loop next checks Host.QuitRequested.
                    case "quit": Application.Quit(); break;
                    default: Console.WriteLine("Unknown command: " + part[0]); break;
                }
            }
            // End of input also quits, so a script piped in ends the run when it runs out.
            if (!Host.QuitRequested) Application.Quit();
            Console.WriteLine("Quit at frame " + Host.Frame);
        }

        // NAME may be a path such as ChurchNode2/Button; N picks the Nth active match.
        public static GameObject Find(string arg)
        {
            string[] part = arg.Split(' ');
            // A missing or non-numeric N counts as 1.
            int n = part.Length > 1 && int.TryParse(part[1], out int k) ? k : 1;
            string[] path = part[0].Split('/', 2);
            // For "ChurchNode2/Button 2", the objects named ChurchNode2 are looked up, each child
            // at path Button is taken, inactive or missing ones are dropped, and the second one
            // left is returned. An N of 0 or one past the count gives null.
            var matches = Host.AllObjects(false).Where(g => g.name == path[0])
                .Select(g => path.Length > 1 ? g.transform.Find(path[1])?.gameObject : g)
                .Where(g => g != null && g.activeInHierarchy).ToArray();
            return n >= 1 && n <= matches.Length ? matches[n - 1] : null;
        }

        public static bool Tap(string arg)
        {
            GameObject go = Find(arg);
            if (go == null)
            {
                Console.WriteLine("No active object called " + arg);
                return false;
            }
            // The press lands on the object's screen centre. The button is held for one frame and
            // released on the next.
            Input.SetMousePosition(Host.ScreenCentre(go));
            Input.SetMouseButton(0, true);
            Host.Step(1);
            Input.SetMouseButton(0, false);
            Host.Step(1);
            return true;
        }

        static void Key(string arg)
        {
            // Parsing ignores case, so "space" matches KeyCode.Space.
            if (!Enum.TryParse(arg, true, out KeyCode key))
            {
                Console.WriteLine("Unknown key: " + arg);
                return;
            }
            Input.SetKey(key, true);
            Host.Step(1);
            Input.SetKey(key, false);
            Host.Step(1);
        }

        public static void Show()
        {
            Console.WriteLine($"-- frame {Host.Frame}, {Time.unscaledTime:F2} s, {Host.ActiveSceneName}");
            foreach (var go in Host.AllObjects(false))
            {
                string text = null;
                float alpha = 1;
                var tmp = go.GetComponent<TMP_Text>();
                if (tmp != null && tmp.enabled) { text = tmp.text; alpha = tmp.color.a; }
                var ui = go.GetComponent<Text>();
                // The legacy Text is checked after TMP_Text, so when both are on one object the
                // Text is printed.
                if (ui != null && ui.enabled) { text = ui.text; alpha = ui.color.a; }
                // Empty texts and texts with alpha at or below 0.01 are left out, so faded-out
                // text does not show up.
                if (string.IsNullOrEmpty(text) || alpha <= 0.01f) continue;
                string parent = go.transform.parent != null ? go.transform.parent.name + "/" : string.Empty;
                // Newlines become spaces so that each object stays on one output line.
                Console.WriteLine($"  {parent}{go.name}: {text.Replace("\n", " ")}");
            }
            foreach (var source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            {
                if (source.isPlaying) Console.WriteLine($"  audio {source.name}: {source.clip.name} (volume {source.volume.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}){(source.mute ? " (muted)" : "")}");
                if (source.lastOneShot != null) Console.WriteLine($"  sound {source.name}: {source.lastOneShot.name}");
                // lastOneShot is cleared once read, so each one-shot sound is reported by a single
                // show.
                source.lastOneShot = null;
            }
        }
    }
}
