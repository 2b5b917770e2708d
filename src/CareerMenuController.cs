/*
 * Builds the career stage list by stacking one stage-group prefab per group entry of the game
 * database inside a scroll view, then scrolls so the group holding the player's current stage is
 * in view. Each group controller gets OnSelectedState as its callback, so tapping a stage opens
 * the selected-stage popup with the stars stored for that stage. ResetStageGroups hands the same
 * callback again to every group created here.
 */
using System.Collections.Generic;
using UnityEngine;

public class CareerMenuController : MonoBehaviour
{
    public UIScrollView scrollView;
    private float moveOffset;
    public SelectedStageController selectedStagePopup;

    /// <summary>
    /// Every instantiated group in creation order, kept so ResetStageGroups can reach them later.
    /// </summary>
    private List<GameObject> stageGroups = new List<GameObject>();
    public GameObject firstFlowGuide;

    // Use this for initialization
    void Start()
    {
        InitStageScrollView();
    }

    void OnEnable()
    {
    }

    private void InitStageScrollView()
    {
        GameObject stageGroup = Common.ResourceLoad("Prefabs/UI/StageGroup", FileType.prefab) as GameObject;
        for (int i = 0; i < GameDataBase.GetInstance().stageGroupDatase.Count; ++i)
        {
            GameObject scrollViewItem = UnityEngine.Object.Instantiate(stageGroup, scrollView.transform) as GameObject;
            scrollViewItem.transform.localScale = Vector3.one;
            scrollViewItem.transform.rotation = Quaternion.identity;
            // Groups are stacked downward 415 units apart: group 2 sits at y = -830.
            scrollViewItem.transform.localPosition = new Vector3(0, i * -415.0f, 0);
            scrollViewItem.GetComponent<StageGroupController>().Initialize(i, OnSelectedState);

            stageGroups.Add(scrollViewItem);

            scrollView.ResetPosition();
        }

        int currentStageIndex = 0;
        // When the stored index equals or exceeds the stage count, one is subtracted, so an index
        // exactly equal to the count points at the last stage.
        if (Common.mainUserInfo.currentStageIndex < GameDataBase.GetInstance().stageDatase.Count)
        {
            currentStageIndex = Common.mainUserInfo.currentStageIndex;
        }
        else
        {
            currentStageIndex = Common.mainUserInfo.currentStageIndex - 1;
        }

        // Integer division picks the group. For example, with 10 stages per group and stage index
        // 23, 23 / 10 = 2 and the offset is 1140.
        moveOffset = (currentStageIndex / Common.maxStageCountPerGroup) * 570.0f;

        // The clip offset and the transform move by the same amount in opposite directions, which
        // scrolls an NGUI panel's content while its clip region stays put on screen.
        Vector3 pos = scrollView.panel.clipOffset;
        pos.y -= moveOffset;
        scrollView.panel.clipOffset = pos;

        scrollView.transform.localPosition += new Vector3(0, moveOffset, 0);
        // At stage index 0 scrolling is turned off and the first-flow guide is shown; any other
        // index does the reverse.
        scrollView.enabled = Common.mainUserInfo.currentStageIndex == 0 ? false : true;
        firstFlowGuide.SetActive(Common.mainUserInfo.currentStageIndex == 0 ? true : false);
    }

    public void OnSelectedState(StageData selectedStageData)
    {
        // The star count is read from the user's stageStars at the stage's own index.
        selectedStagePopup.Open(selectedStageData, Common.mainUserInfo.stageStars[selectedStageData.index]);
    }

    public void ResetStageGroups()
    {
        for (int i = 0; i < stageGroups.Count; i++)
        {
            stageGroups[i].GetComponent<StageGroupController>().Reset(OnSelectedState);
        }
    }
}
