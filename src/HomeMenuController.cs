/*
 * Runs a home menu that hides its help dialog on load, redraws an ability graph from the main
 * user's three ability values on each enable, and pages a help dialog from its first group to its
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeMenuController : MonoBehaviour
{
    private void Awake()
    {
        helpDialog.SetActive(false);
    }
    private void OnEnable()
    {
        // Running on every enable keeps the graph current whenever the menu is shown again.
        abilityGraph.SetLineGraph(
            Common.mainUserInfo.powerAbility,
            Common.mainUserInfo.curvedAbility,
            Common.mainUserInfo.accuracyAbility);
    }

    public AbilityInfoController abilityGraph;
    public GameObject helpDialog;

    public GameObject[] helpTutoGroups;
    public GameObject nextButton;

    public void ClickedOpenHelpDialog()
    {
        UIHelper.ResetForwardTweener(helpDialog, true);
        for(int i=0; i<helpTutoGroups.Length; i++)
        {
            helpTutoGroups[i].SetActive(false);
        }
        // Everything is hidden first, so only page one shows; an empty array throws here.
        helpTutoGroups[0].SetActive(true);
        nextButton.SetActive(true);
        helpDialog.SetActive(true);
    }
    public void ClickedNextHelpButton()
    {
        for (int i = 0; i < helpTutoGroups.Length; i++)
        {
            helpTutoGroups[i].SetActive(false);
        }
        nextButton.SetActive(false);
        // Needs at least two groups; any beyond index 1 stay hidden, and the next button is
        // removed for good.
        helpTutoGroups[1].SetActive(true);
    }
    public void ClickedCloseHelpDialog()
    {
        helpDialog.SetActive(false);
    }
}
