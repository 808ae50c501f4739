// The start: plays the engine player's part. Registers the scenes, loads Loading (or Demo with --demo), runs frames
// until the loading scene is gone, then reads typed commands from standard input, one frame after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Host.Scenes;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Plays the engine player's part. It registers three scene builders, loads the first scene,
    /// and steps frames at a fixed rate. Then it turns each line of standard input into one
    /// command, and runs one frame after each command.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Seconds per frame. A "wait 2" runs round(2 / (1/30)) = 60 frames.
        /// </summary>
        const float Dt = 1 / 30f;

        public static int Main(string[] args)
        {
            StandIn.RegisterScene("Loading", LoadingScene.Build);
            StandIn.RegisterScene("Main", MainScene.Build);
            StandIn.RegisterScene("Demo", DemoScene.Build);
            // With --demo the Demo scene is loaded directly and the wait for the loading scene is
            // skipped.
            bool demo = args.Contains("--demo");
            StandIn.LoadScene(demo ? "Demo" : "Loading");
            StandIn.Frame(Dt);
            // Runs frames until the loading scene's controller has been destroyed. The loop is
            // capped at 60 * 30 = 1800 frames (60 seconds of play), so a load that never finishes
            // still reaches the command loop.
            for (int i = 0; !demo && !LoadingScene.Unloaded && i < 60 * 30; i++) StandIn.Frame(Dt);
            string line;
            while ((line = Console.In.ReadLine()) != null && Run(line.Trim())) StandIn.Frame(Dt);
            StandIn.Focus(false);
            StandIn.Quit();
            return 0;
        }

        /// <summary>A mistyped command: reported, not fatal.</summary>
        sealed class Mistyped : Exception { public Mistyped(string message) : base(message) { } }

        /// <summary>Runs one typed command; false for quit.</summary>
        static bool Run(string line)
        {
            // Splits into at most three words: command, object and the rest. So "type NameField
            // Tom Cat" keeps "Tom Cat" whole. Repeated spaces between the first words are dropped.
            var w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // A missing argument becomes a reported mistake. A bare "click" prints "missing
            // argument: click" instead of failing.
            string At(int i) => i < w.Length ? w[i] : throw new Mistyped("missing argument: " + line);
            try
            {
                // An empty line does nothing, but Run still returns true, so one frame passes.
                switch (w.Length > 0 ? w[0] : "")
                {
                    case "": break;
                    case "quit": return false;
                    case "screen": Screen(); break;
                    // "wait 0.5" runs round(0.5 * 30) = 15 frames. A zero or negative time runs
                    // none.
                    case "wait": for (int n = (int)Math.Round(Number(At(1)) / Dt); n > 0; n--) StandIn.Frame(Dt); break;
                    case "click": Click(Find(At(1))); break;
                    case "type":
                        // w[1] exists here, since At(1) has already succeeded.
                        var field = Find(At(1)).GetComponent<InputField>() ?? throw new Mistyped(w[1] + " is no input field");
                        if (!field.IsInteractable()) throw new Mistyped(w[1] + " is not interactable");
                        // Setting text alone does not raise the end-of-edit event, so it is
                        // invoked by hand, as when a player finishes typing. "type Field" with no
                        // text clears it.
                        field.text = w.Length > 2 ? w[2] : "";
                        field.onEndEdit.Invoke(field.text);
                        break;
                    case "slide": (Find(At(1)).GetComponent<Slider>() ?? throw new Mistyped(w[1] + " is no slider")).value = Number(At(2)); break;
                    case "swipe": Swipe(Find(At(1)), Number(At(2))); break;
                    default: throw new Mistyped("unknown command: " + w[0]);
                }
            }
            catch (Mistyped e) { Console.WriteLine(e.Message); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        /// <summary>
        /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
        /// </summary>
        static float Number(string s) =>
            float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : throw new Mistyped("not a number: " + s);

        static PointerEventData Pointer() => new PointerEventData(null);

        /// <summary>A tap reaches the object unless a full-screen graphic drawn after it (not one of its own) covers it, and a selectable only if interactable.</summary>
        static void Click(GameObject go)
        {
            // Active objects in tree order, where later objects draw over earlier ones. Only
            // objects after the tapped one can cover it. An object under the tapped one does not
            // count, because its graphics are part of what is tapped.
            var drawn = All().Select(o => o.Go).Where(o => o.activeInHierarchy).ToList();
            var cover = drawn.Skip(drawn.IndexOf(go) + 1).FirstOrDefault(o =>
                o.GetComponent<FullScreen>() != null && o.GetComponents<Graphic>().Any(g => g.enabled) && !Within(o.transform, go.transform));
            if (cover != null) throw new Mistyped(go.name + " is covered by " + cover.name);
            if (go.GetComponent<Selectable>() is Selectable s && !s.IsInteractable()) throw new Mistyped(go.name + " is not interactable");
            var e = Pointer();
            // Down, up, then click, in the order a real tap delivers them.
            foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
            foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
            foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(e);
        }

        static bool Within(Transform t, Transform ancestor)
        {
            // Counts the object itself as within, so a full-screen graphic on the tapped object
            // never covers it.
            for (; t != null; t = t.parent) if (t == ancestor) return true;
            return false;
        }

        static void Swipe(GameObject go, float dx)
        {
            // One drag from the origin to (dx, 0). "swipe Swiper -300" gives begin, one drag with
            // delta (-300, 0), then end at (-300, 0).
            var e = Pointer();
            e.pressPosition = e.position = Vector2.zero;
            foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
            e.delta = new Vector2(dx, 0);
            e.position = e.delta;
            foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(e);
            foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(e);
        }

        /// <summary>Every live object with its path from its root, in tree order.</summary>
        static IEnumerable<(GameObject Go, string Path)> All()
        {
            // The roots are reversed and the children pushed last-first, so the first root and
            // each first child pop first. For root A with children X and Y, the order is A, A/X,
            // X's children, then A/Y.
            var stack = new Stack<(Transform, string)>(StandIn.Roots().Reverse().Select(r => (r.transform, r.name)));
            while (stack.Count > 0)
            {
                var (t, path) = stack.Pop();
                yield return (t.gameObject, path);
                for (int i = t.childCount - 1; i >= 0; i--) stack.Push((t.GetChild(i), path + "/" + t.GetChild(i).name));
            }
        }

        /// <summary>The first active object named NAME or whose path ends with NAME (Row/Name).</summary>
        static GameObject Find(string name) =>
            All().FirstOrDefault(o => o.Go.activeInHierarchy && (o.Path == name || o.Path.EndsWith("/" + name))).Go
            ?? throw new Mistyped("no active object " + name);

        /// <summary>
        /// Strips rich-text tags with an optional value.
        /// "&lt;color=red&gt;&lt;b&gt;Hi&lt;/b&gt;&lt;/color&gt;" becomes "Hi".
        /// </summary>
        static readonly Regex Tags = new Regex("</?(color|b|i|size|material)(=[^>]*)?>");

        /// <summary>One line per active object that shows something: its path, then what it shows.</summary>
        static void Screen()
        {
            foreach (var (go, path) in All().Where(o => o.Go.activeInHierarchy))
            {
                var shown = new List<string>();
                foreach (var c in go.GetComponents<Component>())
                {
                    // Disabled behaviours show nothing. Images count only when they have a sprite
                    // or texture.
                    if (c is Behaviour b && !b.enabled) continue;
                    switch (c)
                    {
                        case Text t: shown.Add(Tags.Replace(t.text ?? "", "")); break;
                        case TMP_Text t: shown.Add(Tags.Replace(t.text ?? "", "")); break;
                        case Toggle t: shown.Add(t.isOn ? "[on]" : "[off]"); break;
                        case InputField f: shown.Add("[input: " + f.text + "]"); break;
                        case Slider s: shown.Add("[slider: " + s.value.ToString("0.##", CultureInfo.InvariantCulture) + "]"); break;
                        case Image i when i.sprite != null: shown.Add("[image: " + i.sprite.name + "]"); break;
                        case RawImage i when i.texture != null: shown.Add("[image: " + i.texture.name + "]"); break;
                    }
                }
                // Line breaks in shown text become " / ", so each object stays on one output line.
                if (shown.Count > 0) Console.WriteLine(path + ": " + string.Join(" ", shown).Replace("\n", " / "));
            }
            // Marks the end of a screen listing.
            Console.WriteLine("--");
        }
    }
}
