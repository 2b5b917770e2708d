// The lobby's MULTI group as the scene asset holds it: the five versus tiers and the match-wait panel.
using UnityEngine;
using static SceneKit;

public static partial class LobbyScene
{
    static MultiMenuController BuildMulti(GameObject group)
    {
        MultiMenuController multi = group.AddComponent<MultiMenuController>();
        // There are five tiers. Each tier button calls OnStartMatch, and because no param is
        // given, the tier's own object is passed when the method takes a parameter.
        multi.multiButtons = new GameObject[5];
        for (int i = 0; i < multi.multiButtons.Length; i++)
        {
            GameObject tier = multi.multiButtons[i] = Button("Tiers/" + i, group, multi, "OnStartMatch");
            Label("RentalFeeLabel", tier);
            Label("EntryFeeLabel", tier);
            Label("PrizeLabel", tier);
            // Under UnLock, each tier has a label for the stage that unlocks it.
            Obj("UnLock", tier);
            Label("UnLock/UnLockStageLabel", tier);
        }

        GameObject wait = multi.matchWaitPanel = Obj("MatchWaitPanel", group);
        multi.waittingGroup = Obj("Waiting", wait);
        Label("Waiting/Label", wait, "Searching for a rival...");
        multi.cancelObject = Button("Cancel", wait, multi, "OnCancelMatch");
        // In the name, flag and icon arrays, index 0 is P1 and index 1 is P2.
        multi.playerNameLabels = new[] { Label("P1/Name", wait), Label("P2/Name", wait) };
        multi.playerFlags = new[] { Add<UITexture>("P1/Flag", wait), Add<UITexture>("P2/Flag", wait) };
        multi.playerIcons = new[] { Add<UITexture>("P1/Icon", wait), Add<UITexture>("P2/Icon", wait) };
        return multi;
    }
}
