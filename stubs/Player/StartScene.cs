// Stand-in for the Unity player: builds the start scene's objects in code (scenes are not in the repo) and runs frames.
using UnityEngine;

public static class StartScene
{
    // The objects the start scene holds: "UI Root" with the UI camera, the scene and curtain cameras, and UI_GameStart.
    public static GameObject Load()
    {
        var root = new GameObject("UI Root");
        root.layer = 5;
        foreach (var name in new[] { "Camera", "SceneCamera", "CurtainCamera" })
        {
            var cam = new GameObject(name);
            cam.transform.SetParent(root.transform, false);
            cam.AddComponent<Camera>();
        }
        var start = new GameObject("GameStart");
        start.AddComponent<UI_GameStart>();
        return root;
    }
}
