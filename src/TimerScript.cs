/*
 * Shows an eight-second countdown as seconds:milliseconds, refreshed five times a second by a
 * repeating invoke rather than every frame. ResetTimer restores eight seconds and StartTimer
 * resumes counting, so a fresh run needs both.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour
{

    public GameObject TimerText;
    private Text timerTextMesh;

    /// <summary>
    /// Static, so it is shared by every TimerScript, and stopping one stops all.
    /// </summary>
    public static bool isRunning = false;
    private bool wasRunningLastUpdate = false;
    private float _timeLastUpdate;
    public bool timeOut;

    public float _elapsedSeconds = 8f;

    // Use this for initialization
    void Start()
    {
        timerTextMesh = TimerText.GetComponent<Text>();
        // Invoked by name, so renaming updateTextMesh silently stops the countdown.
        InvokeRepeating("updateTextMesh", 0f, 0.2f);
        timerTextMesh.enabled = false;
    }

    public void StartTimer()
    {
        isRunning = true;
        timeOut = false;
        timerTextMesh.enabled = true;
    }

    public void ResetTimer()
    {
        _elapsedSeconds = 8f;
        timerTextMesh.enabled = false;
    }

    public void StopTimer()
    {
        isRunning = false;
        timeOut = true;
        _elapsedSeconds = 0f;
        timerTextMesh.text = "0:000";
    }

    void updateTextMesh()
    {
        if (!isRunning)
        {
            wasRunningLastUpdate = false;
            return;
        }

        // Skips subtraction on the first tick after a start, so the time spent stopped is not
        // counted.
        if (wasRunningLastUpdate)
        {
            float elapsedTickSeconds = Time.time - _timeLastUpdate;
            _elapsedSeconds -= elapsedTickSeconds;
        }

        TimeSpan t = TimeSpan.FromSeconds(_elapsedSeconds);
        timerTextMesh.text = string.Format("{0:D1}:{1:D3}", t.Seconds, t.Milliseconds);

        _timeLastUpdate = Time.time;
        wasRunningLastUpdate = true;

        // The threshold is just under the 0.2 s tick, so 0.15 s left stops the timer now and shows
        // 0:000 instead of ticking below zero.
        if (_elapsedSeconds < 0.199)
        {
            _elapsedSeconds = 0;
            StopTimer();

        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
