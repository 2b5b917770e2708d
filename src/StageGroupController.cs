// The game's stage group in the career list: its name, flag and stage buttons.
using System;
using UnityEngine;

public class StageGroupController : MonoBehaviour
{
    public UILabel groupNameLabel;
    public UITexture flagTexture;
    /// <summary>One button per stage of the group (Common.maxStageCountPerGroup).</summary>
    public StageButtonController[] stageButtons;
    int groupIndex;

    public void Initialize(int groupIndex, Action<StageData> onStageSelected)
    {
        this.groupIndex = groupIndex;
        GameDataBase data = GameDataBase.GetInstance();
        StageGroupData group = data.stageGroupDatase[groupIndex];
        if (groupNameLabel != null)
            groupNameLabel.text = group.groupName;
        if (flagTexture != null)
            flagTexture.mainTexture = Common.ResourceLoad("Graphics/Texture/WorldFlags/" + group.flagName, FileType.prefab, true) as Texture;

        for (int i = 0; i < stageButtons.Length; i++)
        {
            StageData stage;
            bool exists = data.stageDatase.TryGetValue(groupIndex * Common.maxStageCountPerGroup + i, out stage);
            stageButtons[i].gameObject.SetActive(exists);
            if (!exists)
                continue;
            stageButtons[i].name = "Stage" + (stage.index + 1);
            stageButtons[i].Initialize(stage, false);
        }
        Reset(onStageSelected);
    }

    /// <summary>Refreshes every button from the player's progress; only stages up to the current one open.</summary>
    public void Reset(Action<StageData> onStageSelected)
    {
        for (int i = 0; i < stageButtons.Length; i++)
        {
            StageButtonController button = stageButtons[i];
            if (!button.gameObject.activeSelf)
                continue;
            bool open = groupIndex * Common.maxStageCountPerGroup + i <= Common.mainUserInfo.currentStageIndex;
            button.clickedCallFunction = open ? onStageSelected : null;
            button.Reset();
        }
    }
}
