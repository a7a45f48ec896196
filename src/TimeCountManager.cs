using UnityEngine;

/// <summary>
/// Level timer from Time.time; the paused spans are subtracted from elapsed time.
/// </summary>
public class TimeCountManager {
    /***PRIVATE***/
    private float m_fStartTime;
    private float m_fPauseTime;
    private float m_fPauseStartTime;
    private float m_fStopTime;
    private bool  m_bIsStopped;
    /***PUBLIC***/
    public TimeCountManager() {}
    
    public float TimePassed {
        get {return (m_bIsStopped ? m_fStopTime : Time.time) - m_fStartTime - m_fPauseTime;}
    }
    
    public void Start() {
        m_fStartTime = Time.time;
        m_fPauseTime = 0.0f;
        m_bIsStopped = false;
    }
    public void Pause() {
        // Keeps the moment of pausing; UnPause adds the paused span to m_fPauseTime.
        m_fPauseStartTime = Time.time;
    }
    public void UnPause() {
        m_fPauseTime += Time.time - m_fPauseStartTime;
    }
    public void Stop() {
        m_fStopTime = Time.time;
        m_bIsStopped = true;
    }
}
