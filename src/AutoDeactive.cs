/*
 * Each time the object is enabled, schedules its deactivation after delayTime seconds; zero skips
 * it.
 */
using UnityEngine;

public class AutoDeactive : MonoBehaviour {

    public float delayTime;

    void OnEnable() {

        // delayTime이 0이면 비활성화 하지 않음.
        if (delayTime == 0)
            return;

        Invoke("OnDeactive", delayTime);
    }

    void OnDeactive() {
        gameObject.SetActive(false);
    }
}
