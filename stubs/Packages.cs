// Stand-in for Unity's packages: UnityEngine.UI, UnityEngine.SceneManagement, TextMesh Pro and the
// Standard Assets, only the members that the scripts in src/ call.
using System;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        public class OnChangeEvent
        {
            event Action<string> listeners;

            public void AddListener(Action<string> call) => listeners += call;
            internal void Invoke(string value) => listeners?.Invoke(value);
        }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string m_Text = "";

        public string text
        {
            get => m_Text;
            set
            {
                if (value == m_Text)
                    return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // There are no scene files: the name of the scene last loaded, for the host to read.
        public static string loadedScene { get; private set; }

        // Leaves the scene: its objects are destroyed.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in Engine.objects.ToList())
                Object.Destroy(go);
            loadedScene = sceneName;
            Debug.Log("Loaded scene " + sceneName);
        }
    }
}

namespace TMPro
{
    public enum TextAlignmentOptions { Center }

    public class TextMeshPro : MonoBehaviour
    {
        public TextAlignmentOptions alignment;
        public float fontSize;
        public string text;
        public Color color;
    }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonUserControl : MonoBehaviour { }
}

namespace UnityStandardAssets.Characters.FirstPerson { }

namespace UnityStandardAssets.Cameras { }

namespace UnityStandardAssets.CrossPlatformInput.PlatformSpecific { }
