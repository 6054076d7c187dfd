// The engine's part in loading the game scene, which Unity does from the scene file: an object for
// each one that the scripts reach, with its components, every public field of the game's scripts
// set, then Awake, Start and a fixed frame time for every Update. Art is blank placeholders that
// carry a name.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each instance rebuilds the whole scene. Engine and PlayerPrefs are static, so a new GameScene
/// clears the previous one's behaviours, pending Invokes and prefs.
/// </summary>
public class GameScene
{
    // A power of two, so that frames add up to whole seconds exactly.
    public const float FrameTime = 1f / 64;

    /// <summary>
    /// Command, Screen and the tests read the cards' buttons, the timer's state and the scores
    /// through these fields.
    /// </summary>
    public readonly locateImages cards;
    public readonly Timer timer;
    public readonly Puntaje puntaje;

    // Each KEY=N sets that PlayerPrefs int, as the menu that opens this scene leaves it.
    public GameScene(params string[] prefs)
    {
        // Prefs are cleared first so that prefs from an earlier scene in the same process do not
        // carry over. Keys that are not passed then read as 0, which Screen takes as solo mode.
        PlayerPrefs.DeleteAll();
        // "GameMode=1" splits into GameMode and 1. An argument without = throws here, and so does
        // one with a non-number, before the level is loaded.
        foreach (string[] pref in prefs.Select(p => p.Split('=')))
            PlayerPrefs.SetInt(pref[0], int.Parse(pref[1]));
        // This must come before the first Add. Load empties Engine's behaviour list, and each
        // MonoBehaviour is registered there when it is added, so a behaviour added earlier would
        // never get Awake, Start or Update.
        Engine.Load("game");

        AdminGoogle google = Add<AdminGoogle>("AdminGoogle");
        google.idBanner = "banner";
        google.idVideo = "video";
        google.idLogroAciertos = "hits";
        google.idLogroPartidas = "games";
        google.idTablaPuntos = "points";
        google.idTablaTiempo = "time";

        sounds sounds = Add<sounds>("Sounds");
        sounds.gameObject.AddComponent<AudioSource>();
        sounds.click = new AudioClip { name = "click" };
        sounds.correct = new AudioClip { name = "correct" };
        sounds.wrong = new AudioClip { name = "wrong" };

        menu menu = Add<menu>("Menu");
        menu.musicButton = Add<Image>("MusicButton");
        menu.musicOn = new Sprite { name = "music on" };
        menu.musicOff = new Sprite { name = "music off" };

        puntaje = Add<Puntaje>("Puntaje");
        // There are eleven sprites: the digits 0 to 9, and the blank at index 10. The leading
        // digits start blank and the ones digit starts at 0, which Screen prints as ____0.
        puntaje.sprites = DigitSprites(11);
        puntaje.spritesR = DigitSprites(11);
        puntaje.spritesV = DigitSprites(11);
        puntaje.tenThousad = NewImage("TenThousand", puntaje.sprites[10]);
        puntaje.thousand = NewImage("Thousand", puntaje.sprites[10]);
        puntaje.hundred = NewImage("Hundred", puntaje.sprites[10]);
        puntaje.ten = NewImage("Ten", puntaje.sprites[10]);
        puntaje.one = NewImage("One", puntaje.sprites[0]);
        puntaje.TopTen = Add<Image>("TopTen");
        puntaje.TopOne = Add<Image>("TopOne");
        puntaje.BotTen = Add<Image>("BotTen");
        puntaje.BotOne = Add<Image>("BotOne");
        puntaje.MultiPlaterScore = new GameObject("MultiPlayerScore");

        timer = Add<Timer>("Timer");
        timer.gameObject.AddComponent<AudioSource>();
        // There are ten sprites and no blank. The minute starts on 2 and both second digits start
        // on 0.
        timer.Sprites = DigitSprites(10);
        timer.Minute = NewImage("Minute", timer.Sprites[2]);
        timer.TenthSec = NewImage("TenthSec", timer.Sprites[0]);
        timer.Sec = NewImage("Sec", timer.Sprites[0]);
        timer.songs = Enumerable.Range(1, 3).Select(n => new AudioClip { name = "song " + n }).ToArray();
        timer.pauseScreen = new GameObject("PauseScreen");
        timer.sounds = sounds.gameObject;
        timer.puntaje = puntaje.gameObject;
        timer.menu = menu.gameObject;

        cards = Add<locateImages>("Cards");
        // The timer's reference to the cards can only be set once Cards exists, which is why it is
        // wired here and not with the other timer fields.
        timer.locateImages = cards.gameObject;
        cards.animation = new GameObject("Animation");
        cards.Animation = cards.animation.AddComponent<Animation>();
        // The animation starts hidden. The tests expect a right touch to show it and about a
        // quarter of a second to hide it again.
        cards.animation.SetActive(false);
        cards.Puntaje = puntaje.gameObject;
        cards.Sounds = sounds.gameObject;
        cards.Timer = timer.gameObject;
        // Screen and the tests tell the symbols apart by these names alone.
        cards.Sprites = Enumerable.Range(1, 57).Select(n => new Sprite { name = n.ToString() }).ToArray();
        cards.TopCard = new GameObject("TopCard");
        cards.BotCard = new GameObject("BotCard");
        cards.pauseButton = new GameObject("PauseButton");
        cards.MPEB = new GameObject("EndBox");
        cards.MPEB.SetActive(false);
        // The upper player's text and score, then the lower player's.
        cards.EndText = Add<Text>("EndText");
        cards.scorePlayer2 = new GameObject("ScorePlayer2");
        cards.EndText2 = Add<Text>("EndText2");
        cards.scorePlayer1 = new GameObject("ScorePlayer1");
        // Each card gets eight Image objects, named Up1 to Up8 and so on. The clones hold the
        // previous cards, which the tests compare after a right touch.
        cards.Bup = Buttons("Up");
        cards.Bdown = Buttons("Down");
        cards.BupClon = Buttons("UpClone");
        cards.BdownClon = Buttons("DownClone");
        // These are the targets that the tests expect TopCard, BotCard, Timer and the pause button
        // to move to in two-player mode.
        cards.ReferenciaA = Reference("ReferenciaA", -250, 0);
        cards.ReferenciaB = Reference("ReferenciaB", 250, 0);
        cards.ReferenciaC = Reference("ReferenciaC", 0, 200);
        cards.ReferenciaD = Reference("ReferenciaD", 0, -200);

        // This goes last because it calls Awake and then Start of every registered behaviour and
        // then runs one frame, so every field above must already be set.
        Engine.Start(FrameTime);
    }

    // 1 to 16 touch button img1 to img16, pause and resume press those buttons, wait S lets S
    // seconds of frames run.
    public void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        if (words[0] == "pause")
            timer.PauseTimer();
        else if (words[0] == "resume")
            timer.ResumeTimer();
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
                Engine.Frame(FrameTime);
        else if (int.TryParse(words[0], out int button) && button >= 1 && button <= 16)
        {
            // The cards are buttons only while they are shown and the pause screen does not cover them.
            if ((button <= 8 ? cards.BotCard : cards.TopCard).activeSelf && !timer.pauseScreen.activeSelf)
                typeof(locateImages).GetMethod("img" + button).Invoke(cards, new object[] { "" });
        }
        else
            Console.WriteLine("commands: 1 to 16, pause, resume, wait S");
    }

    public string Screen()
    {
        bool solo = PlayerPrefs.GetInt("GameMode") == 0;
        StringBuilder screen = new StringBuilder();
        screen.AppendLine("upper card: " + string.Join(" ", Symbols(cards.Bup)));
        screen.AppendLine("lower card: " + string.Join(" ", Symbols(cards.Bdown)));
        if (solo)
            screen.AppendLine("score: " + Shown(puntaje.tenThousad, puntaje.thousand, puntaje.hundred, puntaje.ten, puntaje.one));
        else
            screen.AppendLine($"scores: upper {Shown(puntaje.TopTen, puntaje.TopOne)}, lower {Shown(puntaje.BotTen, puntaje.BotOne)}");
        screen.AppendLine($"clock: {Shown(timer.Minute)}:{Shown(timer.TenthSec, timer.Sec)}");
        if (!solo)
            foreach (Transform turned in new[] { cards.TopCard.transform, cards.BotCard.transform, timer.transform, cards.pauseButton.transform })
                screen.AppendLine($"{turned.gameObject.name}: turned {turned.localEulerAngles.z}, scale {turned.localScale}, at {turned.localPosition}");
        screen.AppendLine(timer.pauseScreen.activeSelf ? "pause screen: up, music button: " + Shown(timer.menu.GetComponent<menu>().musicButton) : "pause screen: down");
        screen.AppendLine("sound: " + (timer.sounds.GetComponent<AudioSource>().clip?.name ?? "none"));
        AudioSource music = timer.GetComponent<AudioSource>();
        screen.AppendLine($"music: {music.clip.name}, {(music.isPlaying ? "playing" : "paused")}{(music.mute ? ", muted" : "")}");
        if (cards.MPEB.activeSelf)
            screen.AppendLine($"end box: upper {cards.EndText.text}, lower {cards.EndText2.text}");
        // Once the game loads another level, Program's loop stops reading commands. The LastGame
        // pref is shown on the same line.
        if (Application.loadedLevelName != "game")
            screen.AppendLine($"level loaded: {Application.loadedLevelName}, LastGame {PlayerPrefs.GetInt("LastGame")}");
        return screen.ToString();
    }

    public static string[] Symbols(GameObject[] buttons) => buttons.Select(b => b.GetComponent<Image>().sprite.name).ToArray();

    static string Shown(params Image[] images) => string.Concat(images.Select(i => i.sprite.name));

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static Image NewImage(string name, Sprite sprite)
    {
        Image image = Add<Image>(name);
        image.sprite = sprite;
        return image;
    }

    static GameObject[] Buttons(string name) => Enumerable.Range(1, 8).Select(n => Add<Image>(name + n).gameObject).ToArray();

    // The digits 0 to 9, then a blank, shown as _.
    static Sprite[] DigitSprites(int count) => Enumerable.Range(0, count).Select(d => new Sprite { name = d < 10 ? d.ToString() : "_" }).ToArray();

    /// <summary>
    /// A RectTransform replaces the object's Transform, so transform.localPosition reads the
    /// position set here.
    /// </summary>
    static GameObject Reference(string name, float x, float y)
    {
        RectTransform reference = Add<RectTransform>(name);
        reference.localPosition = new Vector3(x, y, 0);
        return reference.gameObject;
    }
}
