// The MainLobby scene as its asset holds it.
using UnityEngine;
using static SceneKit;

public static partial class LobbyScene
{
    public static void Build()
    {
        Obj("UI Root (3D)");
    }
}
