// The example's start: builds the scene list, loads scene 0, then runs the commands of
// ../shared/ENGINE.md read from standard input, until the game quits or the input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Scenes must be registered before Load, which indexes Engine.scenes; index 0 is the Splash scene.
Scenes.Register();
Engine.Load(0);
string line;
// Quit is tested before reading, so once the game quits no further line is consumed.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    // A blank line splits to no words, FirstOrDefault gives null, and the null case skips it.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "frames":
                // Without a count one frame runs; zero or less runs none, and the loop stops early
                // once a frame quits the game.
                for (int n = words.Length > 1 ? int.Parse(words[1]) : 1; n > 0 && !Engine.quit; n--) Engine.Frame();
                break;
            case "keys":
                // Each word must name a KeyCode exactly; Hold replaces the held set, so "keys"
                // alone releases every key.
                Engine.Hold(words.Skip(1).Select(Enum.Parse<KeyCode>));
                break;
            case "touch":
                // Each word is an x,y pair, so "240,400" becomes (240, 400); a word without a
                // comma throws IndexOutOfRangeException on p[1].
                Engine.SetTouches(words.Skip(1).Select(w => w.Split(',')).Select(p => new Vector2(Number(p[0]), Number(p[1]))));
                break;
            case "click":
                if (!Engine.Click(words[1])) Console.WriteLine("No active button " + words[1]);
                break;
            case "hit":
                if (!Engine.Hit(words[1], words[2])) Console.WriteLine("No hit: no active " + words[1] + " or nothing tagged " + words[2]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
    {
        // Bad numbers, unknown key names and missing arguments end up here; exceptions of other
        // types stop the program.
        Console.WriteLine("Cannot read: " + line);
    }
}

static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

// At most three decimals with trailing zeros dropped: 0.05f prints "0.05", 1f prints "1".
static string F(float f) => f.ToString("0.###", CultureInfo.InvariantCulture);

static string V(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";

// The host's screen: the loaded scene, then each active object.
static void Show()
{
    Console.WriteLine("scene " + Application.loadedLevel + " " + Engine.scenes[Application.loadedLevel].name);
    foreach (var go in Engine.Active)
    {
        var t = go.transform;
        var text = "  " + go.name + " pos " + V(t.localPosition) + " scale " + V(t.localScale) + " z " + F(t.rotation.zAngle);
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite) text += " colour (" + F(sprite.color.r) + ", " + F(sprite.color.g) + ", " + F(sprite.color.b) + ")";
        var label = go.GetComponent<Text>();
        if (label) text += " text \"" + label.text + "\"";
        Console.WriteLine(text);
    }
}
