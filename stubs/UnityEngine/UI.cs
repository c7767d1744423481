// Stand-in for the Unity engine: UI widgets, pointer events, TextMesh Pro text and scene loading.
// The widgets only hold their values; the host builds each scene when it loads.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";

        public void SetText(string text)
        {
            this.text = text;
        }
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string[] buildScenes = new string[0];
        static Scene activeScene;

        // Raised once a scene is active; the host builds its objects here.
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(string sceneName) => Load(Array.IndexOf(buildScenes, sceneName));

        public static void LoadSceneAsync(int sceneBuildIndex) => Load(sceneBuildIndex);

        public static void UnloadScene(string sceneName)
        {
            if (sceneName == activeScene.name)
            {
                Host.ClearScene();
            }
        }

        // An index outside the build's scenes throws before the current scene is touched.
        static void Load(int index)
        {
            Scene scene = new Scene { name = buildScenes[index], buildIndex = index };
            Host.ClearScene();
            activeScene = scene;
            sceneLoaded?.Invoke(activeScene);
        }
    }
}
