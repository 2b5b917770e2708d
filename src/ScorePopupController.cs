/*
 * Shows a score and an optional colored title above a world position, and destroys itself two
 * seconds after Show.
 */
using UnityEngine;

public class ScorePopupController : MonoBehaviour
{
    public UILabel socreLabel;
    public UILabel titleLabel;
    public GameObject effect;


    private Vector3 pivotPos;

    void Awake()
    {
    }

    public void Show(int score, Vector3 position, Color titleColor, string titleStr = "")
    {
        socreLabel.text = score.ToString();
        titleLabel.color = titleColor;
        titleLabel.text = titleStr.ToString();
        // The effect object is shown only when a title is given.
        effect.SetActive(titleLabel.text.Length > 0);

        pivotPos = position;
        GameObject.Destroy(gameObject, 2f);
    }	

    void Update()
    {
        // Each frame, projects the stored world point through the main camera to the screen, then
        // back out through the UI camera, and lifts the result 130 local units.
        Vector3 pos = InGameManager.Instance.mainCamera.WorldToScreenPoint(pivotPos);
        pos = InGameManager.Instance.uiCamera.ScreenToWorldPoint(pos);
        pos.z = 0;
        gameObject.transform.position = pos;
        gameObject.transform.localPosition += new Vector3(0, 130, 0);
    }
}
