/*
 * Replays a demo ball run along the iTween path SlowKickPath on unscaled time, so it keeps going
 * while the game is paused: every 2.8 seconds the ball jumps back to the first path node and a new
 * 2-second linear tween starts.
 */
using UnityEngine;

public class HelpBallTweenController : MonoBehaviour
{     
    private const float ANI_TIME = 2f;
    private const float ANI_GAP_TIME = 0.8f;

    private Vector3 oriPosition;
    private float startTime;

    void OnEnable()
    {
        iTweenPath path = gameObject.transform.GetComponent<iTweenPath>();
        if (path == null)
        {
            return;
        }

        oriPosition = path.nodes[0];
        // Backdating by 2.2 seconds makes the first run start 0.6 seconds after enabling instead
        // of after a full cycle.
        startTime = Time.unscaledTime - 2.2f;
        gameObject.transform.position = oriPosition;        
    }

    void Update()
    {
        if (startTime + (ANI_TIME + ANI_GAP_TIME) < Time.unscaledTime)
        {
            OnRestartAni();
            startTime = Time.unscaledTime;
        }
    }

    private void OnRestartAni()
    {
        // The previous tween is removed first so two tweens never drive the position at once.
        iTween tween = gameObject.GetComponent<iTween>();
        if (null != tween)
            Destroy(tween);

        gameObject.transform.position = oriPosition;
        iTween.MoveTo(gameObject,
            iTween.Hash(  "path", iTweenPath.GetPath("SlowKickPath")
                        , "time", ANI_TIME
                        , "easetype", iTween.EaseType.linear
                        , "ignoretimescale", true
                        , "oncomplete", "OnEndAni"
                        )
            );
    }
}
