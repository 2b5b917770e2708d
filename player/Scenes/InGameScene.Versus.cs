// The InGame scene's versus parts: the rival kicker, the versus top info, the pre-score banner and the result group.
using UnityEngine;
using static SceneKit;

public static partial class InGameScene
{
    static partial void BuildVersus(InGameManager m, GameObject ui, GameObject stadium)
    {
        // The player's swipe starts enabled (its inspector value): versus play never turns it on in code.
        m.playerController.kickController.isEnableController = true;
        // The rival gets its own goal object, but Kicker moves every goal object to (0, 0, 43.87),
        // so both kickers aim at the same goal.
        m.rivalPlayerController = Kicker("Rival", false, Obj("RivalGoalPosition", stadium).transform);
        m.victoryPlayerPos = Obj("VictoryPosition", stadium).transform;
        // The victory and defeat spots sit one unit to either side of the centre line, at z = 30.
        m.victoryPlayerPos.position = new Vector3(-1, 0, 30);
        m.defeatPlayerPos = Obj("DefeatPosition", stadium).transform;
        m.defeatPlayerPos.position = new Vector3(1, 0, 30);

        CareerTopInfoController info = m.topInfoController;
        GameObject multi = info.multiGameInfoGroup;
        // In the icon, flag, name and score arrays, index 0 is always P1 and index 1 is always P2.
        // All four are built under the Multi group that Hud created inactive.
        info.playerIcons = new[] { Add<UITexture>("P1/Icon", multi), Add<UITexture>("P2/Icon", multi) };
        info.playerFlagIcons = new[] { Add<UITexture>("P1/Flag", multi), Add<UITexture>("P2/Flag", multi) };
        info.playerNameLabels = new[] { Label("P1/Name", multi), Label("P2/Name", multi) };
        info.playerScoreLabels = new[] { Label("P1/Score", multi), Label("P2/Score", multi) };
        m.multiTopInfotopLeftAnchor = Add<UIAnchor>("MultiTopInfo/TopLeftAnchor", ui);
        m.multiTopInfotoptopRightAnchor = Add<UIAnchor>("MultiTopInfo/TopRightAnchor", ui);
        // The two Add calls above have just created MultiTopInfo, so this Find cannot return null.
        ui.transform.Find("MultiTopInfo").gameObject.AddComponent<MultiTopInfoController>();

        m.multiPreScoreObjectGroup = Obj("MultiPreScore", ui);
        GameObject pre = m.multiPreScoreObjectGroup;
        Label("LeftAnchor/P1_Name", pre);
        Label("RightAnchor/P2_Name", pre);
        Label("P1_ScoreLabel", pre);
        Label("P2_ScoreLabel", pre);
        // The banner's labels are built while it is active, and then the whole group is hidden.
        pre.SetActive(false);

        m.multiResultObjectGroup = Obj("MultiResultGroup", ui);
        // The result controller object starts inactive, while its parent MultiResultGroup stays
        // active.
        m.multiResultController = Add<MultiResultController>("MultiResultGroup/MultiResult", ui, false);
        GameObject r = m.multiResultController.gameObject;
        Label("TitleLabel", r);
        m.multiResultController.winnerLabel = Label("WinnerLabel", r);
        m.multiResultController.coinLabel = Label("CoinLabel", r);
        m.multiResultController.winnerFlagTexture = Add<UITexture>("WinnerFlag", r);
        // Back to the lobby's MULTI menu.
        Button("InfoGroup/GoToLobbyButton", r, m.singleResultController, "GoNewMultiMenu");
    }
}
