// The Intro scene as its asset holds it: the intro manager, its UI and the consent panels.
using UnityEngine;
using static SceneKit;

public static class IntroScene
{
    public static void Build()
    {
        // The UI root and the IntroManager are separate root objects, and the manager holds a
        // reference to the root's UIRoot.
        GameObject root = Obj("UI Root (3D)");
        IntroManager intro = Add<IntroManager>("IntroManager");
        intro.uiRoot = root.AddComponent<UIRoot>();
        intro.topRightAnchor = Add<UIAnchor>("TopRightAnchor", root);
        // The version label shows Application.version.
        intro.versionLabel = Label("TopRightAnchor/VersionLabel", root, Application.version);
        intro.companyLogo = Obj("CompanyLogo", root);
        intro.introGruop = Obj("IntroGroup", root);
        Label("IntroGroup/Logo", root, "SOCCER");
        intro.applyTextDialog = Obj("IntroGroup/ApplyPrivate", root);
        // Each consent box is a button with a Selected marker child that starts hidden.
        Button("IntroGroup/ApplyPrivate/TopBox", root, intro, "OnApplyPrivateTop");
        intro.topSelected = Obj("IntroGroup/ApplyPrivate/TopBox/Selected", root, false);
        Button("IntroGroup/ApplyPrivate/BottomBox", root, intro, "OnApplyPrivateBottom");
        intro.bottomSelected = Obj("IntroGroup/ApplyPrivate/BottomBox/Selected", root, false);
        intro.loadingUI = Obj("Loading", root);
        Label("Loading/Label", root, "Loading...");
        intro.gdprController = Gdpr(root);
    }

    /// <summary>The consent panels (also part of the lobby's settings).</summary>
    public static GDPRController Gdpr(GameObject parent)
    {
        // GDPR is built under whatever parent is passed in, so the intro and the lobby settings
        // get the same panels.
        GDPRController gdpr = Add<GDPRController>("GDPR", parent);
        GameObject go = gdpr.gameObject;
        gdpr.debugLabel = Label("DebugLabel", go);
        gdpr.introGDPRCheckObject = Obj("IntroGDPRCheck", go);
        Label("IntroGDPRCheck/Desc", go, "We use your data to show ads and improve the game.");
        // The intro panel and the settings panel wire Agree and Disagree to the same two methods.
        Button("IntroGDPRCheck/Agree", go, gdpr, "OnAgrre");
        Button("IntroGDPRCheck/Disagree", go, gdpr, "OnDisagree");
        // Only the settings panel's Close is a button here; the intro panel's Close is a plain
        // object.
        gdpr.introCloseButton = Obj("IntroGDPRCheck/Close", go);
        gdpr.settingGDPRCheckObject = Obj("SettingGDPRCheck", go);
        Label("SettingGDPRCheck/Desc", go, "We use your data to show ads and improve the game.");
        Button("SettingGDPRCheck/Agree", go, gdpr, "OnAgrre");
        Button("SettingGDPRCheck/Disagree", go, gdpr, "OnDisagree");
        gdpr.settingCloseButton = Button("SettingGDPRCheck/Close", go, gdpr, "OnCloseSettingGDPRCheckObject");
        gdpr.settingGDPRAppCloseObject = Obj("SettingGDPRAppClose", go);
        Button("SettingGDPRAppClose/Quit", go, gdpr, "OnClickAppQuit");
        Button("SettingGDPRAppClose/Close", go, gdpr, "OnClickCloseAppQuit");
        // The GDPR loading overlay starts hidden, unlike the intro's own Loading object.
        gdpr.loadingUI = Obj("Loading", go, false);
        return gdpr;
    }
}
