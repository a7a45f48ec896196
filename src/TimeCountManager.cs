using UnityEngine;

/// <summary>
/// Level timer from Time.time; the pause amount is subtracted from elapsed time.
/// </summary>
public class TimeCountManager {
    /***PRIVATE***/
    private float m_fStartTime;
    private float m_fPauseTime;
    /***PUBLIC***/
    public TimeCountManager() {}
    
    public float TimePassed {
        get {return Time.time - m_fStartTime - m_fPauseTime;}
    }
    
    public void Start() {
        m_fStartTime = Time.time;
    }
    public void Pause() {
        // Stores the moment of pausing, not a duration, and that value is subtracted in
        // TimePassed.
        m_fPauseTime = Time.time;
    }
    public void UnPause() {
        
    }
    public void Stop() {
        
    }
}
