/*
 * Plays the game through Scenes.Command as the example does, catching every printed line through
 * Console.SetOut and checking it along with PlayerPrefs, the open scene and the state of objects.
 * Player, PlayerPrefs and Screen are static and shared by all tests, so parallel runs are switched
 * off, and tests set the prefs and resolution they rely on before opening a scene. Play(null, ...)
 * carries on in the scene the previous call left open, which is how a test chains its steps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game, played as the example plays it: its scenes and its commands.
public class GameTests
{
    // Opens the scene (none: stays in the open one), plays the commands, and returns what was printed.
    static string Play(string scene, params string[] commands)
    {
        StringWriter output = new StringWriter();
        // Print writes to Console, so every line from here on lands in output; the writer stays in
        // place after the test.
        Console.SetOut(output);
        if (scene != null)
        {
            Player.layOut = Scenes.LayOut;
            // A previous Exit leaves quit set, which would end every later wait at once; layOut is
            // set again because Open calls it.
            Player.quit = false;
            Player.Open(scene);
        }
        foreach (string command in commands)
            Scenes.Command(command);
        return output.ToString();
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static string OpenScene => SceneManager.GetActiveScene().name;

    [Fact]
    public void WideDisplayIsFittedTo16By9()
    {
        Screen.currentResolution = new Resolution { width = 2340, height = 1080 };
        // 2340 is wider than 16:9 at height 1080; 2340 × 9 / 16 = 1316.25, which is asserted as
        // 1316.
        Assert.Contains("resolution 2340x1316 fullscreen", Play("Main"));
        Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
        Assert.DoesNotContain("resolution", Play("Main"));
    }

    [Fact]
    public void MainPlaysAnAnthemAndSwitchesOnTheSavedRepeatMode()
    {
        // Set before Main opens; the pattern accepts any of anthems 1 to 3.
        PlayerPrefs.SetInt("SettingSel", 2);
        Assert.Matches(@"Nashid plays Sound/Anashid/[123]\s", Play("Main"));
        Assert.True(Find<Toggle>("2").isOn);
        Assert.False(Find<Toggle>("1").isOn);
    }

    [Fact]
    public void PickingASuraSaysItsNameThenOpensThePicker()
    {
        Assert.Contains("Sowar_Names plays Sound/Muhammad_Sowar_Names/MB_32", Play("Main", "Sura_32 Click"));
        Assert.Equal(108, PlayerPrefs.GetInt("SooraSel", 0));
        Assert.Equal(.2f, Find<AudioSource>("Nashid").volume);
        Play(null, "wait 1.5");
        Assert.Equal("Icon", OpenScene);
    }

    [Fact]
    public void DimmedButtonsAndTheOpenSettingsWindowAreIgnored()
    {
        Play("Main");
        foreach (string button in new[] { "Sura_3", "Help", "About", "Exit", "Setting" })
            Find<Image>(button).color = new Color(1, 1, 1, .5f);
        AssertNothingHappens(Play(null, "Sura_3 Click", "Help Help", "About About", "Exit Exit", "Setting Setting"));
        Find<Image>("Setting").color = new Color(1, 1, 1, 1);
        // Moving the window up to y 0 stands for the open settings window, which makes even an
        // undimmed Sura_4 and Setting do nothing.
        GameObject.Find("Character-Window").transform.localPosition = new Vector3(0, 0, 0);
        AssertNothingHappens(Play(null, "Sura_4 Click", "Setting Setting"));
    }

    static void AssertNothingHappens(string output)
    {
        // These mark a sura name played, a scene opened, the game ended and the window shown; any
        // printed line holding one fails.
        foreach (string change in new[] { "Sowar_Names", "scene", "quit", "Show" })
            Assert.DoesNotContain(change, output);
    }

    [Fact]
    public void MenuOpensHelpAboutAndSettingsAndQuits()
    {
        Assert.Contains("Character-Window Show", Play("Main", "Setting Setting"));
        Play("Main", "Help Help");
        Assert.Equal("Help", OpenScene);
        Play("Main", "About About");
        Assert.Equal("About", OpenScene);
        Play("Main", "Exit Exit");
        Assert.True(Player.quit);
    }

    [Fact]
    public void RepeatModeIsSavedAndShownNextTime()
    {
        // Runs SettingChange(3) on toggle 3's Main; PlayerPrefs outlive Open, so the next Main
        // shows mode 3.
        Play("Main", "3 SettingChange 3");
        Assert.Equal(3, PlayerPrefs.GetInt("SettingSel", 0));
        Play("Main");
        Assert.True(Find<Toggle>("3").isOn);
    }

    [Fact]
    public void PickerOpensTheStageOrMain()
    {
        Play("Icon", "Icon_4 Click");
        Assert.Equal(4, PlayerPrefs.GetInt("SceneSel", 0));
        Assert.Equal("Scene_4", OpenScene);
        Play("Icon", "Exit Exit");
        Assert.Equal("Main", OpenScene);
    }

    [Fact]
    public void HelpAndAboutExitToMain()
    {
        foreach (string scene in new[] { "Help", "About" })
        {
            Play(scene, "Exit Exit");
            Assert.Equal("Main", OpenScene);
        }
    }

    // Opens the stage on the sura, and plays the commands once the teacher has begun.
    static string Recite(string scene, int sura, params string[] commands)
    {
        PlayerPrefs.SetInt("SooraSel", sura);
        // The four seconds run in the freshly opened scene; its output and that of the commands
        // are joined.
        return Play(scene, "wait 4") + Play(null, commands);
    }

    [Fact]
    public void TeacherThenChildrenReciteEachSegmentWithItsPicture()
    {
        string output = Recite("Scene_1", 108, "wait 1.5");
        Assert.Contains("Ahmad-Sound plays Sound/Ahmad-End/108_1_A", output);
        Assert.Contains("M-1 Speak True", output);
        Assert.Contains("Kids-Sound plays Sound/Kids-End/108_1_S_B", output);
        Assert.Contains("M-17 Speak True", output);
        // By now Char-1 has gone from its laid-out x of -2034 to -634, the first place in Scene_1.
        Assert.Equal(-634, GameObject.Find("Char-1").transform.localPosition.x);
        Assert.Equal(686, GameObject.Find("Char-17").transform.localPosition.x);
        // Another half second moves on to the teacher's second segment and shows the first verse
        // picture at full alpha.
        output = Play(null, "wait .5");
        Assert.Contains("Ahmad-Sound plays Sound/Ahmad-End/108_2_A", output);
        Assert.Contains("Ayah Ayah/QuranPic-108-1 alpha 1", output);
        Assert.Contains("Ayah-Back plays Ayah-Back", output);
    }

    // Plays the sura to its end in the repeat mode, and returns the scene that opens then.
    static string AfterTheLastSegment(int mode, string scene, int sura)
    {
        PlayerPrefs.SetInt("SettingSel", mode);
        // Ten Next taps pass the end of the sura; the two-second wait lets the end handling and
        // any scene change run.
        string output = Recite(scene, sura, Enumerable.Repeat("Next Next", 10).Append("wait 2").ToArray());
        Assert.Contains("Ahmad-Sound stopped", output);
        Assert.Contains("Kids-Sound stopped", output);
        return OpenScene;
    }

    [Fact]
    public void EndOfASuraGoesWhereTheRepeatModeSays()
    {
        // Mode 1 returns to Main; mode 2 opens the next stage, but Scene_6 returns to Main; mode 3
        // also opens the next stage and moves the sura from 108 to 109, and from Scene_6 with sura
        // 114 it goes to Scene_1 and sura 77.
        Assert.Equal("Main", AfterTheLastSegment(1, "Scene_2", 108));
        Assert.Equal("Scene_3", AfterTheLastSegment(2, "Scene_2", 108));
        Assert.Equal("Main", AfterTheLastSegment(2, "Scene_6", 108));
        Assert.Equal("Scene_3", AfterTheLastSegment(3, "Scene_2", 108));
        Assert.Equal(109, PlayerPrefs.GetInt("SooraSel", 0));
        Assert.Equal("Scene_1", AfterTheLastSegment(3, "Scene_6", 114));
        Assert.Equal(77, PlayerPrefs.GetInt("SooraSel", 0));
    }

    [Fact]
    public void PlayPauseNextPrevAndExit()
    {
        Recite("Scene_1", 108, "Play PlayPause");
        AudioSource teacher = Find<AudioSource>("Ahmad-Sound");
        Assert.False(teacher.isPlaying);
        Play(null, "Play PlayPause");
        Assert.True(teacher.isPlaying);
        Assert.DoesNotContain("Ahmad-Sound", Play(null, "Prev Prev"));
        Play(null, "Next Next");
        Assert.Equal("Sound/Ahmad-End/108_2_A", teacher.clip.name);
        string output = Play(null, "Prev Prev");
        Assert.Equal("Sound/Ahmad-End/108_1_A", teacher.clip.name);
        // Going back hides the verse picture again, with alpha 0 and the back panel played out.
        Assert.Contains("Ayah-Back plays Ayah-Back-Out", output);
        Assert.Equal(0, Find<Image>("Ayah").color.a);
        Play(null, Enumerable.Repeat("Next Next", 6).ToArray());
        Assert.Equal("Sound/Ahmad-End/108_5_A", teacher.clip.name);
        Play(null, "Play Exit");
        Assert.Equal("Icon", OpenScene);
    }

    [Fact]
    public void ACharacterTakesThePlaceOfTheTappedOne()
    {
        string output = Recite("Scene_1", 108, "wait 1.5", "Char-1 ShowCharacterWin");
        Assert.Contains("Character-Window Show", output);
        // Half alpha marks a character already on stage and 0 one that is free; picking the
        // on-stage Char-5 moves nobody.
        Assert.Equal(.5f, Find<Image>("CharCyrc-5").color.a);
        Assert.Equal(0, Find<Image>("CharCyrc-12").color.a);
        Play(null, "CharCyrc-5 SelChar");
        Assert.Equal(10000, GameObject.Find("Char-12").transform.localPosition.x);
        Assert.Equal(-634, GameObject.Find("Char-1").transform.localPosition.x);
        Play(null, "wait 1");
        // After the wait, picking the free Char-12 puts it in Char-1's place, mirrored as Char-1
        // was, sends Char-1 to 10000 with scale 1, and makes 12 the Next button's Solo.
        Assert.Contains("M-12 Speak True", Play(null, "CharCyrc-12 SelChar"));
        Assert.Equal(-634, GameObject.Find("Char-12").transform.localPosition.x);
        Assert.Equal(-1, GameObject.Find("Char-12").transform.localScale.x);
        Assert.Equal(10000, GameObject.Find("Char-1").transform.localPosition.x);
        Assert.Equal(1, GameObject.Find("Char-1").transform.localScale.x);
        Assert.Equal(12, Find<CheckSound>("Next").Solo);
        Assert.Contains("Character-Window Hide", Play(null, "Char-12 HideCharacterWin"));
    }

    [Fact]
    public void StageSoundsSwitchOffAndOn()
    {
        // SFX_1 loops from the layout, so the first PlaySFX switches it off and the second on;
        // PlaySound starts SFX_2.
        Play("Scene_1", "Char-1 PlaySFX");
        Assert.False(Find<AudioSource>("SFX_1").isPlaying);
        Play(null, "Char-1 PlaySFX", "Char-1 PlaySound");
        Assert.True(Find<AudioSource>("SFX_1").isPlaying);
        Assert.True(Find<AudioSource>("SFX_2").isPlaying);
        // Scene_4 lays SFX_1 out playing as well, yet the same two taps leave both sounds off.
        Play("Scene_4", "Char-1 PlaySFX", "Char-1 PlaySound");
        Assert.False(Find<AudioSource>("SFX_1").isPlaying);
        Assert.False(Find<AudioSource>("SFX_2").isPlaying);
    }
}
