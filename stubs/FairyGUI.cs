// Stand-in for the FairyGUI UI library: nothing is drawn; what would appear on screen is printed.
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public class UIConfig
    {
        public static string defaultFont;
    }

    public class GObject
    {
        public string name;
        public string text;
        public Action onClick;
    }

    public class GComponent : GObject
    {
        public List<GObject> children = new List<GObject>();

        public void AddChild(GObject child)
        {
            children.Remove(child);
            children.Add(child);
            Console.WriteLine("[UI] " + name + " shows " + child.name + ": " + child.text);
        }

        public void RemoveChild(GObject child)
        {
            if (children.Remove(child))
            {
                Console.WriteLine("[UI] " + name + " hides " + child.name);
            }
        }
    }

    public class GRoot : GComponent
    {
        public static GRoot inst = new GRoot { name = "GRoot" };

        /// <summary>
        /// Does nothing in this stub; FairyGUI scales the UI to the design resolution.
        /// </summary>
        public void SetContentScaleFactor(int designResolutionX, int designResolutionY)
        {
        }
    }

    public class UIPackage
    {
        /// <summary>
        /// Only prints here; FairyGUI loads and returns the package.
        /// </summary>
        public static void AddPackage(string assetPath)
        {
            Console.WriteLine("[UI] package " + assetPath);
        }
    }
}
