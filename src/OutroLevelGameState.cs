/*
 * End-of-level sequence run in two phases from UpdateState. First, the camera's x rotation
 * decreases while it eases toward a point 5 units below "EndPoint", until it is close along z.
 * Then the protagonist walks on the ground plane to "EndAnimationPoint". When both phases are
 * done, it sends GPM_OUTROLEVELENDED to GameplayStatus once. InitState must run before
 * UpdateState, because it finds the camera, the scene points and the protagonist's "PALADINO"
 * child that the update uses.
 */
using UnityEngine;

public class OutroLevelGameState : IGameState {
    /// <summary>
    /// Walk speed in units per second during the second phase.
    /// </summary>
    private float       m_fSpeed = 2.0f;
    /// <summary>
    /// The zoom phase ends once the camera is within 1.3 times this value along z, which is 4.55
    /// units.
    /// </summary>
    private float       m_fDistance = 3.5f;

    private Vector3     m_vTarget;
    private Vector3     m_vCurrentCameraPosition;
    private Vector3     m_vEndAnimationPoint;
    private Vector3     m_vDirection;
    private Camera      m_cMainCamera;
    private GameObject  m_goProtagonist;
    private GameObject  m_goProtagonistAn;
    private float       m_RotatioX;
    private bool        m_bZooming;
    private bool        m_bAnimation;

    private GameplayStatus  m_cGameplayStatus;

    /***PUBLIC***/
    public OutroLevelGameState() {
        m_enStatusID = GameplayStatus.GAMEPLAYSTATUS.GMS_OUTROLEVEL;
        m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
    }
    //IGameState
    public override void    InitState(StateArgment iArgment) {
        Utils.Log("OutroLevelGameState::Init()");
        m_cMainCamera = Camera.main;
        m_vTarget = GameObject.Find("EndPoint").transform.position;
        // The target is lowered by 5 units: for example, an EndPoint at y=2 gives a target y of
        // -3.
        m_vTarget.y -= 5.0f;
        m_vCurrentCameraPosition = Camera.main.transform.position;
        m_vEndAnimationPoint = GameObject.Find("EndAnimationPoint").transform.position;
        m_goProtagonist = GameObject.Find("Protagonist");
        m_vDirection = m_vEndAnimationPoint - m_goProtagonist.transform.position;
        // Zeroing y before normalizing keeps the walk horizontal, so a height difference neither
        // tilts the protagonist nor slows its horizontal speed.
        m_vDirection.y = 0.0f;
        m_vDirection.Normalize();
        m_goProtagonistAn = m_goProtagonist.transform.Find("PALADINO").gameObject;

        m_RotatioX = m_cMainCamera.transform.eulerAngles.x;

        MusicManager.PlayStaticSound(MusicManager.SOUNDEFFECTLIST.LEVELENDED);
        BannerAdsManager.ShowBanner(true, false);
    }
    public override void    UpdateState() {
        if (!m_bIsStatusEnded) {
            //View port adjust
            if (!m_bZooming) {
                //Zoom on player
                m_goProtagonistAn.GetComponent<Animation>().CrossFade("idle_statico");
                // The x rotation keeps dropping by 9 degrees per second for as long as the zoom
                // phase lasts.
                m_RotatioX -= Time.deltaTime * 9.0f;
                // Lerping from the current position with t = 0.4*deltaTime covers a fraction of
                // the remaining gap each frame, so the camera slows as it nears the target and
                // need not reach it. The z check below ends the phase instead.
                m_vCurrentCameraPosition = Vector3.Lerp(m_vCurrentCameraPosition, m_vTarget, Time.deltaTime * 0.4f);
                m_cMainCamera.transform.eulerAngles = new Vector3(m_RotatioX, m_cMainCamera.transform.eulerAngles.y, m_cMainCamera.transform.eulerAngles.z);
                m_cMainCamera.transform.position = m_vCurrentCameraPosition;

                // The distance is signed, not absolute. The phase ends as soon as target z minus
                // camera z drops below 4.55, so a camera already past the target in z ends it at
                // once.
                float fDistance = m_vTarget.z - m_vCurrentCameraPosition.z;
                if (fDistance < m_fDistance * 1.3f)
                    m_bZooming = true;
            }  else if (!m_bAnimation) {
                // The walk stops within 1 unit of the end point, advancing speed*deltaTime, or 2
                // units per second.
                if (Vector3.Distance(m_goProtagonist.transform.position, m_vEndAnimationPoint) > 1.0f) {
                    m_goProtagonist.transform.position += m_vDirection * m_fSpeed * Time.deltaTime;
                    m_goProtagonist.transform.forward = m_vDirection;
                    m_goProtagonistAn.GetComponent<Animation>().CrossFade("sneak");
                } else {
                    m_goProtagonistAn.GetComponent<Animation>().CrossFade("idle_statico");
                    m_bAnimation = true;
                }
            }
            //Verify if the everything is arrived
            if (m_bAnimation && m_bZooming) {
                // The flag is set first so the message is not sent again on later updates.
                m_bIsStatusEnded = true;
                m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_OUTROLEVELENDED, null);
            }
        }
    }
    public override void    UpdateGUIState() {}
    public override void    DeInitState() {
        BannerAdsManager.ShowBanner(false, false);
        Utils.Log("OutroLevelGameState::DeInit()");
    }
}
