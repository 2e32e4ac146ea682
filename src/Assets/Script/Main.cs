/*
 * Runs the main menu. It keeps the app awake, shows the stored setting, plays one of three random
 * tracks, and turns menu buttons into scene loads. A selection button stores its choice for
 * CheckSound, plays a name clip, and loads the Icon scene once that clip stops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // A stored setting below 1 is reset to 1. Otherwise the UI Toggle whose object name is
        // that number is switched on.
        if (PlayerPrefs.GetInt("SettingSel", 1) < 1)
        {
            PlayerPrefs.SetInt("SettingSel", 1);
        }
        else
        {
            GameObject.Find("" + PlayerPrefs.GetInt("SettingSel", 1)).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
        }

        // The upper bound of the integer Range is exclusive, so the track is 1, 2 or 3.
        int NashidNum = Random.Range(1, 4);

        GameObject.Find("Nashid").GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/Anashid/" + NashidNum);
        GameObject.Find("Nashid").GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {

    }
    
    IEnumerator Wait()
    {
        yield return new WaitUntil(() => !GameObject.Find("Sowar_Names").GetComponent<AudioSource>().isPlaying);
        Application.LoadLevel("Icon");
    }

    public void Click()
    {
        if(GameObject.Find("Character-Window").transform.localPosition.y == 0)
        {
            return;
        }
        if (GetComponent<UnityEngine.UI.Image>().color.a != 1)
        {
            return;
        }
        // For example, a button named "X_1" stores 77, the first index of CheckSound's count list,
        // and plays clip "MB_1". Clicks are ignored while the settings window is open (y 0) or the
        // button is not fully opaque.
        string[] NameParts = this.name.Split(new char[] { '_' });
        int SooraSel = int.Parse(NameParts[1]);

        SooraSel = SooraSel + 76;

        PlayerPrefs.SetInt("SooraSel", SooraSel);

        GameObject.Find("Nashid").GetComponent<AudioSource>().volume = .2f;
        GameObject.Find("Sowar_Names").GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/Muhammad_Sowar_Names/MB_" + (SooraSel-76));
        GameObject.Find("Sowar_Names").GetComponent<AudioSource>().Play();

        StartCoroutine(Wait());
    }

    public void Exit()
    {
        if (GetComponent<UnityEngine.UI.Image>().color.a != 1)
        {
            return;
        }
        Application.Quit();
        
    }

    public void Help()
    {

        if (GetComponent<UnityEngine.UI.Image>().color.a != 1)
        {
            return;
        }
        Application.LoadLevel("Help");
    }

    public void Setting()
    {

        if (GetComponent<UnityEngine.UI.Image>().color.a != 1)
        {
            return;
        }
        if (GameObject.Find("Character-Window").transform.localPosition.y == 0)
        {
            return;
        }
        GameObject.Find("Character-Window").GetComponent<Animator>().SetTrigger("Show");
    }

    public void About()
    {

        if (GetComponent<UnityEngine.UI.Image>().color.a != 1)
        {
            return;
        }
        Application.LoadLevel("About");
    }

    /// <summary>
    /// The stored value picks what CheckSound.PlayAhmad does after the last segment: 1 for Main, 2
    /// for the next scene, 3 for the next scene and the next SooraSel.
    /// </summary>
    public void SettingChange(int SettingSel)
    {
        PlayerPrefs.SetInt("SettingSel", SettingSel);
    }

    
}
