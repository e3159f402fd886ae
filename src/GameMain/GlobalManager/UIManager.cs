/*
 * Puts windows and dialogs on the FairyGUI root. OpenWindow keeps at most one window from it,
 * removing the previous one before adding a new object with the given name. ShowConfirmWin adds a
 * new dialog on each call; its OK button removes the dialog before running onOk, and a Cancel
 * button that only removes it is added for ConfirmAndCancel. ShowFixText adds a text object that
 * this class never removes.
 */
using System;
using FairyGUI;

namespace GameMain.GlobalManager
{
    public enum ConfirmType
    {
        Confirm,
        ConfirmAndCancel
    }

    public class UIManager
    {
        public static UIManager Instance = new UIManager();
        private GObject _window;

        public void Init()
        {
        }

        public void OpenWindow(string name)
        {
            if (_window != null)
            {
                GRoot.inst.RemoveChild(_window);
            }
            _window = new GObject { name = name };
            GRoot.inst.AddChild(_window);
        }

        public void ShowConfirmWin(ConfirmType type, string title, string content, Action onOk)
        {
            GComponent win = new GComponent { name = "ConfirmWin", text = title + "\n" + content };
            win.AddChild(new GObject { name = "OK", onClick = () => { GRoot.inst.RemoveChild(win); onOk?.Invoke(); } });
            if (type == ConfirmType.ConfirmAndCancel)
            {
                win.AddChild(new GObject { name = "Cancel", onClick = () => GRoot.inst.RemoveChild(win) });
            }
            GRoot.inst.AddChild(win);
        }

        public void ShowFixText(string text)
        {
            GRoot.inst.AddChild(new GObject { name = "FixText", text = text });
        }
    }
}
