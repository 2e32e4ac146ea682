using UnityEngine;

public class Help : MonoBehaviour
{
	// Use this for initialization
    void Start()
    {

    }

	// Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns from help to the Main scene.
    /// </summary>
    public void Exit()
    {
        Application.LoadLevel("Main");
    }
}
