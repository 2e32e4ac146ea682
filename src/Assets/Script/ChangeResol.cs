using UnityEngine;

public class ChangeResol : MonoBehaviour
{
	// Use this for initialization
    void Start()
    {

        float AxisWidth = Screen.currentResolution.width;
        float AxisHeight;

        // Calculate height to width ratio
        AxisHeight = ((float)(Screen.currentResolution.height) / (float)(Screen.currentResolution.width));

        if (AxisHeight < .5625f)
        {
            Screen.SetResolution(Screen.currentResolution.width, (int)(AxisWidth * (float).5625), true);
        }
    }

	// Update is called once per frame
    void Update()
    {

    }
}
