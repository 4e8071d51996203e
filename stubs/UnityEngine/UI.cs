// Stand-in for Unity's UI (UnityEngine.UI) and scene loading (UnityEngine.SceneManagement): only the members that the scripts and the start use.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color;

        internal override string Show() => color.a > 0 ? GetType().Name.ToLower() + " colour " + color : null;
    }

    public class Text : Graphic
    {
        public string text;

        internal override string Show() => $"\"{text}\" {base.Show()}".TrimEnd();
    }

    public class Image : Graphic
    {
    }

    public class RawImage : Graphic
    {
        public Texture texture;

        internal override string Show() => "picture " + texture?.name;
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// A plain Action that is assigned, unlike Unity's UnityEvent, which takes listeners
        /// through AddListener and can hold several.
        /// </summary>
        public Action onClick;
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
        public Action onValueChanged;

        internal override string Show() => isOn ? "on" : "off";
    }

    public class Dropdown : Behaviour
    {
        public int value;
        public string[] options;
        public Action onValueChanged;

        internal override string Show() => $"value {options[value]} of {string.Join(" ", options)}";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static System.Collections.Generic.Dictionary<string, Action> scenes = new System.Collections.Generic.Dictionary<string, Action>();

        //loads the scene at the end of the frame
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
