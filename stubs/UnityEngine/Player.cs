// Stand-in for Unity's renderer and input: after each typed command it runs frames until nothing is pending,
// prints the active objects and numbers what can be used. Commands: click N, toggle N, select N VALUE, drag N X Y, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        //the things that can be used, by number
        internal static List<GameObject> usable = new List<GameObject>();

        public static void Run(string scene, TextReader input)
        {
            SceneManagement.SceneManager.LoadScene(scene);
            Settle();
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
                Do(line);
        }

        internal static void Do(string line)
        {
            string error = Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            if (error != null)
                Console.WriteLine(error);
            else
                Settle();
        }

        static string Command(string[] words)
        {
            int n;
            float x = 0, y = 0;
            if (words.Length < 2 || !int.TryParse(words[1], out n) || n < 1 || n > usable.Count)
                return "no such thing: type click N, toggle N, select N VALUE, drag N X Y or quit";
            var o = usable[n - 1];
            var toggle = o.GetComponent<Toggle>();
            var dropdown = o.GetComponent<Dropdown>();
            int option = dropdown ? Array.IndexOf(dropdown.options, words.Last()) : -1;
            if (words[0] == "click" && words.Length == 2 && o.GetComponent<Button>() is Button button)
                button.onClick();
            else if (words[0] == "toggle" && words.Length == 2 && toggle)
            {
                toggle.isOn = !toggle.isOn;
                toggle.onValueChanged();
            }
            else if (words[0] == "select" && words.Length == 3 && option >= 0)
            {
                dropdown.value = option;
                dropdown.onValueChanged();
            }
            else if (words[0] == "drag" && words.Length == 4 && o.GetComponent<Collider>() is Collider
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                Drag(o, x, y);
            else
                return "no such command for " + o.name;
            return null;
        }

        //mouse down on the object, held at x y until it arrives, mouse up
        static void Drag(GameObject o, float x, float y)
        {
            // The mouse is set in world units, which this camera passes through unchanged. Unity's
            // mousePosition is in screen pixels and read-only.
            Input.mousePosition = o.transform.position;
            Mouse(o, "OnMouseDown");
            Input.mousePosition = new Vector3(x, y);
            for (int i = 0; i < 60; i++)
            {
                Mouse(o, "OnMouseDrag");
                Engine.Frame();
            }
            Mouse(o, "OnMouseUp");
        }

        static void Mouse(GameObject o, string message) => o.components.ToList().ForEach(c => Engine.Send(c, message));

        internal static void Settle()
        {
            do
                Engine.Frame();
            while (Engine.busy);
            usable.Clear();
            Console.WriteLine();
            foreach (var o in Engine.all.Where(o => !o.transform.parent && o.activeSelf))
                Print(o, "");
        }

        static void Print(GameObject o, string indent)
        {
            bool use = o.components.Any(c => c is Button || c is Toggle || c is Dropdown || c is Collider { enabled: true });
            if (use)
                usable.Add(o);
            var shown = o.components.Select(c => c.Show()).Where(s => s != null).Prepend(o.name);
            Console.WriteLine(indent + (use ? $"[{usable.Count}] " : "") + string.Join(" ", shown));
            foreach (var child in o.transform.children.Where(c => c.gameObject.activeSelf))
                Print(child.gameObject, indent + "  ");
        }
    }
}
