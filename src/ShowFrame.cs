using UnityEngine;

public class ShowFrame : MonoBehaviour {

    private float updateInterval = 0.5f;

    private float accum = 0.0f; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    private string m_str = string.Empty;

    public bool showWating = false;

// Use this for initialization
    void Start()
    {
        timeleft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds this frame's rate, scaled by timeScale. For example, 30 frames of 1/60 s at
        // timeScale 1 give accum 1800, which is shown as 60.00.
        accum += (Time.timeScale / Time.deltaTime);
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            m_str = "" + (accum / frames).ToString("f2");
            // Starts a new half-second window, so each figure shown averages only that window.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }

        if (showWating && frames == 0)
        {
            m_str += " Wating for other player ! ";
        }

    }

    void OnGUI()
    {
        GUI.Label(new Rect(50, 50 , 200, 21), m_str);
    }
}
