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
        // The name must be "X_N". N is saved as SceneSel, and Scene_N is loaded.
        string[] NameParts = this.name.Split(new char[] { '_' });
        int SceneSel = int.Parse(NameParts[1]);
        PlayerPrefs.SetInt("SceneSel", SceneSel);
        Application.LoadLevel("Scene_" + NameParts[1]);
    }

    public void Exit()
    {
        Application.LoadLevel("Main");
    }
}
