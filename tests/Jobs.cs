using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs
{
    static string Play(string scene)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Player.layOut = _ => new GameObject("ChangeResol", typeof(ChangeResol));
        Player.Open(scene);
        return output.ToString();
    }

    [Fact]
    public void J1_WideDisplayIsFittedTo16By9()
    {
        Screen.currentResolution = new Resolution { width = 2340, height = 1080 };
        Assert.Contains("resolution 2340x1316 fullscreen", Play("Main"));
        Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
        Assert.DoesNotContain("resolution", Play("Main"));
    }
}
