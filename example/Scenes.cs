// The host's scenes, in build order, built in code as the engine would load them: each object
// is named after the field that holds it and wired to the scripts' fields. Textures are blank.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Clearing first lets Register run again without duplicates; the order fixes the indexes: 0
    /// Splash, 1 Menu, 2 Game, 3 to 5 HowToPlay1 to HowToPlay3, all three built by HowToPlay.
    /// </summary>
    public static void Register()
    {
        Engine.scenes.Clear();
        Engine.scenes.Add(("Splash", () => Add<gotonext>("gotonext")));
        Engine.scenes.Add(("Menu", Menu));
        Engine.scenes.Add(("Game", Game));
        for (int i = 1; i <= 3; i++) Engine.scenes.Add(("HowToPlay" + i, HowToPlay));
    }

    static void Menu()
    {
        // Every object made here joins the loaded scene as it is constructed, and its scripts
        // start on the next frame, so the fields set below are in place before Start.
        var m = Add<menuController>("menu");
        m.play = Add<Button>("play");
        m.play.gameObject.AddComponent<loop_Scale>();
        m.sound = Add<Button>("sound");
        m.socialtwi = Add<Button>("socialtwi");
        m.howto = Add<Button>("howto");
        m.getlite = Add<Button>("getlite");
        m.getpro = Add<Button>("getpro");
        m.leader = Add<Button>("leader");
        m.ach = Add<Button>("ach");
        m.invert_t = Add<Text>("invert_t");
        m.highscore = Add<Text>("highscore");
        m.blacks = Add<Text>("blacks");
        m.whites = Add<Text>("whites");
        // Fields typed GameObject get bare objects that carry only a Transform.
        m.invert_g = new GameObject("invert_g");
        m.revert_g = new GameObject("revert_g");
        m.tip1 = new GameObject("tip1");
        m.tip2 = new GameObject("tip2");
        m.tip3 = new GameObject("tip3");
        m.tip4 = new GameObject("tip4");
        m.dark = Dark();
        m.t = Textures();
        m.audio1 = new GameObject("audio1");
        // The ring is not stored, yet it and its orbs stay in the scene because each GameObject
        // registers itself.
        Ring();
    }

    static void Game()
    {
        var g = Add<gameController>("game");
        var colours = new[] { new Color(1f, 0f, 0f), new Color(1f, 0.5f, 0f), new Color(1f, 1f, 0f),
            new Color(0f, 1f, 0f), new Color(0f, 1f, 1f), new Color(0f, 0f, 1f),
            new Color(0.5f, 0f, 1f), new Color(1f, 0f, 1f), new Color(1f, 0.5f, 0.5f) };
        // One prefab per colour, named clrcir0 to clrcir8 by index.
        g.clrcir = colours.Select((c, i) => Piece("clrcir" + i, "Untagged", c)).ToArray();
        // Prefabs are taken out of the scene list, so Engine.Hit finds a black or white piece only
        // after one is instantiated, the clone keeping the tag.
        g.black_part = Piece("black_part", "black", new Color(0f, 0f, 0f));
        g.white_part = Piece("white_part", "white", new Color(1f, 1f, 1f));
        g.replay_black = Replay("replay_black");
        g.replay_blue = Replay("replay_blue");
        g.replay_3 = Replay("replay_3");
        g.dark = Dark();
        g.t = Textures();
        g.audio = new GameObject("audio");
        g.audio1 = new GameObject("audio1");
        g.nice = new GameObject("nice");
        g.score = Add<Text>("score");
        g.bestscore = Add<Text>("bestscore");
        // Off hides these at load: inactive objects are left out of Show, Find and Click, and
        // their scripts neither start nor update until activated.
        g.repul = Off(Add<Text>("repul"));
        g.dbs = Off(Add<Text>("dbs"));
        g.t1 = Add<Text>("t1");
        g.t2 = Add<Text>("t2");
        g.blacks = Add<Text>("blacks");
        g.whites = Add<Text>("whites");
        g.continuetext = Off(Add<Text>("continuetext"));
        g.countdown = Off(Add<Text>("countdown"));
        g.contigameover = Add<Text>("contigameover");
        g.xnum = Add<Text>("xnum");
        g.xnum1 = Add<Text>("xnum1");
        g.restrt = Off(Add<Button>("restrt"));
        var ring = Ring();
        // Each orb script gets the other orb; whiteorb shrinks that orb's scale and trail when it
        // catches a white piece.
        ring.c1.AddComponent<blackorb>().white = ring.c2;
        ring.c2.AddComponent<whiteorb>().black = ring.c1;
        Shape();
        // Three particles at (-1, -1), (0, 0) and (1, 1): i runs 0 to 2 and i - 1 gives -1, 0, 1.
        for (int i = 0; i < 3; i++) Add<particle>("particle").transform.localPosition = new Vector3(i - 1f, i - 1f, 0f);
    }

    /// <summary>A prefab that grows out of the centre: a coloured circle, or a black or white piece.</summary>
    static GameObject Piece(string name, string tag, Color colour)
    {
        var piece = Engine.Prefab(name);
        piece.tag = tag;
        // Clones copy this scale, so every instantiated piece starts at 0.05 by 0.05.
        piece.transform.localScale = new Vector3(0.05f, 0.05f, 1f);
        piece.AddComponent<gc_control>();
        piece.AddComponent<SpriteRenderer>().color = colour;
        piece.AddComponent<Collider2D>();
        return piece;
    }

    static GameObject Replay(string name)
    {
        var replay = Engine.Prefab(name);
        replay.AddComponent<Bounce_backtoMin>();
        return replay;
    }

    /// <summary>
    /// Returns its argument so a field can be assigned and switched off in one expression.
    /// </summary>
    static T Off<T>(T component) where T : Component
    {
        component.gameObject.SetActive(false);
        return component;
    }

    static void HowToPlay()
    {
        var h = Add<howtoplay>("howtoplay");
        h.next = Add<Button>("next");
        h.dark = Dark();
        h.t = Textures();
        h.audio1 = new GameObject("audio1");
        Ring();
        Shape();
    }

    /// <summary>The ring with its two orbs, c1 and c2, at opposite ends.</summary>
    static circle_Control Ring()
    {
        var ring = Add<circle_Control>("ring");
        // c1 is black at y = 2 and c2 white at y = -2, both at half scale.
        ring.c1 = Orb("c1", 2f, new Color(0f, 0f, 0f));
        ring.c2 = Orb("c2", -2f, new Color(1f, 1f, 1f));
        return ring;
    }

    static GameObject Orb(string name, float y, Color colour)
    {
        var orb = new GameObject(name);
        orb.transform.localPosition = new Vector3(0f, y, 0f);
        orb.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        orb.AddComponent<SpriteRenderer>().color = colour;
        // whiteorb widens its own trail and narrows the other's by 0.02 per white catch, starting
        // from this 0.2.
        orb.AddComponent<TrailRenderer>().startWidth = 0.2f;
        orb.AddComponent<Collider2D>();
        return orb;
    }

    /// <summary>The central shape, white at the start.</summary>
    static gameover Shape()
    {
        var shape = Add<gameover>("shape");
        // A SpriteRenderer's colour defaults to white.
        shape.gameObject.AddComponent<SpriteRenderer>();
        shape.gameObject.AddComponent<Collider2D>();
        return shape;
    }

    static GameObject Dark()
    {
        var dark = new GameObject("dark");
        dark.AddComponent<RawImage>();
        return dark;
    }

    /// <summary>
    /// Eleven separate blank textures, indexes 0 to 10.
    /// </summary>
    static Texture[] Textures() => Enumerable.Range(0, 11).Select(_ => new Texture()).ToArray();

    /// <summary>
    /// T needs a public parameterless constructor; the new object is named as given and joins the
    /// loaded scene.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
}
