/*
 * Drives the playback screen of a scene, in which two audio sources take turns: "Ahmad-Sound"
 * plays a segment with one solo character speaking, then "Kids-Sound" plays the matching segment
 * with the other characters speaking. Update watches the clip times and hands over between
 * PlayAhmad and PlayKids. PlayAhmad advances the shared segment counter and, after the last
 * segment, leaves the scene as the stored setting says. Next, Prev and PlayPause are button entry
 * points into that same cycle. The static fields are shared by every CheckSound instance, so all
 * the buttons see the same segment and turn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CheckSound : MonoBehaviour
{
    /// <summary>
    /// Number of the segment being played, shared across instances. It starts at 0, and PlayAhmad
    /// raises it to 1 before loading the first clip.
    /// </summary>
    static int SFile;
    /// <summary>
    /// Holds 0 while the Ahmad source has the turn and 1 while the Kids source has it. Update,
    /// PlayPause and the speaking flags all branch on this value.
    /// </summary>
    static int AhmOrKids;
    /// <summary>
    /// Number N of the "M-N" animator that speaks with the Ahmad source. PlayKids and the Update
    /// loops skip this N. Game_Play.SelChar sets it on each CheckSound object separately, because
    /// this field is not static.
    /// </summary>
    public int Solo;
    /// <summary>
    /// Distance left to slide the characters in during the entrance. Update removes 5 from it per
    /// frame.
    /// </summary>
    static int MoveChars;
    string[] SowarAyaCount;
    /// <summary>
    /// Selection read from PlayerPrefs. It is used as the number in clip and sprite names and,
    /// after subtracting 77, as the index into SowarAyaCount.
    /// </summary>
    static int SooraSel;
    static bool PlayAni;
    public Animation anim;
    static Color AyahColor;

    // Use this for initialization
    void Start()
    {
        PlayAni = false;
        // The list has 38 entries, so valid SooraSel values run from 77 to 114. That matches
        // Main.Click (button 1 gives 77) and the 114-to-77 wrap in PlayAhmad.
        SowarAyaCount = "9,45,49,44,31,22,39,27,28,19,22,28,34,22,17,23,13,10,11,21,7,16,10,13,13,10,6,12,7,7,9,5,8,6,7,6,7,8".Split(new char[] { ',' });
        SFile = 0;
        AhmOrKids = 0;
        Solo = 1;
        SooraSel = PlayerPrefs.GetInt("SooraSel", 1);
        // At 5 units per frame, 1400 gives 280 frames of movement.
        MoveChars = 1400;
        StartCoroutine(Wait());

    }

    /// <summary>
    /// Waits 4 seconds, then starts the first segment and switches on Update's processing. Until
    /// then, Update returns at once.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(4f);
        SFile = 0;
        PlayAhmad();
        PlayAni = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!PlayAni)
            return;

        // Outside Scene_4 and Scene_6, this slides Char-1 right and six other characters left by 5
        // units per frame until MoveChars reaches 0.
        if (MoveChars > 0 && PlayAni == true)
            if (SceneManager.GetActiveScene().name != "Scene_6" && SceneManager.GetActiveScene().name != "Scene_4")
            {
                GameObject.Find("Char-1").transform.localPosition = new Vector2(GameObject.Find("Char-1").transform.localPosition.x + 5, GameObject.Find("Char-1").transform.localPosition.y);
                GameObject.Find("Char-5").transform.localPosition = new Vector2(GameObject.Find("Char-5").transform.localPosition.x - 5, GameObject.Find("Char-5").transform.localPosition.y);
                GameObject.Find("Char-8").transform.localPosition = new Vector2(GameObject.Find("Char-8").transform.localPosition.x - 5, GameObject.Find("Char-8").transform.localPosition.y);
                GameObject.Find("Char-9").transform.localPosition = new Vector2(GameObject.Find("Char-9").transform.localPosition.x - 5, GameObject.Find("Char-9").transform.localPosition.y);
                GameObject.Find("Char-13").transform.localPosition = new Vector2(GameObject.Find("Char-13").transform.localPosition.x - 5, GameObject.Find("Char-13").transform.localPosition.y);
                GameObject.Find("Char-16").transform.localPosition = new Vector2(GameObject.Find("Char-16").transform.localPosition.x - 5, GameObject.Find("Char-16").transform.localPosition.y);
                GameObject.Find("Char-17").transform.localPosition = new Vector2(GameObject.Find("Char-17").transform.localPosition.x - 5, GameObject.Find("Char-17").transform.localPosition.y);
                MoveChars = MoveChars - 5;
            }
        if (AhmOrKids == 0)
        {
            // When fewer than 0.1 s of the Ahmad clip remain, the turn passes to Kids. PlayKids
            // sets AhmOrKids to 1 straight away, so the hand-over fires only once.
            if (GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().time > GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().clip.length - 0.1)
            {
                PlayKids();
            }
        }
        else
        {
            // When the Kids clip is about to end, PlayAhmad moves on to the next segment, or
            // leaves the scene after the last one.
            if (GameObject.Find("Kids-Sound").GetComponent<AudioSource>().time > GameObject.Find("Kids-Sound").GetComponent<AudioSource>().clip.length - 0.1)
            {
                PlayAhmad();
            }
        }

        if (AhmOrKids == 0)
        {
            // Speaking stops 0.8 s before the clip ends, which is earlier than the 0.1 s
            // hand-over, so the mouths close before the next turn starts.
            if (GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().time > GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().clip.length - 0.8)
            {
                GameObject.Find("M-" + Solo).GetComponent<Animator>().SetBool("Speak", false);
            }
        }
        else
        {
            if (GameObject.Find("Kids-Sound").GetComponent<AudioSource>().time > GameObject.Find("Kids-Sound").GetComponent<AudioSource>().clip.length - 0.8)
            {
                for (int i = 1; i < 21; i++)
                {
                    if (Solo != i)
                    {
                        GameObject.Find("M-" + i).GetComponent<Animator>().SetBool("Speak", false);
                    }
                }
            }
        }


    }

    /// <summary>
    /// Starts the next Ahmad segment. When the counter is already at the count for this SooraSel,
    /// it stops both sources and loads a scene instead of playing.
    /// </summary>
    public void PlayAhmad()
    {
        AhmOrKids = 0;
        // For example, with SooraSel 77 the limit is 9. When SFile is 9, 9 + 1 > 9, so the end
        // branch runs.
        if (SFile + 1 > int.Parse(SowarAyaCount[SooraSel - 77]))
        {
            GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().Stop();
            GameObject.Find("Kids-Sound").GetComponent<AudioSource>().Stop();
            // Scene names are expected to look like "Scene_N". N is the number after the
            // underscore.
            string[] sceneID = SceneManager.GetActiveScene().name.Split(new char[] { '_' });
            int SID = int.Parse(sceneID[1]);
            switch (PlayerPrefs.GetInt("SettingSel", 1))
            {
                // Setting 1 returns to Main, and setting 2 goes to the next scene, with 6 leading
                // to Main.
                case 1:
                    Application.LoadLevel("Main");
                    break;
                case 2:
                    if (SID == 6)
                    {
                        Application.LoadLevel("Main");
                    }
                    else
                    {
                        Application.LoadLevel("Scene_" + (SID + 1));
                    }
                    break;
                // Setting 3 goes round the scenes from 6 back to 1. It also advances the stored
                // SooraSel, wrapping 114 to 77, which the next scene's Start reads.
                case 3:
                    if (SID == 6)
                        SID = 1;
                    else
                        SID++;
                    int SooraNum = PlayerPrefs.GetInt("SooraSel", 1);
                    if (SooraNum < 114)
                        PlayerPrefs.SetInt("SooraSel", SooraNum + 1);
                    else
                        PlayerPrefs.SetInt("SooraSel", 77);

                    Application.LoadLevel("Scene_" + SID);
                    break;
            }
            return;
        }
        else
        {
            SFile++;
        }

        GameObject.Find("M-" + Solo).GetComponent<Animator>().SetBool("Speak", true);
        GameObject.Find("Kids-Sound").GetComponent<AudioSource>().Pause();
        // Pads the number to three digits, for example 7 becomes "007", 78 becomes "078", and 114
        // stays "114".
        string SooraSelString = "" + SooraSel;
        if (SooraSel < 10)
        {
            SooraSelString = "00" + SooraSel;
        }
        if (SooraSel > 9 && SooraSel < 100)
        {
            SooraSelString = "0" + SooraSel;
        }
        GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/Ahmad-End/" + SooraSelString + "_" + SFile + "_A");
        GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().Play();

        // The Ayah image is made opaque only from the second segment on. Prev hides it again when
        // it goes back to segment 0.
        if (SFile > 1)
        {
            AyahColor = GameObject.Find("Ayah").GetComponent<UnityEngine.UI.Image>().color;
            AyahColor.a = 1f;
            GameObject.Find("Ayah").GetComponent<UnityEngine.UI.Image>().color = AyahColor;
            GameObject.Find("Ayah-Back").GetComponent<Animation>().Play("Ayah-Back");
        }
        // The sprite index is one less than the clip number, so clip "_1_A" pairs with
        // "QuranPic-<SooraSel>-0". The frame behind the image is then sized 20 units larger on
        // each axis than the image.
        GameObject.Find("Ayah").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Ayah/" + "QuranPic-" + SooraSel + "-" + (SFile - 1));
        GameObject.Find("Ayah").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        GameObject.Find("Ayah-Back").GetComponent<UnityEngine.UI.Image>().rectTransform.sizeDelta = new Vector2(GameObject.Find("Ayah").GetComponent<UnityEngine.UI.Image>().rectTransform.sizeDelta.x + 20, GameObject.Find("Ayah").GetComponent<UnityEngine.UI.Image>().rectTransform.sizeDelta.y + 20);
    }

    /// <summary>
    /// Gives the turn to the Kids source. It sets every "M-" animator except the solo one to
    /// speaking, pauses Ahmad, and plays the Kids clip for the same SFile.
    /// </summary>
    public void PlayKids()
    {
        AhmOrKids = 1;
        for (int i = 1; i < 21; i++)
        {
            if (Solo != i)
            {
                GameObject.Find("M-" + i).GetComponent<Animator>().SetBool("Speak", true);
            }
        }
        GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().Pause();
        string SooraSelString = "" + SooraSel;
        if (SooraSel < 10)
        {
            SooraSelString = "00" + SooraSel;
        }
        if (SooraSel > 9 && SooraSel < 100)
        {
            SooraSelString = "0" + SooraSel;
        }
        GameObject.Find("Kids-Sound").GetComponent<AudioSource>().Stop();
        GameObject.Find("Kids-Sound").GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/Kids-End/" + SooraSelString + "_" + SFile + "_S_B");
        GameObject.Find("Kids-Sound").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// All 20 speaking flags are cleared first. On resume, only the group that owns the current
    /// turn is set speaking again.
    /// </summary>
    public void PlayPause()
    {
        for (int i = 1; i < 21; i++)
        {
            GameObject.Find("M-" + i).GetComponent<Animator>().SetBool("Speak", false);
        }

        if (AhmOrKids == 0)
        {
            if (GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().Pause();
            }
            else
            {
                GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().Play();
                GameObject.Find("M-" + Solo).GetComponent<Animator>().SetBool("Speak", true);
            }
        }
        else
        {
            if (GameObject.Find("Kids-Sound").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("Kids-Sound").GetComponent<AudioSource>().Pause();
            }
            else
            {
                GameObject.Find("Kids-Sound").GetComponent<AudioSource>().Play();
                for (int i = 1; i < 21; i++)
                {
                    if (Solo != i)
                    {
                        GameObject.Find("M-" + i).GetComponent<Animator>().SetBool("Speak", true);
                    }
                }
            }
        }

    }

    /// <summary>
    /// At the last segment this only silences the characters and returns. Unlike the automatic
    /// path, it does not leave the scene.
    /// </summary>
    public void Next()
    {
        for (int i = 1; i < 21; i++)
        {
            GameObject.Find("M-" + i).GetComponent<Animator>().SetBool("Speak", false);
        }
        if (SFile + 1 > int.Parse(SowarAyaCount[SooraSel - 77]))
        {
            return;
        }
        else
        {
            PlayAhmad();
        }
    }

    /// <summary>
    /// Steps back 2 because PlayAhmad adds 1 again. For example, SFile 3 becomes 1, and PlayAhmad
    /// replays segment 2. With SFile below 2 nothing happens.
    /// </summary>
    public void Prev()
    {
        if (SFile - 2 < 0)
        {
            return;
        }
        else
        {
            SFile = SFile - 2;
            // Going back to segment 0 leads to replaying segment 1, which has no shown Ayah image.
            // So the image is made transparent and its frame plays the out animation.
            if (SFile == 0)
            {
                AyahColor = GameObject.Find("Ayah").GetComponent<UnityEngine.UI.Image>().color;
                AyahColor.a = 0f;
                GameObject.Find("Ayah").GetComponent<UnityEngine.UI.Image>().color = AyahColor;
                GameObject.Find("Ayah-Back").GetComponent<Animation>().Play("Ayah-Back-Out");
            }
            for (int i = 1; i < 21; i++)
            {
                GameObject.Find("M-" + i).GetComponent<Animator>().SetBool("Speak", false);
            }
            PlayAhmad();
        }
    }

    public void Exit()
    {
        Application.LoadLevel("Icon");
    }
}
