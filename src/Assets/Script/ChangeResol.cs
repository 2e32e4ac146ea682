using UnityEngine;

public class ChangeResol : MonoBehaviour
{
	// Use this for initialization
    void Start()
    {

        float AxisWidth = Screen.currentResolution.width;

        // Calculate height to width ratio
        float HeightToWidth = (float)Screen.currentResolution.height / Screen.currentResolution.width;

        // Screens narrower than 16:9 get their height raised to width * 0.5625, e.g. 2560x1080
        // becomes 2560x1440.
        if (HeightToWidth < .5625f)
        {
            Screen.SetResolution(Screen.currentResolution.width, (int)(AxisWidth * .5625f), true);
        }
    }

	// Update is called once per frame
    void Update()
    {

    }
}
