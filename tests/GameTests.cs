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

    [Fact]
    public void RoundStartShowsSavedLevelAndCountdownAndUnlocksPauseAfterTheReveal()
    {
        Scene.NewRun(1);
        PlayerPrefs.SetInt("DifficultyLevel1", 3);
        var scene = Scene.Load();
        Assert.Equal("normal\nLevel 3", scene.Controller.LevelStartText.text);
        Assert.Equal("100", scene.Countdown.sayacText.text);
        Scene.Run(5.3f);
        Assert.False(scene.Controller.PauseBtn.interactable);
        Scene.Run(.2f);
        Assert.True(scene.Controller.PauseBtn.interactable);
        foreach (var (difficulty, text, countdown) in new[] { (0, "easy\nLevel 1", "60"), (2, "hard\nLevel 1", "160") })
        {
            scene = Start(difficulty);
            Assert.Equal(text, scene.Controller.LevelStartText.text);
            Assert.Equal(countdown, scene.Countdown.sayacText.text);
        }
    }
}
