/*
 * Checks the main menu against the saved files: panel switching, the option tabs, display and
 * frame-rate settings, the difficulty lock, cursor textures, and SaveLoadSystemData itself. Each
 * test starts the menu with Host.Start in a fresh save folder, sometimes after writing GameData or
 * ConfigData first. It then clicks, sets, hovers or moves the mouse through the host's commands.
 * The assertions read widget colors, trigger states, cursor and screen settings, and the
 * ConfigData reloaded from disk, often after a second Host.Start to show that saved settings are
 * reapplied.
 */
using System.IO;
using System.Linq;
using Menus;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scenario
{
    [Fact]
    public void MenuOpensOnTheStartPanelWithTheSavedBestScore()
    {
        Save(new GameData { HightScore = 42 }, "GameData");
        Host.Start();
        Assert.NotNull(Find("StartB"));
        Assert.Null(Find("OpcionesP"));
        Assert.Null(Find("SkinsP"));
        Assert.Equal("42", Text("HighScore"));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("{ no es json")]
    public void AMissingOrUnreadableGameDataIsReplacedWithAnEmptyOne(string contents)
    {
        // GameData is stored as GameData.dat in the save folder. A null case writes nothing, and
        // the other case writes text that is not JSON; both must end with a best score of 0.
        if (contents != null) File.WriteAllText(Path.Combine(Application.persistentDataPath, "GameData.dat"), contents);
        Host.Start();
        Assert.Equal(0, BestScore());
        Assert.Equal("0", Text("HighScore"));
    }

    [Fact]
    public void OptionsAndSkinsHideTheScorePanelUntilVolver()
    {
        Host.Start();
        foreach (var (button, panel) in new[] { ("OpcionesB", "OpcionesP"), ("SkinsB", "SkinsP") })
        {
            Run("click " + button);
            Assert.NotNull(Find(panel));
            Assert.Null(Find("StartP"));
            Assert.Null(Find("HighScoreP"));
            Run("click Volver");
            Assert.Null(Find(panel));
            Assert.NotNull(Find("StartP"));
            Assert.NotNull(Find("HighScoreP"));
        }
    }

    [Fact]
    public void TheChosenTabIsShownSavedAndReopened()
    {
        Host.Start();
        Run("click OpcionesB", "1", "click GamePlayCB");
        // In the chosen GamePlay tab the button turns white, the label black and its hover trigger
        // off. Both other tabs show the reverse with the trigger on.
        Assert.Equal((Color.white, Color.black, false), (Get<Image>("GamePlayCB").color, Get<TextMeshProUGUI>("GamePlayCT").color, Get<EventTrigger>("GamePlayCB").enabled));
        foreach (var tab in new[] { "Configuracion", "Controles" })
        {
            Assert.Equal((Color.black, Color.white, true), (Get<Image>(tab + "CB").color, Get<TextMeshProUGUI>(tab + "CT").color, Get<EventTrigger>(tab + "CB").enabled));
        }
        Assert.NotNull(Find("MenuGamePlay"));
        Assert.Null(Find("MenuConfiguracion"));
        // The GamePlay tab is saved as 2, and a second start of the menu must reopen it.
        Assert.Equal(2, Config().ConfiguracionMenu);

        Host.Start();
        Run("click OpcionesB", "1");
        Assert.NotNull(Find("MenuGamePlay"));
        Assert.Null(Find("MenuControles"));
        Assert.Equal(Color.white, Get<Image>("GamePlayCB").color);
    }

    [Fact]
    public void DisplaySettingsAreAppliedSavedAndReappliedWhenTheMenuStarts()
    {
        Host.Start();
        Run("click OpcionesB", "1");
        // The dropdown lists each entry of Screen.resolutions as "width x height".
        Assert.Equal(Screen.resolutions.Select(r => r.width + " x " + r.height), Get<TMP_Dropdown>("resolucionD").options);
        Run("click PantallaCompletaT", "set resolucionD 0", "set FrameRateS 30", "click VSyncT");
        // Resolution 0 gives 1280 x 720 in this run, and VSync on sets vSyncCount to 1.
        Assert.Equal((false, 1280, 720, 1), (Screen.fullScreen, Screen.width, Screen.height, QualitySettings.vSyncCount));
        Assert.Equal("30", Text("ValueST"));
        var saved = Config();
        Assert.Equal((false, 0, 30, true), (saved.FullScreen, saved.Resolucion, saved.Fps, saved.VSync));

        // The screen and vSync are changed away from the saved values, so the next start must put
        // them back: windowed, 1280 wide, vSync 1 and a target of 30 fps.
        Screen.SetResolution(1920, 1080, true);
        QualitySettings.vSyncCount = 0;
        Host.Start();
        Assert.Equal((false, 1280, 1, 30), (Screen.fullScreen, Screen.width, QualitySettings.vSyncCount, Application.targetFrameRate));
    }

    [Fact]
    public void TheFrameRateLabelIsANumberOrIlimitadosAndVSyncLocksTheControls()
    {
        Host.Start();
        Run("click OpcionesB", "1", "set FrameRateS 0");
        // A frame rate of 0 is labelled ILIMITADOS rather than a number.
        Assert.Equal("ILIMITADOS", Text("ValueST"));
        Run("set FrameRateS 144");
        Assert.Equal("144", Text("ValueST"));

        Run("click VSyncT");
        // With VSync on, the label and the slider image fade to alpha 0.4, and the slider's hover
        // trigger is off. A set is refused as locked and the saved 144 stays.
        Assert.Equal(0.4f, Get<TextMeshProUGUI>("ValueST").color.a);
        Assert.Equal(0.4f, Get<Image>("FpsSI").color.a);
        Assert.False(Get<EventTrigger>("FrameRateS").enabled);
        Assert.Contains("locked", Output("set FrameRateS 60"));
        Assert.Equal(144, Config().Fps);

        Run("click VSyncT", "set FrameRateS 60");
        // Turning VSync off restores full alpha and the trigger, and 60 is then accepted and
        // saved.
        Assert.Equal((1f, 1f, true), (Get<TextMeshProUGUI>("FpsT").color.a, Get<Image>("FpsSI").color.a, Get<EventTrigger>("FrameRateS").enabled));
        Assert.Equal(60, Config().Fps);
    }

    [Fact]
    public void DifficultyIsLockedBelow1000WithAHintThatFollowsThePointer()
    {
        Save(new GameData { HightScore = 999 }, "GameData");
        Host.Start();
        // A best score of 999 is below 1000. Clicking PiedrasT turns Piedras off, down from its
        // default of true, and the difficulty dropdown refuses changes.
        Run("click OpcionesB", "1", "click GamePlayCB", "1", "click PiedrasT");
        Assert.False(Config().Piedras);
        Assert.Contains("locked", Output("set PiedrasDificultad 3"));
        Run("hover PiedrasDificultad", "mouse 300 200", "1");
        // The hint PiedrasTMG must follow the pointer to (300, 200) while the locked dropdown is
        // hovered, and it disappears once nothing is hovered.
        Assert.Equal((300f, 200f), (Find("PiedrasTMG").transform.position.x, Find("PiedrasTMG").transform.position.y));
        Run("hover", "1");
        Assert.Null(Find("PiedrasTMG"));

        Save(new GameData { HightScore = 1000 }, "GameData");
        // Raising the saved best to 1000 unlocks the dropdown after one frame without a restart,
        // and the chosen 3 is saved and shown again on the next start.
        Run("1", "set PiedrasDificultad 3");
        Assert.Equal(3, Config().PiedrasDificultad);
        Host.Start();
        Run("click OpcionesB", "1");
        Assert.Equal(3, Get<TMP_Dropdown>("PiedrasDificultad").value);
    }

    [Fact]
    public void TheCursorTurnsGreenOverEnabledTabsAndTheSliderRedOverTheDifficultyAndIsHiddenInPlay()
    {
        Host.Start();
        Run("click OpcionesB", "1", "hover ControlesCB");
        // Enabled tabs and the frame-rate slider turn the cursor green, the chosen tab leaves it
        // white and the locked difficulty turns it red.
        Assert.Equal("green", Cursor.texture.name);
        Run("hover ConfiguracionCB");
        Assert.Equal("white", Cursor.texture.name);
        Run("hover FrameRateS");
        Assert.Equal("green", Cursor.texture.name);
        Run("click GamePlayCB", "1", "hover PiedrasDificultad");
        Assert.Equal("red", Cursor.texture.name);
        Run("hover");
        Assert.Equal("white", Cursor.texture.name);

        Run("click Volver", "click StartB", "6");
        // In play the cursor is locked and hidden. Back in the menu it is free and visible.
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Run("1 Escape", "click BackMenu", "1");
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void SaveLoadSystemDataSavesAndLoadsBackAlsoInASubfolder()
    {
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "sub"));
        Save(new GameData { HightScore = 5 }, "GameData");
        SaveLoadSystemData.SaveData(new GameData { HightScore = 9 }, "GameData", "sub");
        // A save into the sub folder must leave the root GameData at 5.
        Assert.Equal(5, BestScore());
        Assert.Equal(9, SaveLoadSystemData.LoadData<GameData>("GameData", "sub").HightScore);
    }

    [Fact]
    public void SaveLoadSystemDataGivesNullForAMissingOrNonJsonFileAndOnlyLogsANullName()
    {
        Assert.Null(SaveLoadSystemData.LoadData<GameData>("GameData", "sub"));
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "GameData.dat"), "no es json");
        Assert.Null(SaveLoadSystemData.LoadData<GameData>("GameData"));
        SaveLoadSystemData.SaveData(new GameData(), null);
        Assert.Null(SaveLoadSystemData.LoadData<GameData>(null));
        // A null name writes no file, so the save folder holds only the non-JSON GameData.dat.
        Assert.Single(Directory.GetFiles(Application.persistentDataPath));
    }

    [Fact]
    public void DataManagerWritesItsDefaultsOnAFirstLaunch()
    {
        Host.Start();
        var config = Config();
        Assert.Equal((true, false, true, true), (config.FullScreen, config.VSync, config.Piedras, config.Enemigos));
        // The defaults are the last resolution index, difficulty 1, 60 fps, tab 0 and an empty
        // user name.
        Assert.Equal((Screen.resolutions.Length - 1, 1, 60, 0, ""), (config.Resolucion, config.PiedrasDificultad, config.Fps, config.ConfiguracionMenu, config.UserName));
    }
}
