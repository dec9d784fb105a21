/*
 * Debug overlay: Update counts frames and, once at least a second of wall-clock time has passed,
 * turns the count into FPS. OnGUI then draws that figure and the total allocated memory in
 * megabytes at fixed screen spots, using a 40-point style.
 */
using UnityEngine;
using System;

public class lookdraw : MonoBehaviour {

    /// <summary>
    /// 1048576 is 1024 × 1024, the number of bytes in a megabyte.
    /// </summary>
    public const float m_KBSize = 1048576f;

    private string str;
	void Start ()
	{

    }
	
	// Update is called once per frame
	void Update ()
	{
	    UpdateTick();
	}

    void OnGUI()
    {
        DrawFps();
    }
    void DrawFps()
    {
        // Above 50 FPS is green, above 40 is yellow, and anything else is red.
        if (mLastFps > 50)
            GUI.color = new Color(0, 1, 0);
        else if (mLastFps > 40)
            GUI.color = new Color(1, 1, 0);
        else
            GUI.color = new Color(1, 0, 0);

        GUIStyle gui = new GUIStyle();
        gui.normal.background = null;
        gui.normal.textColor = new Color(255.0f/255.0f, 0, 0);
        gui.fontSize = 40;
        GUI.Label(new Rect(40, 80, 64, 24), "fps: " + mLastFps,gui);

        int memory = SystemInfo.systemMemorySize;
        str = ((float)Profiler.GetTotalAllocatedMemory() / m_KBSize) + " MB";


        GUI.Label(new Rect(40, 130, 64, 24), "内存"+str, gui);
    }
    public static long TickToMilliSec(long tick)
    {
        return tick / System.TimeSpan.TicksPerMillisecond;
    }

    /// <summary>
    /// Static, so every instance shows the same last value.
    /// </summary>
    private static long mLastFps = 0;

    private long mFrameCount = 0;
    private long mLastFrameTime = 0;

    void UpdateTick()
    {
        mFrameCount++;
        {
            long now;
            
            DateTime t = DateTime.Now;
            now = TickToMilliSec(t.Ticks);

            // The first frame only records the start time.
            if (mLastFrameTime == 0)
                mLastFrameTime = TickToMilliSec(System.DateTime.Now.Ticks);
            if (now - mLastFrameTime >= 1000)
            {
                // Example: 120 frames over 2000 ms gives 120 / 2.0 = 60 FPS.
                mLastFps = (long)(mFrameCount * 1.0f / ((now - mLastFrameTime) / 1000.0f));
                mFrameCount = 0;
                mLastFrameTime = now;
            }
        }
    }
}
