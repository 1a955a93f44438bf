// The host's part, which Unity plays in the real game: it builds the game's scene, runs frames of
// 1/60 s and delivers taps. Usage: dotnet run --project example -- DIFFICULTY [CARD...] [leaderboard...]
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public const float Step = 1 / 60f;
    /// <summary>
    /// Shared by every card, so a card's Image can be compared with it by reference.
    /// </summary>
    public static readonly Sprite Back = new Sprite { name = "back" };
    /// <summary> Card i shows face i % 3, so cards 0-3, 1-4 and 2-5 match. </summary>
    static readonly Sprite[] Faces = { new Sprite { name = "face0" }, new Sprite { name = "face1" }, new Sprite { name = "face2" } };
    static readonly AnimationClip flip = new AnimationClip { name = "flip", length = .5f };

    public introSil Intro;
    public GoogleLeaderboard Leaderboard;
    public GameController Controller;
    public GeriSayim Countdown;
    public KartDondur[] Cards;

    /// <summary> A new run of the app, with the difficulty that the menu saves. </summary>
    public static void NewRun(int difficulty)
    {
        // Reset comes first because it also empties PlayerPrefs, which would wipe the difficulty
        // saved below; the static fields in between are game state that Reset leaves alone.
        Engine.Reset();
        introSil.introGoster = true;
        GoogleLeaderboard.instance = null;
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        ReklamScript.Shown = 0;
        PlayerPrefs.SetInt("oyun_zorlugu", difficulty);
    }

    /// <summary> Loads the game's scene, as Unity does from the scene file. </summary>
    public static Scene Load()
    {
        var scene = new Scene();
        // All wiring happens inside build because LoadScene calls Awake only after build returns,
        // so every Awake sees its fields set; Start waits for the first Frame, and a zero-delay
        // Destroy made in Awake takes effect before Load returns.
        Engine.LoadScene(() =>
        {
            scene.Intro = new GameObject("Intro").AddComponent<introSil>();
            scene.Intro.animasyonDosyasi = new AnimationClip { name = "intro", length = 2 };
            scene.Leaderboard = new GameObject("GoogleLeaderboard").AddComponent<GoogleLeaderboard>();
            scene.Leaderboard.easyLeaderboard = "easy_board";
            scene.Leaderboard.normalLeaderboard = "normal_board";
            scene.Leaderboard.hardLeaderboard = "hard_board";
            var controller = new GameObject("GameController");
            var game = scene.Controller = controller.AddComponent<GameController>();
            scene.Countdown = controller.AddComponent<GeriSayim>();
            controller.AddComponent<AudioSource>();
            game.gameoverSound = new AudioClip { name = "gameover" };
            game.timeoutSound = new AudioClip { name = "timeout" };
            game.LevelStartText = Ui<Text>("LevelStartText");
            game.LevelStartText.gameObject.AddComponent<Animator>().clips = new[] { new AnimationClip { name = "levelstart", length = 1 } };
            game.PauseBtn = Ui<Button>("PauseBtn");
            game.PauseBtn.interactable = false;
            // Inactive objects stay listed in Engine.Objects but get no Awake, Start or Update;
            // Over turns true once GameOverObject is activated.
            game.GameOverObject = Hidden("GameOver");
            game.GamePlayUi = new GameObject("GamePlayUi");
            game.cardsUi = new GameObject("Cards");
            game.nextLevelBtn = Hidden("NextLevelBtn");
            game.RetryBtn = Hidden("RetryBtn");
            game.GameEndText = Ui<Text>("GameEndText");
            game.GameDifficultyText = Ui<Text>("GameDifficultyText");
            game.LastScore = Ui<Text>("LastScore");
            game.NewScore = Ui<Text>("NewScore");
            scene.Countdown.sayacText = Ui<Text>("SayacText");
            // The prefab is a full card made inactive, so it is not woken with the scene and
            // FindGameObjectsWithTag leaves it out despite the Kart tag.
            game.kartPrefab = Card(Faces[0]).gameObject;
            game.kartPrefab.SetActive(false);
            scene.Cards = Enumerable.Range(0, 6).Select(i => Card(Faces[i % 3])).ToArray();
        });
        return scene;
    }

    static T Ui<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static GameObject Hidden(string name)
    {
        var obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    static KartDondur Card(Sprite face)
    {
        var obj = new GameObject("Kart") { tag = "Kart" };
        obj.AddComponent<Image>().sprite = Back;
        obj.AddComponent<Animator>();
        obj.AddComponent<AudioSource>();
        var card = obj.AddComponent<KartDondur>();
        card.donusecekResim = face;
        card.varsayilanResim = Back;
        card.KartAnimasyonDosyasi = flip;
        card.gecikme = .2f;
        card.KartKuculmeSuresi = 50;
        card.KartAcilmaSesi = new AudioClip { name = "kart" };
        var button = obj.AddComponent<Button>();
        button.interactable = false; // locked, as the card starts (DokunmayiKilitle)
        button.onClick.AddListener(card.Dondur);
        return card;
    }

    /// <summary> Runs frames until done holds, for at most the given seconds of frames. </summary>
    public static bool Run(Func<bool> done, float seconds = 400)
    {
        // Frames are rounded to the nearest whole count, so 0.2 s runs 12 and 2 * Step runs 2;
        // done is checked before each frame, so a condition already true runs none.
        for (int frame = 0; frame < Math.Round(seconds / Step) && !done(); frame++)
            Engine.Frame(Step);
        // True only if done holds by the last frame.
        return done();
    }

    public static void Run(float seconds) => Run(() => false, seconds);

    /// <summary> A tap on a button: one that is not interactable takes no click. </summary>
    public static bool Tap(Component target)
    {
        var button = target.GetComponent<Button>();
        // A locked button returns false without running a frame, so a refused tap moves no time.
        if (!button.interactable)
            return false;
        button.onClick.Invoke();
        // The card's own Update sees what the tap started only in the second frame.
        Run(2 * Step);
        return true;
    }

    /// <summary> Waits until the card takes taps or the round is over, then taps it. </summary>
    public bool TapWhenReady(Component card)
    {
        // Waits up to 400 s; if the round ends first the card may still be locked, and Tap then
        // returns false.
        Run(() => card.GetComponent<Button>().interactable || Over);
        return Tap(card);
    }

    /// <summary>
    /// Objects that are only inactive do not count as gone.
    /// </summary>
    public static bool Gone(Component obj) => !Engine.Objects.Contains(obj.gameObject);

    public bool Over => Controller.GameOverObject.activeSelf;

    public static void Main(string[] args)
    {
        NewRun(int.Parse(args[0]));
        var scene = Load();
        var game = scene.Controller;
        // Each line gives Engine.Now to two decimals, the countdown text, the pause lock and the
        // intro, checked as gone first, then active or hidden.
        void Say(string what) => Console.WriteLine($"{Engine.Now:0.00} s: {what}; countdown {scene.Countdown.sayacText.text}; pause "
            + (game.PauseBtn.interactable ? "unlocked" : "locked") + "; intro " + (Gone(scene.Intro) ? "gone" : scene.Intro.gameObject.activeSelf ? "shown" : "hidden"));
        int FacesShown() => scene.Cards.Count(c => c.GetComponent<Image>().sprite != Back);
        Say("start: " + game.LevelStartText.text.Replace("\n", " / "));
        // Waits at most 2 s for a first face; on easy none appears, so the full 2 s passes and 0
        // is printed, and the next wait ends at once.
        Run(() => FacesShown() > 0, 2);
        Say($"{FacesShown()} faces shown");
        Run(() => FacesShown() == 0);
        Say($"{FacesShown()} faces shown");
        // The other arguments are card indices 0 to 5, tapped in the order given; any other value
        // throws in int.Parse or the index.
        foreach (var arg in args.Skip(1).Where(a => a != "leaderboard"))
        {
            Say($"card {arg} " + (scene.TapWhenReady(scene.Cards[int.Parse(arg)]) ? "opens" : "takes no tap"));
        }
        Run(() => scene.Over);
        Say($"end: {game.GameEndText.text}, {game.GameDifficultyText.text}, last score {game.LastScore.text}, new score {game.NewScore.text}");
        // Listed by source, the six cards in index order and then the controller, not in play
        // order; removed cards still keep their lists.
        var sounds = scene.Cards.Select(c => c.GetComponent<AudioSource>()).Append(game.GetComponent<AudioSource>()).SelectMany(s => s.played);
        Console.WriteLine($"sounds: {string.Join(", ", sounds.Select(s => s.name))}; ads shown: {ReklamScript.Shown}");
        // Each "leaderboard" argument, wherever it stands, is one leaderboard tap after the round;
        // in the tests the first tap signs in and a second shows the boards.
        foreach (var arg in args.Where(a => a == "leaderboard"))
        {
            Console.WriteLine($"leaderboard tapped, signed in: {Social.localUser.authenticated}");
            GoogleLeaderboard.instance.showLeaderboard();
        }
        // Loading again without NewRun plays the next round: saved values, static fields and
        // objects kept by DontDestroyOnLoad carry over, and the count shows how many
        // GoogleLeaderboard objects remain.
        scene = Load();
        game = scene.Controller;
        Say("next round: " + game.LevelStartText.text.Replace("\n", " / ") + $"; leaderboard objects: {Engine.Objects.Count(obj => obj.GetComponent<GoogleLeaderboard>() != null)}");
    }
}
