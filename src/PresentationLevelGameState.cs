/*
 * Level intro sequence. The camera starts 10 units above "EndPoint", then visits each
 * "middle_point"-tagged position (in the order FindGameObjectsWithTag returns them) and finally
 * "StartCameraPoint". Meanwhile the protagonist walks to "StartPoint". Once the waypoints are used
 * up and the protagonist has arrived, the camera eases to the DefaultInGameCamera's
 * OriginalPosition. After all three flags are set, UpdateState sends GPM_ENDLEVELPRESENTATION.
 * InitState must run first, because it builds every scene reference used here.
 */
using UnityEngine;
using System.Collections;

public class PresentationLevelGameState : IGameState {
    /***PRIVATE***/
    private float   m_fSpeed = 2.0f;

    private Camera  m_cMainCamera;
    //View port
    private Vector3 m_vTargetStart;
    private Vector3 m_vTargetProtagonist;
    private Vector3 m_vTargetEnd;
    private Vector3 m_vCurrentCameraPosition;
    private Vector3 m_vPlayCameraPosition;
    //Transition
    private float   m_fCameraYSpeed;
    private float   m_fCameraXSpeed;
    private float   m_fCameraZSpeed;
    /// <summary>
    /// Horizontal (x,z) distance below which the camera moves on to the next waypoint.
    /// </summary>
    private float   m_fMinDistance;
    /// <summary>
    /// Multiplies the slerped height; at 1.0 it leaves the height unchanged.
    /// </summary>
    private float   m_fYHeight;
    //Protagonist
    private GameObject  m_goProtagonist;
    private GameObject  m_goProtagonistAn;
    private Vector3     m_vDirection;
    private bool        m_bCameraTransitionEnded;
    private bool        m_bPlayerTransitionEnded;
    private bool        m_bCameraPlayPositionEnded;
    //
    private ArrayList   m_aTargets;

    private GameplayStatus  m_cGameplayStatus;

    /***PUBLIC***/
    public PresentationLevelGameState() {
        m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_PRESENTATIONLEVEL;
        m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
    }
    //IGameState
    public override void        InitState(StateArgment iArgment) {
        Utils.Log("PresentationLevelGameState::Init()");
        //Camera
        m_cMainCamera = Camera.main;
        m_aTargets = new ArrayList();
        foreach (GameObject goMiddlePoint in GameObject.FindGameObjectsWithTag("middle_point")) {
            m_aTargets.Add(goMiddlePoint.transform.position);
        }
        m_aTargets.Add(GameObject.Find("StartCameraPoint").transform.position);
        // Loads the first waypoint into m_vTargetStart. With no middle points, that waypoint is
        // StartCameraPoint and the list is left empty.
        checkNewCameraPoint();
        
        m_vTargetProtagonist = GameObject.Find("StartPoint").transform.position;
        m_vTargetEnd = GameObject.Find("EndPoint").transform.position;
        m_vPlayCameraPosition = Camera.main.GetComponent<DefaultInGameCamera>().OriginalPosition;
        m_vCurrentCameraPosition = m_vTargetEnd;
        // The camera begins directly above EndPoint at height 10.
        m_vCurrentCameraPosition.y = 10.0f;
        m_cMainCamera.transform.position = m_vCurrentCameraPosition;
        m_fCameraYSpeed = 0.5f;
        m_fCameraXSpeed = 1.0f;
        m_fCameraZSpeed = 1.0f;
        m_fMinDistance = 2.0f;
        m_fYHeight = 1.0f;
        m_bIsStatusEnded = false;
        m_bCameraPlayPositionEnded = false;
        //Protagonist
        m_goProtagonist = GameObject.Find("Protagonist");
        // The direction is fixed at entry and flattened to the ground plane, so the walk is a
        // straight line from the starting spot.
        m_vDirection = m_vTargetProtagonist - m_goProtagonist.transform.position;
        m_vDirection.y = 0.0f;
        m_vDirection.Normalize();
        m_goProtagonistAn = m_goProtagonist.transform.Find("PALADINO").gameObject;
    }
    public override void        UpdateState() {
        if (!m_bIsStatusEnded) {
            //View port adjust
            if (!m_bCameraTransitionEnded) {
                // x and z ease separately toward the waypoint, each covering deltaTime times its
                // speed of the remaining gap per frame.
                m_vCurrentCameraPosition.x = Mathf.Lerp(m_vCurrentCameraPosition.x, m_vTargetStart.x, Time.deltaTime * m_fCameraXSpeed);
                m_vCurrentCameraPosition.z = Mathf.Lerp(m_vCurrentCameraPosition.z, m_vTargetStart.z, Time.deltaTime * m_fCameraZSpeed);
                // Height takes the y of a spherical interpolation between the two full positions,
                // scaled by m_fYHeight, so it does not follow the same straight easing as x and z.
                m_vCurrentCameraPosition.y = Vector3.Slerp(m_vCurrentCameraPosition, m_vTargetStart, Time.deltaTime * m_fCameraYSpeed).y * m_fYHeight;
                m_cMainCamera.transform.position = m_vCurrentCameraPosition;
                float fDistance = Mathf.Sqrt((m_vCurrentCameraPosition.x - m_vTargetStart.x) * (m_vCurrentCameraPosition.x - m_vTargetStart.x) +
                                             (m_vCurrentCameraPosition.z - m_vTargetStart.z) * (m_vCurrentCameraPosition.z - m_vTargetStart.z));
                // The order matters: checkNewCameraPoint runs only once the camera is within 2
                // units. It either loads the next waypoint and returns false, or returns true when
                // the queue is empty. For example, with two middle points plus StartCameraPoint,
                // the transition ends only after reaching StartCameraPoint, the third target.
                if (fDistance < m_fMinDistance && checkNewCameraPoint())
                    m_bCameraTransitionEnded = true;
            } else if (!m_bCameraPlayPositionEnded && m_bPlayerTransitionEnded) {
                // Eases three times deltaTime of the gap per frame and stops within 0.01 units,
                // measured in x and z only.
                m_vCurrentCameraPosition = Vector3.Lerp(m_vCurrentCameraPosition, m_vPlayCameraPosition, Time.deltaTime * 3.0f);
                m_cMainCamera.transform.position = m_vCurrentCameraPosition;
                float fDistance = Mathf.Sqrt((m_vCurrentCameraPosition.x - m_vPlayCameraPosition.x) * (m_vCurrentCameraPosition.x - m_vPlayCameraPosition.x) +
                                             (m_vCurrentCameraPosition.z - m_vPlayCameraPosition.z) * (m_vCurrentCameraPosition.z - m_vPlayCameraPosition.z));
                if (fDistance < 0.01f)
                    m_bCameraPlayPositionEnded = true;
            } 
            // The walk runs on every update, whichever camera branch is active.
            PerformProtagonistWalking();
        } else {
            // Reached on updates after the check below sets m_bIsStatusEnded, and sent again on
            // each such update.
            m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION, null);
        }
        //Verify if the everything is arrived
        if (m_bCameraTransitionEnded && m_bPlayerTransitionEnded && m_bCameraPlayPositionEnded) {
            m_bIsStatusEnded = true;
        }
    }
    /// <summary>
    /// Moves the protagonist until it is within 2 units of StartPoint, then idles. The arrival
    /// branch runs on every later call too, refreshing the play camera position each time.
    /// </summary>
    private void PerformProtagonistWalking() {
        if (Vector3.Distance(m_goProtagonist.transform.position, m_vTargetProtagonist) > 2.0f) {
            m_goProtagonist.transform.position += m_vDirection * m_fSpeed * Time.deltaTime;
            m_goProtagonist.transform.forward = m_vDirection;
            m_goProtagonistAn.GetComponent<Animation>().CrossFade("sneak");
        } else {
            m_goProtagonistAn.GetComponent<Animation>().CrossFade("idle_statico");
            
            // Read again on arrival, so the camera heads for the current OriginalPosition rather
            // than only the value captured in InitState.
            m_vPlayCameraPosition = Camera.main.GetComponent<DefaultInGameCamera>().OriginalPosition;
            m_bPlayerTransitionEnded = true;
        }
    }
    public override void        UpdateGUIState() {}
    public override void        DeInitState() {
        Utils.Log("PresentationLevelGameState::DeInit()");
    }

    /// <summary>
    /// Pops the next waypoint into m_vTargetStart and returns false, or returns true without
    /// changing the target when the queue is empty. It is public, and each call that returns false
    /// uses up one waypoint.
    /// </summary>
    public bool                checkNewCameraPoint() {
        if (m_aTargets.Count > 0) {
            m_vTargetStart = (Vector3)m_aTargets[0];
            m_aTargets.RemoveAt(0);
            return false;
        }
        return true;
    }
}
