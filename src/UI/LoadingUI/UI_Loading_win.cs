/*
 * Keeps one loading window labelled with the latest text and progress, e.g. "Loading 40%", and
 * re-adds it to the root on each change. SetProgress hands a non-null onComplete to TimerHeap, so
 * it runs on a Tick after the given seconds.
 */
using System;
using FairyGUI;
using Mogo.Util;

namespace UI.LoadingUI
{
    public class UI_Loading_win
    {
        private static GObject _win = new GObject { name = "UI_Loading_win" };
        private static string _text = string.Empty;
        private static int _progress;

        public static void SetText(string text)
        {
            _text = text;
            Show();
        }

        public static void SetProgress(int value, Action onComplete, float seconds)
        {
            _progress = value;
            Show();
            if (onComplete != null)
            {
                TimerHeap.AddTimer((uint)(seconds * 1000), onComplete);
            }
        }

        private static void Show()
        {
            _win.text = _text + " " + _progress + "%";
            GRoot.inst.AddChild(_win);
        }
    }
}
