/*
 * Shows a message box cloned from a prefab and closes it when a button is pressed. CreateDialog
 * loads the prefab, clones it under "UI Root (3D)" and calls OpenDialog. OpenDialog sets the
 * texts, button visibility and callbacks. Confirm and cancel each run their stored callback, if
 * any, then destroy the dialog. AndroidBackKey picks between them by dialog type.
 */
using System;
using UnityEngine;


public class DialogController : MonoBehaviour
{
    public UILabel titleLabel;

    public UILabel contextLabel;

    private Action _confirmCallback;

    private Action _cancelCallback;

    public GameObject cancelButton;

    public GameObject confirmButton;

    public GameObject moreGameButton;

    public DialogController.DialogType dialogType;

    /// <summary>
    /// SIZE has no layout of its own: OpenDialog hides cancel for it, and the back key cancels it.
    /// </summary>
    public enum DialogType
    {
        CONFIRM,

        CONFIRM_CANCEL,

        SIZE
    }

    public static void CreateDialog(string title, string context, DialogController.DialogType dialogType, Action confirmCallback = null, Action cancelCallback = null, bool isExitGame = false, string buttonText = "", bool isFromIntro = false)
    {
        GameObject dialogObject = Common.ResourceLoad("Prefabs/UI/Dialog", FileType.prefab, true) as GameObject;
        GameObject root = GameObject.Find("UI Root (3D)");
        // The type is written on the loaded prefab before cloning so the copy carries it.
        // OpenDialog never sets this field, yet AndroidBackKey reads it.
        dialogObject.GetComponent<DialogController>().dialogType = dialogType;
        dialogObject = UnityEngine.Object.Instantiate<GameObject>(dialogObject, root.transform);
        dialogObject.GetComponent<DialogController>().OpenDialog(title, context, dialogType, confirmCallback, cancelCallback, isExitGame, buttonText, isFromIntro);
    }

    public void OpenDialog(string title, string context, DialogController.DialogType dialogType, Action confirmCallback = null, Action cancelCallback = null, bool isExitGame = false, string buttonText = "", bool isFromIntro = false)
    {
        if (isExitGame)
        {
            this.moreGameButton.SetActive(true);
        }
        else
        {
            this.moreGameButton.SetActive(false);
        }
        // Cancel appears only for CONFIRM_CANCEL; a CONFIRM dialog has just the confirm button.
        this.cancelButton.SetActive(dialogType == DialogController.DialogType.CONFIRM_CANCEL);
        this.titleLabel.text = title;
        this.contextLabel.text = context;
        this._confirmCallback = confirmCallback;
        this._cancelCallback = cancelCallback;
        // Intro dialogs replace both button captions with LocalStringDatabase strings; otherwise
        // the prefab captions stay.
        if (isFromIntro)
        {
            this.confirmButton.transform.Find("Label").GetComponent<UILabel>().text = LocalStringDatabase.GetString("SYSTEM_MSG_Confirm");
            this.cancelButton.transform.Find("Label").GetComponent<UILabel>().text = LocalStringDatabase.GetString("SYSTEM_MSG_Cancel");
        }
    }

    public void OnClickedConfirm()
    {
        if (this._confirmCallback != null)
        {
            // The callback runs before Destroy, and Unity applies Destroy at frame end, so the
            // callback can still reach this dialog.
            this._confirmCallback();
        }
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void OnClickedCancel()
    {
        if (this._cancelCallback != null)
        {
            this._cancelCallback();
        }
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void OnClickMoreGame()
    {
        // Without a lobby manager, the button does nothing and the dialog stays open.
        if (MainLobbyManager._instance != null)
        {
            MainLobbyManager._instance.OnClickMoreGame();
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    /// <summary>
    /// On a CONFIRM dialog with a callback, back confirms and closes the dialog; without one, it
    /// closes like cancel.
    /// </summary>
    public void AndroidBackKey()
    {
        // Two-button dialogs treat back as cancel.
        if (this.dialogType == DialogController.DialogType.CONFIRM_CANCEL)
        {
            SoundManager.Instance.PlaySFX("sys_back_button", 0f, false, 0f);
            this.OnClickedCancel();
        }
        else if (this.dialogType == DialogController.DialogType.CONFIRM)
        {
            if (this._confirmCallback != null)
            {
                SoundManager.Instance.PlaySFX("sys_button", 0f, false, 0f);
                this.OnClickedConfirm();
            }
            else
            {
                SoundManager.Instance.PlaySFX("sys_back_button", 0f, false, 0f);
                this.OnClickedCancel();
            }
        }
        else
        {
            // Any other type, such as SIZE, also closes through cancel.
            SoundManager.Instance.PlaySFX("sys_back_button", 0f, false, 0f);
            this.OnClickedCancel();
        }
    }
}
