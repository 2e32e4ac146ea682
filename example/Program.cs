// The start: plays the Unity player's part. It lays out each scene's objects under the names that the
// scripts look up, with the scripts attached, opens Main, and turns typed commands into taps and waits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The first argument gives the display as WIDTHxHEIGHT, 1920x1080 by default; a value without an
// x, or with a non-number, throws before any scene opens.
string[] display = (args.Length > 0 ? args[0] : "1920x1080").Split('x');
Screen.currentResolution = new Resolution { width = int.Parse(display[0]), height = int.Parse(display[1]) };
// Set before Open, which calls layOut to build the scene and then runs the scripts' Start.
Player.layOut = Scenes.LayOut;
Player.Open("Main");
// Stops at the end of input or once a script has called Application.Quit, which also cuts a
// running wait short.
for (string line; !Player.quit && (line = Console.ReadLine()) != null;)
    Scenes.Command(line);

public static class Scenes
{
    public static void LayOut(string scene)
    {
        // Objects carry the names the scripts look them up by; any name but the four menu scenes,
        // Scene_1 to Scene_6 among them, gets the stage layout.
        switch (scene)
        {
            case "Main":
                new GameObject("ChangeResol", typeof(ChangeResol));
                new GameObject("Nashid", typeof(AudioSource));
                new GameObject("Sowar_Names", typeof(AudioSource));
                // Starts 1080 below the origin; the tests move it to y 0 to stand for the open
                // settings window.
                new GameObject("Character-Window", typeof(Animator)).transform.localPosition = new Vector3(0, -1080, 0);
                for (int i = 1; i <= 3; i++)
                    new GameObject("" + i, typeof(Toggle), typeof(Main));
                foreach (string name in Enumerable.Range(1, 38).Select(i => "Sura_" + i).Concat(new[] { "Exit", "Help", "Setting", "About" }))
                    new GameObject(name, typeof(Image), typeof(Main));
                break;
            case "Icon":
                for (int i = 1; i <= 6; i++)
                    new GameObject("Icon_" + i, typeof(Icon_Page));
                new GameObject("Exit", typeof(Icon_Page));
                break;
            case "Help":
            case "About":
                new GameObject("Exit", typeof(Help));
                break;
            default:
                Stage(scene);
                break;
        }
    }

    // Scene_1 to Scene_6: the seven characters on stage stand at Game_Play's CharsPos for the scene.
    static void Stage(string scene)
    {
        new GameObject("Ahmad-Sound", typeof(AudioSource), typeof(CheckSound));
        new GameObject("Kids-Sound", typeof(AudioSource));
        // SFX_1 is already looping when the scripts' Start runs; SFX_2 only gets its clip.
        AudioSource ambient = new GameObject("SFX_1", typeof(AudioSource)).GetComponent<AudioSource>();
        ambient.clip = Resources.Load<AudioClip>("Sound/SFX_1");
        ambient.loop = true;
        ambient.Play();
        new GameObject("SFX_2", typeof(AudioSource)).GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/SFX_2");
        foreach (string name in new[] { "Play", "Next", "Prev" })
            new GameObject(name, typeof(CheckSound));
        new GameObject("Ayah", typeof(Image)).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        new GameObject("Ayah-Back", typeof(Image), typeof(Animation));
        new GameObject("Character-Window", typeof(Animator)).transform.localPosition = new Vector3(0, -1080, 0);
        int[] places = scene switch
        {
            "Scene_4" => new[] { -489, 248, 500, 377, -135, 111, -11 },
            "Scene_6" => new[] { -309, 337, 562, 459, -114, 95, -11 },
            _ => new[] { -634, -278, -92, 80, 292, 480, 686 },
        };
        bool slideIn = scene != "Scene_4" && scene != "Scene_6";
        int[] onStage = { 1, 5, 8, 9, 13, 16, 17 };
        for (int i = 1; i <= 20; i++)
        {
            int place = Array.IndexOf(onStage, i);
            Transform character = new GameObject("Char-" + i, typeof(Game_Play)).transform;
            // Off-stage characters go to x 10000; when sliding, the first is set 1400 left of its
            // place and the rest 1400 right, so Scene_1 puts Char-1 at -2034 and Char-5 at 1122.
            character.localPosition = new Vector3(place < 0 ? 10000 : places[place] + (!slideIn ? 0 : place == 0 ? -1400 : 1400), 0, 0);
            if (place == 0 && slideIn)
                character.localScale = new Vector3(-1, 1, 1);
            new GameObject("CharCyrc-" + i, typeof(Image), typeof(Game_Play));
            new GameObject("M-" + i, typeof(Animator));
        }
    }

    // "wait SECONDS", or a tap: "OBJECT METHOD [NUMBER]", in one frame.
    public static void Command(string line)
    {
        // An empty line gives no words, so Find looks for an empty name, finds nothing, and the
        // line is reported.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait")
        {
            Player.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        MonoBehaviour script = GameObject.Find(words.FirstOrDefault() ?? "")?.GetComponent<MonoBehaviour>();
        MethodInfo method = words.Length > 1 ? script?.GetType().GetMethod(words[1]) : null;
        if (method == null)
        {
            Console.WriteLine("no such tap here: " + line);
            return;
        }
        // Words after the method become int arguments, so 3 SettingChange 3 calls SettingChange(3)
        // on toggle 3's Main; a wrong count or a non-number throws.
        Player.Frame(() => method.Invoke(script, words.Skip(2).Select(word => (object)int.Parse(word)).ToArray()));
    }
}
