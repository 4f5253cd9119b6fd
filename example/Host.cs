// The host's loop: reads one command a line and answers on the writer. Unity would take the
// player's clicks and draw the screen; here the commands stand in for the clicks and `show`
// prints the screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Every reply and error message from Execute and Show goes to this writer.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// Count of AudioSource.Played entries already printed by show, so each show lists only newer
    /// sounds: with 3 shown before and 5 recorded now, it prints the last 2.
    /// </summary>
    int soundsShown;

    public Host(TextWriter output) { this.output = output; }

    /// <summary>Registers the scenes and opens the title screen.</summary>
    public void Start()
    {
        // Scenes are registered before LoadScene names the title one; Run(0.1f) is the same call
        // the command wait 0.1 makes.
        Scenes.Register();
        Engine.LoadScene(Scenes.Title);
        Engine.Run(0.1f);
    }

    public bool Quit { get { return Engine.QuitRequested; } }

    /// <summary>Runs one command; a wrong command or name prints a short message.</summary>
    public void Execute(string line)
    {
        // A null separator array splits on any whitespace and RemoveEmptyEntries drops the gaps,
        // so "click  StartButton" gives two words and a blank line gives none.
        var words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            // Arguments are read by position with no count check: a missing one raises
            // IndexOutOfRangeException and a bad number FormatException, both turned into messages
            // below; extra words are ignored.
            switch (words[0])
            {
                case "show": Show(); break;
                case "click": Click(Find(words[1])); break;
                case "select": Select(Find(words[1]), int.Parse(words[2])); break;
                case "toggle": Toggle(Find(words[1])); break;
                case "tap": Tap(int.Parse(words[1])); break;
                case "drag": Drag(float.Parse(words[1]), float.Parse(words[2])); break;
                case "wait": Engine.Run(float.Parse(words[1])); break;
                case "quit": Application.Quit(); break;
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (HostError e) { output.WriteLine(e.Message); }
        catch (IndexOutOfRangeException) { output.WriteLine("missing argument: " + line); }
        catch (FormatException) { output.WriteLine("not a number: " + line); }
    }

    /// <summary>
    /// Failures meant for the player; Execute catches only this, a missing argument and a bad
    /// number, so any other exception propagates.
    /// </summary>
    class HostError : Exception { public HostError(string message) : base(message) { } }

    /// <summary>An active object by name, or by a path such as HelpView/CloseButton.</summary>
    static GameObject Find(string name)
    {
        // Splits at the first slash only: "HelpView/CloseButton" looks up HelpView and then the
        // child path CloseButton, and "A/B/C" passes "B/C" on as the child path.
        var parts = name.Split(new[] { '/' }, 2);
        var go = GameObject.Find(parts[0]);
        if (go != null && parts.Length > 1)
        {
            var child = go.transform.Find(parts[1]);
            // A child that exists but is inactive in the hierarchy counts as not found.
            go = child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
        }
        if (go == null) throw new HostError("no active object named " + name);
        return go;
    }

    static void CheckInteractable(Selectable s, string name)
    {
        if (s == null) throw new HostError(name + " cannot be changed that way");
        if (!s.interactable) throw new HostError(name + " is not interactable");
    }

    static void Click(GameObject go)
    {
        // An object with both a Button and a Toggle gets both actions; one with neither still
        // passes a frame without an error.
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        if (button != null) { CheckInteractable(button, go.name); button.onClick.Invoke(); }
        if (toggle != null) { CheckInteractable(toggle, go.name); toggle.isOn = !toggle.isOn; }
        Engine.Frame(clicked: true);
    }

    static void Select(GameObject go, int index)
    {
        var dropdown = go.GetComponent<Dropdown>();
        CheckInteractable(dropdown, go.name);
        // Only indices 0 to options.Count - 1 are accepted, e.g. 0 to 20 for the 21-option card
        // back dropdowns.
        if (index < 0 || index >= dropdown.options.Count) throw new HostError("no option " + index);
        dropdown.value = index;
        Engine.Frame();
    }

    static void Toggle(GameObject go)
    {
        var toggle = go.GetComponent<Toggle>();
        CheckInteractable(toggle, go.name);
        toggle.isOn = !toggle.isOn;
        Engine.Frame(clicked: true);
    }

    /// <summary>The cards on the table, in the order they were laid out.</summary>
    public static GameObject[] Cards() { return GameObject.FindGameObjectsWithTag("Card"); }

    static void Tap(int index)
    {
        var cards = Cards();
        // The index is the position in Cards(), the same number show prints after "card".
        if (index < 0 || index >= cards.Length) throw new HostError("no card " + index);
        var trigger = cards[index].GetComponent<EventTrigger>();
        // Fires down, up, click and drop in that order on the card's EventTrigger, which the card
        // prefab adds.
        foreach (var type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick, EventTriggerType.Drop })
            trigger.Fire(type);
        Engine.Frame(clicked: true);
    }

    static void Drag(float dx, float dy)
    {
        // The pointer goes down at a fixed point and moves in five equal steps with a frame after
        // each, so "drag 100 -50" makes five moves of (20, -10) before the release.
        const int steps = 5;
        Input.Press(new Vector2(540, 960));
        Engine.Frame();
        for (int i = 0; i < steps; i++) { Input.Move(new Vector2(dx / steps, dy / steps)); Engine.Frame(); }
        Input.Release();
        Engine.Frame();
    }

    static string Plain(string rich)
    {
        // Removes anything between angle brackets, turns line breaks into " / " and treats null as
        // empty: "<b>Score</b>\n10" becomes "Score / 10".
        return Regex.Replace(rich ?? "", "<[^>]*>", "").Replace("\n", " / ").Trim();
    }

    /// <summary>The object's path below its scene root, e.g. ResultDialog/BG_Score.</summary>
    static string PathOf(Transform t)
    {
        string path = t.gameObject.name;
        // The loop stops before adding the root, so Canvas/DetailSetting/CloseButton gives
        // DetailSetting/CloseButton and a root object gives its own name.
        for (t = t.parent; t != null && t.parent != null; t = t.parent) path = t.gameObject.name + "/" + path;
        return path;
    }

    static bool OnCard(Transform t)
    {
        // True when the object or any ancestor is tagged Card, which keeps card parts out of
        // show's general listing.
        for (; t != null; t = t.parent) if (t.gameObject.tag == "Card") return true;
        return false;
    }

    static void CardTexts(Transform t, List<string> faces)
    {
        // Walks all descendants depth-first in child order, adding each enabled non-empty text and
        // each enabled image's sprite name; the card object itself is not included.
        for (int i = 0; i < t.childCount; i++)
        {
            var text = t.GetChild(i).GetComponent<Text>();
            var image = t.GetChild(i).GetComponent<Image>();
            if (text != null && text.enabled && Plain(text.text).Length > 0) faces.Add(Plain(text.text));
            if (image != null && image.enabled && image.sprite != null) faces.Add(SpriteName(image.sprite));
            CardTexts(t.GetChild(i), faces);
        }
    }

    /// <summary>A picture's name; one the game made from a user file also gives its size.</summary>
    static string SpriteName(Sprite sprite)
    {
        // A sprite without a texture gives only its name; one with a texture gets its width and
        // height appended, such as " 256x256".
        return sprite.texture == null ? sprite.name : sprite.name + " " + sprite.texture.width + "x" + sprite.texture.height;
    }

    void Show()
    {
        // Prints in order: scene name, visible controls and texts, title logos, cards, camera,
        // looping music, new sounds and banners.
        output.WriteLine("== " + Engine.CurrentScene);
        foreach (var go in Engine.SceneObjects)
        {
            if (!go.activeInHierarchy || OnCard(go.transform)) continue;
            var parent = go.transform.parent;
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null)
                output.WriteLine("image " + PathOf(go.transform) + ": " + SpriteName(image.sprite));
            var toggle = go.GetComponent<Toggle>();
            var dropdown = go.GetComponent<Dropdown>();
            if (toggle != null)
                output.WriteLine("toggle " + PathOf(go.transform) + " [" + (toggle.isOn ? "x" : " ") + "] " + go.GetComponentInChildren<Text>().text + (toggle.interactable ? "" : " (disabled)"));
            else if (dropdown != null)
                output.WriteLine("dropdown " + PathOf(go.transform) + " = " + dropdown.value + " " + (dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : "")
                    + " {" + string.Join(" | ", dropdown.options.Select(o => o.text)) + "}" + (dropdown.interactable ? "" : " (disabled)"));
            else if (text != null && text.enabled && Plain(text.text).Length > 0
                     && (parent == null || (parent.GetComponent<Toggle>() == null && parent.GetComponent<Dropdown>() == null)))
                output.WriteLine(PathOf(go.name == "Text" || go.name == "Label" ? parent : go.transform) + ": " + Plain(text.text)
                    + (text.color.Equals(Color.white) ? "" : " (" + text.color.r + ", " + text.color.g + ", " + text.color.b + ")"));
        }
        foreach (var logo in GameObject.FindGameObjectsWithTag("TitleLogoCard"))
            output.WriteLine("logo " + logo.GetComponent<Image>().sprite.name + " rotation " + logo.transform.eulerAngles);
        var cards = Cards();
        for (int i = 0; i < cards.Length; i++)
        {
            var info = cards[i].GetComponent<ACardInfo>();
            var image = cards[i].GetComponent<Image>();
            var faces = new List<string>();
            CardTexts(cards[i].transform, faces);
            // A card without ACardInfo shows ?, a hidden or empty card image shows -, and the
            // faces list the texts and pictures found under the card.
            output.WriteLine("card " + i + " " + (info == null ? "?" : info.Status + (info.isDummy ? " dummy" : ""))
                + " " + (image.enabled && image.sprite != null ? SpriteName(image.sprite) : "-") + " " + string.Join(" | ", faces)
                + " at (" + cards[i].transform.localPosition.x + ", " + cards[i].transform.localPosition.y + ")");
        }
        if (Camera.main != null) output.WriteLine("camera " + Camera.main.transform.position);
        foreach (var go in Engine.SceneObjects)
        {
            var music = go.GetComponent<AudioSource>();
            // Only looping sources with a clip count as music, such as the game screen's
            // GameManager source, which Scenes sets to loop.
            if (music != null && music.loop && music.clip != null)
                output.WriteLine("music " + music.clip.name + (music.isPlaying ? " playing" : " stopped"));
        }
        var sounds = AudioSource.Played.Skip(soundsShown).ToList();
        soundsShown = AudioSource.Played.Count;
        if (sounds.Count > 0) output.WriteLine("sounds: " + string.Join(", ", sounds));
        foreach (var banner in BannerView.Created)
            output.WriteLine("banner " + banner.AdUnitId + " " + banner.Size.Width + "x" + banner.Size.Height + " " + banner.Position + (banner.IsLoaded ? " loaded" : ""));
    }
}
