// The game's language picker button: shows its language and reports it when clicked.
using UnityEngine;

public class LanguageTypeSelectButton : MonoBehaviour
{
    public UILabel languageLabel;
    public string languageType;
    GameObject target;
    string callbackName;

    /// <summary>
    /// Until this runs, target is null and OnClick does nothing. It renames the object after the
    /// language; "English" reads the key UI_LanguageType_English.
    /// </summary>
    public void SetData(string languageType, GameObject target, string callbackName)
    {
        this.languageType = languageType;
        this.target = target;
        this.callbackName = callbackName;
        name = languageType;
        if (languageLabel != null)
            languageLabel.text = StringDatabase.GetString("UI_LanguageType_" + languageType);
    }

    /// <summary>
    /// Sends the language string as the callback's parameter.
    /// </summary>
    public void OnClick()
    {
        if (target != null)
            target.SendMessage(callbackName, languageType, SendMessageOptions.DontRequireReceiver);
    }
}
