using UnityEngine;

public class Icon_Page : MonoBehaviour
{
	// Use this for initialization
    void Start()
    {

    }

	// Update is called once per frame
    void Update()
    {

    }

    public void Click()
    {
        string[] AnosName = this.name.Split(new char[] { '_' });
        int asd = int.Parse(AnosName[1]);
        PlayerPrefs.SetInt("SceneSel", asd);
        Application.LoadLevel("Scene_" + AnosName[1]);
    }

    public void Exit()
    {
        Application.LoadLevel("Main");
    }
}
