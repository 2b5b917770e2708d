/*
 * Drives the banner's texture offset so the ads scroll sideways and cut between vertical slots.
 * Awake picks the renderer material whose name contains "ADS_02" and starts a self-rescheduling
 * cycle that picks a random slot every changeBannerPeriod seconds. OnGoalBanner interrupts that
 * cycle: it jumps to the -0.9 row, scrolls faster, then hands over to OnRecoveryBanner, which
 * restores the saved row and resumes the normal cycle two seconds later. Update eases toward
 * whichever target these timers last set.
 */
using UnityEngine;

public class StadiumBannerController : MonoBehaviour
{
    Material bannerMaterial;
    public float bannerChangeSpeed = 10f;
    public float changeBannerPeriod = 10f;
    public float bannerFlowSpeed = 0.1f;
    public float goalBannerFlowSpeed = 0.3f;
    float currentChangeSpeed = 0f;
    float currentFlowSpeed = 0f;
    float currentOffsetY = 0;
    
    private void Awake()
    {
        var materials = GetComponent<MeshRenderer>().materials;
        for (int i = 0; i < materials.Length; i++)
        {
            if (materials[i].name.Contains("ADS_02"))
            {
                bannerMaterial = materials[i];
                break;
            }
        }
        currentChangeSpeed = bannerChangeSpeed;
        currentFlowSpeed = bannerFlowSpeed;
        currentOffsetY = GetBannerRandomValue();
        OnChangeBanner();
    }

    float GetBannerRandomValue()
    {
        // Dividing the integer by 10 keeps every target on a tenth step of the texture.
        return Random.Range(0, -9) / 10f;
    }

    public void OnChangeBanner()
    {
        currentOffsetY = GetBannerRandomValue();
        // Values between 0 and -0.9 pass through unchanged, while exactly -0.9 wraps to 0.
        currentOffsetY %= -0.9f;//because of banner texture
        currentFlowSpeed = bannerFlowSpeed;
        currentChangeSpeed = bannerChangeSpeed;
        // Cancelling first leaves at most one pending OnChangeBanner, even when the method is
        // called from outside.
        CancelInvoke("OnChangeBanner");
        Invoke("OnChangeBanner", changeBannerPeriod);
    }

    //called when banner return to it's normal
    void OnRecoveryBanner()
    {
        currentOffsetY = beforeCurrentOffectY;
        currentFlowSpeed = bannerFlowSpeed;
        // Ten times the speed makes the easing in Update all but instant.
        currentChangeSpeed = bannerChangeSpeed * 10f;
        CancelInvoke("OnChangeBanner");
        Invoke("OnChangeBanner", 2f);
    }

    float beforeCurrentOffectY;
    //called when it's goal
    public void OnGoalBanner()
    {
        // Saved so OnRecoveryBanner can restore the row that was showing before the goal.
        beforeCurrentOffectY = currentOffsetY;
        currentOffsetY = -0.9f;
        currentFlowSpeed = goalBannerFlowSpeed;
        currentChangeSpeed = bannerChangeSpeed * 10f;
        CancelInvoke("OnChangeBanner");
        // A second goal inside the 2.5 s window restarts the recovery timer.
        CancelInvoke("OnRecoveryBanner");
        Invoke("OnRecoveryBanner", 2.5f);
    }

    // Update is called once per frame
    void Update()
    {
        // This relies on the material found in Awake.
        Vector2 offset = bannerMaterial.GetTextureOffset("_MainTex");
        // At 60 fps with speed 10, t is about 0.17, so y covers a sixth of the gap per frame; at
        // speed 100, t clamps to 1 and y jumps.
        offset.y = Mathf.Lerp(offset.y, currentOffsetY, Time.deltaTime * currentChangeSpeed);
        offset.x = offset.x + Time.deltaTime * currentFlowSpeed;
        bannerMaterial.SetTextureOffset("_MainTex", offset);
    }
}
