/*
 * Drives whole play sessions through the host's text commands and checks the outcome on screen and
 * in the save files. Each test inherits a fresh save folder from Scenario. It either starts the
 * menu with Host.Start or enters the game scene with Play. It then advances frames, presses keys
 * and clicks buttons through Run, and repositions rocks, the player or the snake to force a jump,
 * a death or a respawn. The tests check scene indexes, label texts, transforms, Time.timeScale,
 * cursor state and the values saved to GameData and ConfigData.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : Scenario
{
    [Fact]
    public void StartBGoesThroughTheLoadingBarToTheGame()
    {
        Host.Start();
        Run("click StartB", "1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Samples the loading text and slider on three successive frames; the text must read 0%,
        // 33% and 66%, and the slider must have grown between the second and third samples.
        var shown = Enumerable.Range(0, 3).Select(_ => { Run("1"); return (Text("Porsentage"), Get<Slider>("slider").value); }).ToArray();
        Assert.Equal(new[] { "0%", "33%", "66%" }, shown.Select(s => s.Item1));
        Assert.True(shown[2].Item2 > shown[1].Item2);
        Run("1");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void TheGameStartsWithRocksScoresAndTheNameAbovePlayer()
    {
        Save(new GameData { HightScore = 12 }, "GameData");
        Play();
        Assert.Equal(7, Rocks().Length);
        Assert.All(Rocks(), rock => Assert.True(rock.position.x > 9.4f && rock.CompareTag("obstaculo")));
        Assert.Equal(("0", "12"), (Text("ScoreG"), Text("HightScoreG")));
        // The name label must sit 0.7 above the player, compared to three decimal places.
        Assert.Equal(Player.position.y + 0.7f, Find("PlayerUserName").transform.position.y, 3);
        Assert.Equal(Config().UserName, Get<TextMesh>("PlayerUserName").text);
    }

    /// <summary>
    /// Saved difficulties 0 to 3 give 4, 7, 12 and 14 rocks, and 5 gives none; Play() without an
    /// argument gets 7, the count for the default difficulty of 1.
    /// </summary>
    [Theory]
    [InlineData(0, 4)]
    [InlineData(1, 7)]
    [InlineData(2, 12)]
    [InlineData(3, 14)]
    [InlineData(5, 0)]
    public void TheSavedDifficultySetsTheNumberOfRocks(int dificultad, int rocks)
    {
        Play(dificultad);
        Assert.Equal(rocks, Rocks().Length);
    }

    [Fact]
    public void ThePlayerMovesJumpsARockForAPointAndDiesOnTheNext()
    {
        Play();
        Run("20 A");
        // A left move must take the player past x = -1 and flip it, so localScale.x is -1.
        Assert.True(Player.position.x < -1 && Player.localScale.x == -1);
        Run("20 RightArrow");
        Assert.True(Player.position.x > -0.5f && Player.localScale.x == 1);

        var rock = RockAhead(2.5f);
        // Jumping a rock 2.5 ahead scores one point and retags the rock obstaculo1. After 120
        // frames the player is back at y = -2, to one decimal place.
        Run("1 Space", "120");
        Assert.Equal("1", Text("ScoreG"));
        Assert.True(rock.CompareTag("obstaculo1"));
        Assert.Equal(-2, Player.position.y, 1);

        // With no jump, a rock 2 ahead ends the game within 60 frames. The restart menu replaces
        // the game interface, time stops and the cursor shows.
        RockAhead(2);
        Run("60");
        Assert.True(GameManager.Instance.GameOver);
        Assert.NotNull(Find("Restart"));
        Assert.Null(Find("InterfazJuego"));
        Assert.Equal((0f, true), (Time.timeScale, Cursor.visible));
    }

    [Fact]
    public void AJumpWaitsForTheGround()
    {
        // Difficulty 5 leaves no rocks to hit. A second Space while rising must not add speed, so
        // gravity has already slowed the body below the earlier reading; after 120 frames on the
        // ground a jump works again.
        Play(5);
        Run("1 Space", "10");
        float rising = Get<Rigidbody2D>("Player").velocity.y;
        Run("1 Space", "5");
        Assert.True(Get<Rigidbody2D>("Player").velocity.y < rising);
        Run("120", "1 Space", "10");
        Assert.True(Get<Rigidbody2D>("Player").velocity.y > 0);
    }

    [Fact]
    public void RocksScrollLeftAndComeBackAheadScorable()
    {
        Play();
        var rocks = Rocks();
        float before = rocks[1].position.x;
        Run("30");
        // Over 30 frames a rock moves 1.4 to 1.6 units left.
        Assert.InRange(before - rocks[1].position.x, 1.4f, 1.6f);
        // A scored rock placed at the left edge must, one frame later, be back ahead at x ≥ 9.55
        // and tagged obstaculo again.
        rocks[0].position = new Vector3(-9.96f, -2, 0);
        rocks[0].tag = "obstaculo1";
        Run("1");
        Assert.True(rocks[0].position.x >= 9.55f && rocks[0].CompareTag("obstaculo"));

        // A new game spreads its rocks over the same range as the first: 9.55 to 5 + 7×5 + 7.
        Run("1 Escape", "click BackMenu", "1", "click StartB", "6", "1 Escape", "click BackMenu", "1", "click StartB", "6");
        Assert.All(Rocks(), rock => Assert.InRange(rock.position.x, 9.4f, 47));
    }

    [Fact]
    public void BackgroundStripsScrollTileAndStopOnPause()
    {
        Play();
        var strips = Engine.Objects.Where(o => o.name == "background").Select(o => o.transform).ToArray();
        float before = strips[0].position.x;
        Run("30");
        Assert.True(strips[0].position.x < before);
        // A strip moved to -20.5 must wrap to beyond x = 19 within one frame.
        strips[0].position = new Vector3(-20.5f, 0, 0);
        Run("1");
        Assert.True(strips[0].position.x > 19);
        Run("1 Escape");
        before = strips[1].position.x;
        Run("30");
        Assert.Equal(before, strips[1].position.x);
    }

    [Fact]
    public void TheSnakeWalksLeftHopsOverARockAndComesBackAhead()
    {
        Play();
        // The snake starts at x = 30 with a rock 26 ahead of the player. Over 150 frames its
        // highest y must pass -1, above the ground level of -2, and it must end left of x = 26.
        Snake.position = new Vector3(30, -2, 0);
        RockAhead(26);
        float highest = -2;
        for (int i = 0; i < 150; i++)
        {
            Run("1");
            highest = System.Math.Max(highest, Snake.position.y);
        }
        Assert.True(highest > -1 && Snake.position.x < 26);

        // A snake at the left edge must reappear between x = 44 and 65 within 5 frames.
        Snake.position = new Vector3(-9.9f, -2, 0);
        Run("5");
        Assert.InRange(Snake.position.x, 44, 65);
    }

    [Fact]
    public void TwoClicksInReachKillTheSnakeForTwoPointsAndTheBestScoreIsSaved()
    {
        Save(new GameData { HightScore = 1 }, "GameData");
        Play(5);
        Snake.position = Player.position + new Vector3(1.9f, 0, 0);
        Run("1 Mouse0", "1 Mouse0");
        // After the two clicks Vida is 1. A click 20 frames later finishes the snake, sends it
        // back to x ≥ 44 and scores 2, which beats the saved 1 and is written to GameData.
        Assert.Equal(1, Get<Serpiente>("Serpiente").Vida);
        Run("20", "1 Mouse0", "1");
        Assert.True(Snake.position.x >= 44);
        Assert.Equal(("2", "2", 2), (Text("ScoreG"), Text("HightScoreG"), BestScore()));

        Run("1 Escape", "click BackMenu", "2");
        Assert.Equal("2", Text("HighScore"));
    }

    [Fact]
    public void TheBestScoreIsSavedOnlyWhenBeaten()
    {
        Save(new GameData { HightScore = 2 }, "GameData");
        Play();
        // Two points only reach the saved 2. A third exceeds it, so both the file and the in-game
        // label show 3.
        ManageData.Instance.AddScore();
        ManageData.Instance.AddScore();
        Assert.Equal((2, "2"), (BestScore(), Text("HightScoreG")));
        ManageData.Instance.AddScore();
        Assert.Equal((3, "3"), (BestScore(), Text("HightScoreG")));
    }

    [Fact]
    public void EscapePausesAndResumesAndReanudarResumes()
    {
        Play();
        Run("1 Escape");
        Assert.Equal((true, 0f, true), (GameManager.Instance.Pausa, Time.timeScale, Cursor.visible));
        float x = Rocks()[0].position.x;
        Run("30");
        Assert.Equal(x, Rocks()[0].position.x);
        Run("1 Escape");
        Assert.Equal((false, 1f, false), (GameManager.Instance.Pausa, Time.timeScale, Cursor.visible));
        Assert.Null(Find("MenuPausa"));
        // The Reanudar button must also resume, with rocks moving again.
        Run("1 Escape", "click Reanudar", "30");
        Assert.Equal((false, 1f), (GameManager.Instance.Pausa, Time.timeScale));
        Assert.True(Rocks()[0].position.x < x);
    }

    [Fact]
    public void RestartBackMenuAndSalirLeaveTheGame()
    {
        int quits = 0;
        Application.quitting += () => quits++;
        Play();
        // A rock 1.5 ahead kills the player within 30 frames, and Restart brings up LoadGame one
        // frame later. Five frames after that the game is running again.
        RockAhead(1.5f);
        Run("30", "click Restart", "1");
        Assert.NotNull(Find("LoadGame"));
        Run("5");
        Assert.False(GameManager.Instance.GameOver);
        Assert.Equal(1f, Time.timeScale);

        Run("1 Escape", "click Salir", "click BackMenu", "1", "click SalirB");
        Assert.NotNull(Find("StartP"));
        // Salir in the pause menu and SalirB in the start menu each raise Application.quitting
        // once. The host keeps running, so the start panel can still be checked.
        Assert.Equal(2, quits);
    }

    [Fact]
    public void ReturnTogglesOneFrameReadoutThatOutlivesSceneLoads()
    {
        Host.Start();
        var fps = Find("Fps");
        bool shown = Output("show").Contains("fps)");
        Run("1 Return");
        Assert.NotEqual(shown, Output("show").Contains("fps)"));
        // Whichever state the readout started in, it ends shown, so the later output check has a
        // line to match.
        if (shown) Run("1 Return");

        Run("click StartB", "6", "1 Escape", "click BackMenu", "1");
        Assert.Same(fps, Find("Fps"));
        Assert.Single(Engine.Objects, o => o.name == "Fps");
        // Exactly one printed line must look like "16.7 ms (60 fps)", which proves the object that
        // survived the scene loads did not double.
        Assert.Single(Output("show").Split('\n'), line => System.Text.RegularExpressions.Regex.IsMatch(line, @"^\d+\.\d ms \(\d+ fps\)"));
    }
}
