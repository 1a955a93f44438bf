/*
 * Drives the scene through Scene's NewRun, Load, Run and Tap and checks what the game's scripts
 * leave in texts, sprites, button locks, PlayerPrefs, the platform's scores, sounds and Engine's
 * objects. Every fact begins with NewRun, which clears Engine and PlayerPrefs and resets the
 * statics it sets; calling Load again without it plays a next round on carried state. Values a
 * round must read are saved between NewRun and Load, since Load already wakes the scene.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static Scene Start(int difficulty)
    {
        Scene.NewRun(difficulty);
        return Scene.Load();
    }

    static Sprite Shown(KartDondur card) => card.GetComponent<Image>().sprite;

    /// <summary>
    /// Taps the three matching pairs back to back, then needs the end screen within 2 s.
    /// </summary>
    static void Win(Scene scene)
    {
        foreach (var i in new[] { 0, 3, 1, 4, 2, 5 })
            Assert.True(scene.TapWhenReady(scene.Cards[i]));
        Assert.True(Scene.Run(() => scene.Over, 2));
    }

    [Fact]
    public void RoundStartShowsSavedLevelAndCountdownAndUnlocksPauseAfterTheReveal()
    {
        Scene.NewRun(1);
        PlayerPrefs.SetInt("DifficultyLevel1", 3);
        var scene = Scene.Load();
        Assert.Equal("normal\nLevel 3", scene.Controller.LevelStartText.text);
        Assert.Equal("100", scene.Countdown.sayacText.text);
        // Pause is still locked 5.3 s after load and open by 5.5 s.
        Scene.Run(5.3f);
        Assert.False(scene.Controller.PauseBtn.interactable);
        Scene.Run(.2f);
        Assert.True(scene.Controller.PauseBtn.interactable);
        // With nothing saved both start at level 1, counting from 60 on easy and 160 on hard.
        foreach (var (difficulty, text, countdown) in new[] { (0, "easy\nLevel 1", "60"), (2, "hard\nLevel 1", "160") })
        {
            scene = Start(difficulty);
            Assert.Equal(text, scene.Controller.LevelStartText.text);
            Assert.Equal(countdown, scene.Countdown.sayacText.text);
        }
    }

    [Fact]
    public void RevealShowsEveryFaceOnNormalThenTurnsBackAndNoneOnEasy()
    {
        var scene = Start(1);
        // By 1.6 s every card shows its own face; by 3.6 s all are back and take taps.
        Scene.Run(1.6f);
        Assert.All(scene.Cards, card => Assert.Same(card.donusecekResim, Shown(card)));
        Scene.Run(2);
        Assert.All(scene.Cards, card => Assert.Same(Scene.Back, Shown(card)));
        Assert.All(scene.Cards, card => Assert.True(card.GetComponent<Button>().interactable));
        scene = Start(0);
        Assert.False(Scene.Run(() => Array.Exists(scene.Cards, card => Shown(card) != Scene.Back), 3));
    }

    [Fact]
    public void TapsWaitForTheRevealAndOpenAtMostTwoCards()
    {
        var scene = Start(1);
        Scene.Run(1);
        Assert.False(Scene.Tap(scene.Cards[0]));
        Scene.Run(3);
        Assert.True(Scene.Tap(scene.Cards[0]));
        // A second tap on an open card is refused, and with two cards open a third is refused too.
        Assert.False(Scene.Tap(scene.Cards[0]));
        Assert.True(Scene.Tap(scene.Cards[1]));
        Assert.False(Scene.Tap(scene.Cards[2]));
        Scene.Run(.5f);
        Assert.Same(scene.Cards[0].donusecekResim, Shown(scene.Cards[0]));
        Assert.False(Scene.Tap(scene.Cards[0]));
        Assert.Same(Scene.Back, Shown(scene.Cards[2]));
    }

    [Fact]
    public void SameFacesAreRemovedAndDifferentFacesFlipBack()
    {
        var scene = Start(1);
        // Cards 0 and 3 share a face, so both go within 1.2 s; cards 1 and 2 differ, so they stay,
        // turn back and take taps again.
        Assert.True(scene.TapWhenReady(scene.Cards[0]));
        Assert.True(scene.TapWhenReady(scene.Cards[3]));
        Scene.Run(1.2f);
        Assert.True(Scene.Gone(scene.Cards[0]) && Scene.Gone(scene.Cards[3]));
        Assert.Equal(2, GameController.silinenKart);
        Assert.True(scene.TapWhenReady(scene.Cards[1]));
        Assert.True(scene.TapWhenReady(scene.Cards[2]));
        Scene.Run(1.5f);
        Assert.False(Scene.Gone(scene.Cards[1]) || Scene.Gone(scene.Cards[2]));
        Assert.Same(Scene.Back, Shown(scene.Cards[1]));
        Assert.Same(Scene.Back, Shown(scene.Cards[2]));
        Assert.True(Scene.Tap(scene.Cards[1]));
    }

    [Fact]
    public void CountdownRunsAfterTheRevealInWholeSecondsAndStopsAtZero()
    {
        var scene = Start(1);
        // At 2.8 s SayacSuresi is still 100; at 4.5 s the text reads 98, counted in whole seconds.
        Scene.Run(2.8f);
        Assert.Equal(100, GeriSayim.SayacSuresi);
        Scene.Run(1.7f);
        Assert.Equal("98", scene.Countdown.sayacText.text);
        // With no taps the first removal comes when time runs out, and the text then shows 00
        // until the round ends.
        Assert.True(Scene.Run(() => GameController.silinenKart > 0));
        Assert.Equal("00", scene.Countdown.sayacText.text);
        Scene.Run(() => GeriSayim.SayacSuresi < 0 || scene.Over);
        Assert.True(scene.Over);
        Assert.Equal("00", scene.Countdown.sayacText.text);
    }

    [Fact]
    public void WinAddsTheWholeSecondsLeftToTheSavedScoreAndSendsIt()
    {
        Scene.NewRun(1);
        PlayerPrefs.SetInt("score1", 1200);
        var scene = Scene.Load();
        Win(scene);
        // Only whole seconds left are added: 97.4 s left on 1200 gives 1297, and the range accepts
        // 95 to 99 s left.
        var score = 1200 + Mathf.FloorToInt(GeriSayim.SayacSuresi);
        Assert.InRange(score, 1295, 1299);
        Assert.Equal("CONGRATULATIONS", scene.Controller.GameEndText.text);
        Assert.Equal(score, PlayerPrefs.GetInt("score1"));
        // The saved level goes from 1 to 2 and the new score reaches the normal board; scores show
        // as seven zero-padded digits.
        Assert.Equal(2, PlayerPrefs.GetInt("DifficultyLevel1"));
        Assert.Equal(score, PlayGamesPlatform.Instance.scores["normal_board"]);
        Assert.Equal("0001200", scene.Controller.LastScore.text);
        Assert.Equal(score.ToString("0000000"), scene.Controller.NewScore.text);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimeOverShrinksTheCardsAwayOneAfterAnotherAndKeepsTheScore()
    {
        Scene.NewRun(0);
        PlayerPrefs.SetInt("score0", 300);
        var scene = Scene.Load();
        // Card 0 goes while card 5 is still there, so the cards go one at a time, all within the
        // next 2 s.
        Assert.True(Scene.Run(() => Scene.Gone(scene.Cards[0])));
        Assert.False(Scene.Gone(scene.Cards[5]));
        Assert.True(Scene.Run(() => scene.Over, 2));
        Assert.All(scene.Cards, card => Assert.True(Scene.Gone(card)));
        Assert.Equal("TIMEOVER", scene.Controller.GameEndText.text);
        // Only the controller's timeout sound played, the saved score stays 300 and no higher
        // level is saved.
        Assert.Same(scene.Controller.timeoutSound, Assert.Single(scene.Controller.GetComponent<AudioSource>().played));
        Assert.Equal(300, PlayerPrefs.GetInt("score0"));
        Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel0", 1));
        Assert.Equal("0000300", scene.Controller.NewScore.text);
        Assert.Equal(1, ReklamScript.Shown);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void NextRoundCarriesLevelAndScoreResetsStaticsAndKeepsOneLeaderboard()
    {
        var first = Start(1);
        Win(first);
        var score = PlayerPrefs.GetInt("score1");
        // Level and score carry over, timeScale is 1 again and the counters and countdown start
        // afresh.
        var next = Scene.Load();
        Assert.Equal("normal\nLevel 2", next.Controller.LevelStartText.text);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(6, GameController.kartSayisi);
        Assert.Equal(0, GameController.silinenKart + GameController.kapananKart + GameController.acilanKart);
        Assert.Equal(100, GeriSayim.SayacSuresi);
        // The first round's leaderboard stays the instance, and the new one is removed during Load
        // itself, before any frame.
        Assert.Same(first.Leaderboard, GoogleLeaderboard.instance);
        Assert.True(Scene.Gone(next.Leaderboard));
        Assert.Single(Engine.Objects, obj => obj.GetComponent<GoogleLeaderboard>() != null);
        Win(next);
        Assert.Equal(score.ToString("0000000"), next.Controller.LastScore.text);
    }

    [Fact]
    public void LeaderboardTapSignsInFirstThenShowsTheBoards()
    {
        Win(Start(1));
        var score = PlayerPrefs.GetInt("score1");
        GoogleLeaderboard.instance.sendScore("easy_board", 5);
        var screen = new StringWriter();
        Console.SetOut(screen);
        GoogleLeaderboard.instance.showLeaderboard();
        Assert.True(Social.localUser.authenticated);
        // The first showLeaderboard only signs in; the second prints every board, in the order
        // each first got a score.
        Assert.Equal("", screen.ToString());
        GoogleLeaderboard.instance.showLeaderboard();
        Assert.Equal($"leaderboard normal_board: {score}\nleaderboard easy_board: 5\n", screen.ToString());
        screen.GetStringBuilder().Clear();
        GoogleLeaderboard.instance.showLeaderboard("normal_board");
        Assert.Equal($"leaderboard normal_board: {score}\n", screen.ToString());
    }

    [Fact]
    public void IntroGoesAfterItsClipAndIsHiddenOnTheNextLoad()
    {
        var scene = Start(1);
        Assert.True(scene.Intro.gameObject.activeSelf);
        // The intro clip lasts 2 s: the object remains at 1.9 s and is removed by 2.1 s; the next
        // Load starts it hidden.
        Scene.Run(1.9f);
        Assert.False(Scene.Gone(scene.Intro));
        Scene.Run(.2f);
        Assert.True(Scene.Gone(scene.Intro));
        Assert.False(Scene.Load().Intro.gameObject.activeSelf);
    }
}
