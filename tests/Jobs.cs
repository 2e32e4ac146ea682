using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs, played as the example plays them: its scenes and its commands.
public class Jobs
{
    // Opens the scene (none: stays in the open one), plays the commands, and returns what was printed.
    static string Play(string scene, params string[] commands)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        if (scene != null)
        {
            Player.layOut = Scenes.LayOut;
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
    public void J1_WideDisplayIsFittedTo16By9()
    {
        Screen.currentResolution = new Resolution { width = 2340, height = 1080 };
        Assert.Contains("resolution 2340x1316 fullscreen", Play("Main"));
        Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
        Assert.DoesNotContain("resolution", Play("Main"));
    }

    [Fact]
    public void J2_MainPlaysAnAnthemAndSwitchesOnTheSavedRepeatMode()
    {
        PlayerPrefs.SetInt("SettingSel", 2);
        Assert.Matches(@"Nashid plays Sound/Anashid/[123]\s", Play("Main"));
        Assert.True(Find<Toggle>("2").isOn);
        Assert.False(Find<Toggle>("1").isOn);
    }

    [Fact]
    public void J3_PickingASuraSaysItsNameThenOpensThePicker()
    {
        Assert.Contains("Sowar_Names plays Sound/Muhammad_Sowar_Names/MB_32", Play("Main", "Sura_32 Click"));
        Assert.Equal(108, PlayerPrefs.GetInt("SooraSel", 0));
        Assert.Equal(.2f, Find<AudioSource>("Nashid").volume);
        Play(null, "wait 1");
        Assert.Equal("Icon", OpenScene);
    }

    [Fact]
    public void J3_J4_DimmedButtonsAndTheOpenSettingsWindowAreIgnored()
    {
        Play("Main");
        foreach (string button in new[] { "Sura_3", "Help", "About", "Exit", "Setting" })
            Find<Image>(button).color = new Color(1, 1, 1, .5f);
        AssertNothingHappens(Play(null, "Sura_3 Click", "Help Help", "About About", "Exit Exit", "Setting Setting"));
        Find<Image>("Setting").color = new Color(1, 1, 1, 1);
        GameObject.Find("Character-Window").transform.localPosition = new Vector3(0, 0, 0);
        AssertNothingHappens(Play(null, "Sura_4 Click", "Setting Setting"));
    }

    static void AssertNothingHappens(string output)
    {
        foreach (string change in new[] { "Sowar_Names", "scene", "quit", "Show" })
            Assert.DoesNotContain(change, output);
    }

    [Fact]
    public void J4_MenuOpensHelpAboutAndSettingsAndQuits()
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
    public void J5_RepeatModeIsSavedAndShownNextTime()
    {
        Play("Main", "3 SettingChange 3");
        Assert.Equal(3, PlayerPrefs.GetInt("SettingSel", 0));
        Play("Main");
        Assert.True(Find<Toggle>("3").isOn);
    }

    [Fact]
    public void J6_PickerOpensTheStageOrMain()
    {
        Play("Icon", "Icon_4 Click");
        Assert.Equal(4, PlayerPrefs.GetInt("SceneSel", 0));
        Assert.Equal("Scene_4", OpenScene);
        Play("Icon", "Exit Exit");
        Assert.Equal("Main", OpenScene);
    }

    [Fact]
    public void J7_HelpAndAboutExitToMain()
    {
        foreach (string scene in new[] { "Help", "About" })
        {
            Play(scene, "Exit Exit");
            Assert.Equal("Main", OpenScene);
        }
    }
}
