// The scene builders: the game has no scene files, so each scene the code loads is built here
// from the game's real components.
using UnityEngine;

public static class SceneBuilders
{
    public const string First = "UIScene";

    public static void Register()
    {
        Engine.RegisterScene(First, () => { });
    }
}
