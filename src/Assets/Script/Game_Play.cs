/*
 * Lets the player swap which characters stand in a scene's seven x-positions and marks which
 * characters are on stage. A character button first records itself in the shared CharSelected
 * through ShowCharacterWin. A choice in the character window then calls SelChar, which swaps the
 * two characters, and when the new one lands in the first slot, makes it the solo voice of
 * CheckSound. CheckCharOnStage redraws the on-stage markers after each change. PlaySound and
 * PlaySFX handle the scene's effect sources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game_Play : MonoBehaviour
{
    /// <summary>
    /// Name of the stage character that is to be replaced. It is static, so the window's buttons,
    /// which are other instances, read the value set by the clicked character.
    /// </summary>
    static string CharSelected;
    /// <summary>
    /// The seven x-positions that count as stage slots. Slot 0 is the solo slot checked in SelChar.
    /// </summary>
    static int[] CharsPos;
    static int WhoSolo;
    /// <summary>
    /// Gate for PlaySound. It is reset to true on Start and set to false by PlaySFX in Scene_4 and
    /// Scene_6.
    /// </summary>
    static bool SFXPlay;

    // Use this for initialization
    void Start()
    {
        SFXPlay = true;
        CharsPos = new int[7];
        switch (SceneManager.GetActiveScene().name)
        {
            case "Scene_6":
                CharsPos[0] = -309;
                CharsPos[1] = 337;
                CharsPos[2] = 562;
                CharsPos[3] = 459;
                CharsPos[4] = -114;
                CharsPos[5] = 95;
                CharsPos[6] = -11;
                break;
            case "Scene_4":
                CharsPos[0] = -489;
                CharsPos[1] = 248;
                CharsPos[2] = 500;
                CharsPos[3] = 377;
                CharsPos[4] = -135;
                CharsPos[5] = 111;
                CharsPos[6] = -11;
                break;
            default:
                CharsPos[0] = -634;
                CharsPos[1] = -278;
                CharsPos[2] = -92;
                CharsPos[3] = 80;
                CharsPos[4] = 292;
                CharsPos[5] = 480;
                CharsPos[6] = 686;
                break;
        }
    }

    public void ShowCharacterWin()
    {
        CharSelected = this.name;
        CheckCharOnStage();
        // A window at local y 0 is treated as already open, so the Show trigger is not sent again.
        if(GameObject.Find("Character-Window").transform.localPosition.y == 0)
        {
            return;
        }
        GameObject.Find("Character-Window").GetComponent<Animator>().SetTrigger("Show");
    }

    public void HideCharacterWin()
    {
        GameObject.Find("Character-Window").GetComponent<Animator>().SetTrigger("Hide");
    }

    public void SelChar()
    {
        // Buttons at exactly half alpha are ignored.
        if (GetComponent<UnityEngine.UI.Image>().color.a == .5f)
        {
            return;
        }
        // The button name is expected to be "X-N". Char-N takes the place of the selected
        // character.
        string[] NameParts = this.name.Split(new char[] { '-' });

        GameObject.Find("Char-" + NameParts[1]).transform.localPosition = new Vector3(GameObject.Find(CharSelected).transform.localPosition.x, GameObject.Find("Char-" + NameParts[1]).transform.localPosition.y, GameObject.Find("Char-" + NameParts[1]).transform.localPosition.z);
        // The replaced character is parked far off screen at x 10000, so it no longer matches any
        // slot in CheckCharOnStage.
        GameObject.Find(CharSelected).transform.localPosition = new Vector3(10000, GameObject.Find(CharSelected).transform.localPosition.y, GameObject.Find(CharSelected).transform.localPosition.z);

        // A negative x scale means the character is mirrored, and this restores it before it
        // leaves.
        if (GameObject.Find(CharSelected).transform.localScale.x < 1)
            GameObject.Find(CharSelected).transform.localScale = new Vector3(GameObject.Find(CharSelected).transform.localScale.x*-1, GameObject.Find(CharSelected).transform.localScale.y, GameObject.Find(CharSelected).transform.localScale.z);
        CharSelected = "Char-" + NameParts[1];

        // Only a character moved into slot 0 becomes the solo. Its number is pushed to all four
        // CheckSound objects, and it starts speaking if the Ahmad turn is playing.
        if (GameObject.Find(CharSelected).transform.localPosition.x == CharsPos[0])
        {
            if (SceneManager.GetActiveScene().name != "Scene_4" && SceneManager.GetActiveScene().name != "Scene_6")
                GameObject.Find(CharSelected).transform.localScale = new Vector3(GameObject.Find(CharSelected).transform.localScale.x * -1, GameObject.Find(CharSelected).transform.localScale.y, GameObject.Find(CharSelected).transform.localScale.z);
            GameObject.Find("Ahmad-Sound").GetComponent<CheckSound>().Solo = int.Parse(NameParts[1]);
            GameObject.Find("Play").GetComponent<CheckSound>().Solo = int.Parse(NameParts[1]);
            GameObject.Find("Next").GetComponent<CheckSound>().Solo = int.Parse(NameParts[1]);
            GameObject.Find("Prev").GetComponent<CheckSound>().Solo = int.Parse(NameParts[1]);
            if (GameObject.Find("Ahmad-Sound").GetComponent<AudioSource>().isPlaying)
                GameObject.Find("M-" + NameParts[1]).GetComponent<Animator>().SetBool("Speak", true);
            
        }
        CheckCharOnStage();
    }

    /// <summary>
    /// Clears all 20 "CharCyrc-N" markers and then gives half alpha to those whose "Char-N" x
    /// position exactly equals one of the slot positions. SelChar's 0.5 alpha check reads that
    /// state.
    /// </summary>
    public void CheckCharOnStage()
    {
        for (int i = 1; i < 21; i++)
        {
            GameObject.Find("CharCyrc-" + i).GetComponent<UnityEngine.UI.Image>().color = new Color(255, 255, 255, 0);
        }
        for (int i = 1; i < 21; i++)
        {
            for (int j = 0; j < CharsPos.Length; j++)
            {

                if (GameObject.Find("Char-" + i).transform.localPosition.x == CharsPos[j])
                {
                    GameObject.Find("CharCyrc-" + i).GetComponent<UnityEngine.UI.Image>().color = new Color(255, 255, 255, 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// SFX_2 plays only while SFXPlay is still true.
    /// </summary>
    public void PlaySound()
    {
        if (SFXPlay)
        {
            GameObject.Find("SFX_2").GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Toggles the scene's effect sources, based on whether SFX_1 is playing. Scenes not listed
    /// here do nothing. In Scene_4 and Scene_6 both branches clear SFXPlay, so after one toggle
    /// there, PlaySound no longer plays SFX_2 until Start runs again.
    /// </summary>
    public void PlaySFX()
    {
        if (GameObject.Find("SFX_1").GetComponent<AudioSource>().isPlaying)
        {
            switch (SceneManager.GetActiveScene().name)
            {
                case "Scene_1":
                    GameObject.Find("SFX_1").GetComponent<AudioSource>().Stop();
                    break;
                case "Scene_2":
                    GameObject.Find("SFX_1").GetComponent<AudioSource>().Stop();
                    break;
                case "Scene_6":
                    GameObject.Find("SFX_1").GetComponent<AudioSource>().Stop();
                    GameObject.Find("SFX_2").GetComponent<AudioSource>().Stop();
                    SFXPlay = false;
                    break;
                case "Scene_4":
                    GameObject.Find("SFX_1").GetComponent<AudioSource>().Stop();
                    GameObject.Find("SFX_2").GetComponent<AudioSource>().Stop();
                    SFXPlay = false;
                    break;
                case "Scene_3":
                    GameObject.Find("SFX_1").GetComponent<AudioSource>().Stop();
                    GameObject.Find("SFX_2").GetComponent<AudioSource>().Stop();
                    break;
            }
        }
        else
        {
            switch (SceneManager.GetActiveScene().name)
            {
                case "Scene_1":
                    GameObject.Find("SFX_1").GetComponent<AudioSource>().Play();
                    break;
                case "Scene_2":
                    GameObject.Find("SFX_1").GetComponent<AudioSource>().Play();
                    break;
                case "Scene_6":
                    GameObject.Find("SFX_1").GetComponent<AudioSource>().Play();
                    GameObject.Find("SFX_2").GetComponent<AudioSource>().Play();
                    SFXPlay = false;
                    break;
                case "Scene_4":
                    GameObject.Find("SFX_1").GetComponent<AudioSource>().Play();
                    GameObject.Find("SFX_2").GetComponent<AudioSource>().Play();
                    SFXPlay = false;
                    break;
                case "Scene_3":
                    GameObject.Find("SFX_1").GetComponent<AudioSource>().Play();
                    GameObject.Find("SFX_2").GetComponent<AudioSource>().Play();
                    break;
            }
        }
    }
}
