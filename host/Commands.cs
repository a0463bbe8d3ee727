/*
 * Parses one console line into a command, acts on the live scene and returns the text to print.
 * Run splits the line and checks its length through Need. It then dispatches to Click, Type, Pick,
 * Drag, wait or Show, and lets Engine run until idle so a command's effects settle before the next
 * line. Object arguments go through Get and Find, which resolve a slash path against
 * Engine.RootObjects. A "[i]" suffix tells same-named siblings apart, numbered by Index just as
 * Show prints them. Usage and number-format errors come back as their short message; any other
 * exception comes back in full.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using XCharts;

// The user's commands (../shared/DESIGN.md): click, type, pick, drag, wait, show. Run returns what the command prints;
// Debug.Log lines go to Engine.Log as they come.
public static class Commands
{
    public static string Run(string line)
    {
        // Splitting into at most three words keeps the rest of the line whole as the last word, so
        // "type A/B hello world" gives w = {"type", "A/B", "hello world"} and the text keeps its
        // spaces.
        string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        string result = "";
        try
        {
            switch (w[0])
            {
                case "click": result = Click(Need(w, 2)); break;
                case "type": result = Type(Need(w, 2), w.Length > 2 ? w[2] : ""); break;
                // Need is evaluated before int.Parse (arguments run left to right), so a short
                // line gets the usage message, not an index exception; a non-number third word is
                // reported by its FormatException message.
                case "pick": result = Pick(Need(w, 3), int.Parse(w[2])); break;
                case "drag": result = Drag(Need(w, 3), w[2]); break;
                case "wait": Engine.Run(float.Parse(Need(w, 2), CultureInfo.InvariantCulture)); break;
                // show returns before RunUntilIdle, so looking never advances the game; the
                // trimmed line starts with "show", so Substring(5) drops the word and one space,
                // and the second Trim removes any further spaces.
                case "show": return Show(w.Length > 1 ? line.Trim().Substring(5).Trim() : null);
                default: return "unknown command: " + w[0] + " (click, type, pick, drag, wait, show, quit)\n";
            }
            // Reached only after a command that acted; an exception while the engine settles lands
            // in the same catch, appended after whatever the command returned.
            Engine.RunUntilIdle();
        }
        catch (Exception e) { result += (e is ArgumentException || e is FormatException ? e.Message : e.ToString()) + "\n"; }
        return result;
    }

    static string Need(string[] w, int n)
    {
        if (w.Length < n) throw new ArgumentException("usage: click PATH | type PATH TEXT | pick PATH N | drag PATH PATH | wait SECONDS | show [PATH]");
        return w[1];
    }

    // Clicks a Button (nothing happens while it is inactive or not interactable) or switches a Toggle on; nothing at
    // zero scale, or under an object at zero scale, is on screen to be hit.
    static string Click(string path)
    {
        GameObject g = Get(path);
        // The object and every ancestor are checked; any one at zero scale makes the click a
        // silent no-op that prints nothing.
        for (Transform p = g.transform; p != null; p = p.parent) if (Closed(p)) return "";
        Button b = g.GetComponent<Button>();
        if (b != null) { b.OnPointerClick(new PointerEventData(EventSystem.current)); return ""; }
        Toggle t = g.GetComponent<Toggle>();
        // A Toggle is only switched on, so clicking one that is already on changes nothing.
        if (t != null) { if (t.IsActive() && t.IsInteractable()) t.isOn = true; return ""; }
        return path + ": no Button or Toggle\n";
    }

    static string Type(string path, string text)
    {
        GameObject g = Get(path);
        InputField f = g.GetComponent<InputField>();
        if (f == null) return path + ": no InputField\n"; // WebGLNativeInputField is one too
        if (f.IsActive() && f.IsInteractable()) f.text = text;
        return "";
    }

    static string Pick(string path, int n)
    {
        Dropdown d = Get(path).GetComponent<Dropdown>();
        if (d == null) return path + ": no Dropdown\n";
        if (d.IsActive() && d.IsInteractable()) d.value = n;
        return "";
    }

    // Presses the mouse over the first object, moves it onto the second in steps, releases it; frames run between.
    static string Drag(string from, string to)
    {
        GameObject a = Get(from), b = Get(to);
        // Objects with a RectTransform use no camera, and their transform position serves directly
        // as the screen point; other objects are projected through the active camera nearest the
        // first object.
        Camera cam = a.GetComponent<RectTransform>() != null ? null : UnityEngine.Object.FindObjectsOfType<Camera>()
            .Where(c => c.isActiveAndEnabled).OrderBy(c => (c.transform.position - a.transform.position).magnitude).FirstOrDefault();
        Vector3 p = Screen(a, cam), q = Screen(b, cam);
        // One frame with the button up at the start, one pressed, ten frames moving in tenths (i =
        // 5 puts the pointer at p + (q - p) * 0.5), one frame resting on the target, then release:
        // fourteen frames in all.
        Engine.MouseDown = false; Engine.MousePosition = p; Engine.Frame();
        Engine.MouseDown = true; Engine.Frame();
        for (int i = 1; i <= 10; i++) { Engine.MousePosition = p + (q - p) * (i / 10f); Engine.Frame(); }
        Engine.Frame();
        Engine.MouseDown = false; Engine.Frame();
        return "";
    }

    static Vector3 Screen(GameObject g, Camera cam)
    {
        Vector3 s = cam == null ? g.transform.position : cam.WorldToScreenPoint(g.transform.position);
        return new Vector3(s.x, s.y, 0);
    }

    // The scene's name, then the active objects under path (or all), indented, with what the UI shows.
    static string Show(string path)
    {
        var sb = new StringBuilder(SceneManager.GetActiveScene().name + "\n");
        // With no path the roots are listed with top false, so inactive roots are left out; a
        // named path lists its object even when that object is switched off.
        if (string.IsNullOrEmpty(path)) foreach (GameObject r in Engine.RootObjects) List(sb, r.transform, 0);
        else List(sb, Get(path).transform, 0, true);
        return sb.ToString();
    }

    static void List(StringBuilder sb, Transform t, int depth, bool top = false)
    {
        if (!top && !t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.name);
        if (!t.gameObject.activeInHierarchy) { sb.Append(" (inactive)\n"); return; }
        // The suffix appears only for a name shared among siblings: two children named Row print
        // as Row[0] and Row[1], the form Matches accepts.
        if (Siblings(t).Count(s => s.name == t.name) > 1) sb.Append('[').Append(Index(t)).Append(']');
        if (Closed(t)) { sb.Append(" (closed)\n"); return; }
        sb.Append(Describe(t.gameObject)).Append('\n');
        for (int i = 0; i < t.childCount; i++) List(sb, t.GetChild(i), depth + 1);
    }

    // Panels open and close by their scale: at zero nothing of them is on screen.
    static bool Closed(Transform t) { return t.localScale == Vector3.zero; }

    static string Describe(GameObject g)
    {
        string s = "";
        Quaternion r = g.transform.localRotation;
        // For a rotation about z alone (z, w) = (sin θ/2, cos θ/2), so 2·atan2(z, w) is θ. A 90°
        // turn gives z = w ≈ 0.7071, atan2 45°, doubled to 90. IEEERemainder folds the angle into
        // -180..180, so 270 prints as -90.0.
        double angle = Math.Round(Math.IEEERemainder(2 * Math.Atan2(r.z, r.w) * 180 / Math.PI, 360), 1);
        if (angle != 0) s += " [angle " + angle.ToString("0.0", CultureInfo.InvariantCulture) + "]";
        // Only a colour other than white is printed, as 0-255 values without alpha; Math.Round
        // takes halves to even, so 0.5 gives 127.5, printed 128.
        Graphic image = (Graphic)g.GetComponent<Image>() ?? g.GetComponent<RawImage>();
        if (image != null && image.color != Color.white)
            s += " [color " + string.Join(",", new[] { image.color.r, image.color.g, image.color.b }.Select(c => Math.Round(c * 255))) + "]";
        LineChart chart = g.GetComponent<LineChart>();
        if (chart != null)
            s += " [chart " + string.Join(" ", chart.xAxis0.data) + string.Concat(chart.series.list.Select((serie, i) =>
                " | " + i + ": " + string.Join(" ", serie.yData.Select(v => ((float)v).ToString(CultureInfo.InvariantCulture))))) + "]";
        AudioSource audio = g.GetComponent<AudioSource>();
        if (audio != null && audio.played.Count > 0) s += " [played " + audio.played.Last().name + "]";
        Text text = g.GetComponent<Text>();
        if (text != null) s += " \"" + Flat(text.text) + "\"";
        InputField f = g.GetComponent<InputField>();
        if (f != null) s += " [input \"" + Flat(f.text) + "\"" + (f.IsInteractable() ? "]" : " disabled]");
        Dropdown d = g.GetComponent<Dropdown>();
        if (d != null) s += " [dropdown " + d.value + " \"" + Flat(d.captionText != null ? d.captionText.text : "") + "\"" + (d.IsInteractable() ? "]" : " disabled]");
        Toggle t = g.GetComponent<Toggle>();
        if (t != null) s += t.isOn ? " [on]" : " [off]";
        Button b = g.GetComponent<Button>();
        if (b != null) s += b.IsInteractable() ? " [button]" : " [button disabled]";
        return s;
    }

    static string Flat(string s) { return (s ?? "").Replace("\r", "").Replace("\n", "\\n"); }

    // A hierarchy path as GameObject.Find takes it ("/" first anchors it at a root); a part "name[i]" picks the i-th
    // (from 0) of siblings sharing that name, as show prints them. Inactive objects are found too; active ones first.
    public static GameObject Find(string path)
    {
        // Slashes are trimmed before splitting, so "/A/B" and "A/B/" both give {"A", "B"}; only a
        // leading slash on the untrimmed path makes the match rooted.
        string[] parts = path.Trim('/').Split('/');
        GameObject found = null;
        foreach (GameObject r in Engine.RootObjects.ToList())
            foreach (Transform t in All(r.transform))
                if (Matches(t, parts, path.StartsWith("/")))
                {
                    if (t.gameObject.activeInHierarchy) return t.gameObject;
                    if (found == null) found = t.gameObject;
                }
        return found;
    }

    static GameObject Get(string path)
    {
        GameObject g = Find(path);
        if (g == null) throw new ArgumentException("no object " + path);
        return g;
    }

    static IEnumerable<Transform> All(Transform t)
    {
        yield return t;
        for (int i = 0; i < t.childCount; i++) foreach (Transform c in All(t.GetChild(i))) yield return c;
    }

    static bool Matches(Transform t, string[] parts, bool rooted)
    {
        // Compares the parts from the last one against t and its ancestors going upward, so an
        // unrooted path need only match the tail of the chain. "Panel/Row[1]" matches a Row of
        // index 1 whose parent is Panel, at any depth.
        for (int k = parts.Length - 1; k >= 0; k--, t = t.parent)
        {
            if (t == null) return false;
            string p = parts[k];
            int open = p.LastIndexOf('[');
            if (p.EndsWith("]") && open > 0)
            {
                if (t.name != p.Substring(0, open) || Index(t).ToString() != p.Substring(open + 1, p.Length - open - 2)) return false;
            }
            else if (t.name != p) return false;
        }
        // A rooted path must use up the chain exactly: after the first part t must be null, so the
        // object matched by that part is a root.
        return !rooted || t == null;
    }

    static List<Transform> Siblings(Transform t)
    {
        if (t.parent != null) return Enumerable.Range(0, t.parent.childCount).Select(i => t.parent.GetChild(i)).ToList();
        return Engine.RootObjects.Select(g => g.transform).ToList();
    }

    static int Index(Transform t)
    {
        // Counts the same-named siblings before t: among siblings A, B, A, A the last A gets index
        // 2.
        return Siblings(t).TakeWhile(s => s != t).Count(s => s.name == t.name);
    }
}
