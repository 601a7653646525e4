using UnityEngine;

namespace App
{
    // Unity's part of loading: the scenes registered by name, and the first one loaded.
    public static class Scenes
    {
        public static void Register()
        {
            Host.RegisterScene("StartScene", StartSceneBuilder.Build);
            Host.RegisterScene("GameScene", GameSceneBuilder.Build);
        }

        public static void Start(string scene = "StartScene")
        {
            Register();
            Host.LoadScene(scene);
        }
    }
}
