/*
 * Registers a FairyGUI package by path, then calls onLoaded at once on the same call stack,
 * skipping it when null.
 */
using System;
using FairyGUI;

namespace GameMain.GlobalManager
{
    public class ResourceLoader
    {
        public static ResourceLoader Instance = new ResourceLoader();

        public void LoadRes(string path, Action onLoaded)
        {
            UIPackage.AddPackage(path);
            if (onLoaded != null)
            {
                onLoaded();
            }
        }
    }
}
