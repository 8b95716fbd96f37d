// A stand-in for Unity's scene loading: the start registers each scene's builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Dictionary<string, Action> scenes = new();

    public static void LoadScene(string sceneName)
    {
        Engine.objects.Clear();
        Engine.invokes.Clear();
        Engine.started.Clear();
        scenes[sceneName]();
    }
}
