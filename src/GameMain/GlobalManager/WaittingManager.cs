/*
 * Shows a waiting mask that EndAllWaitting or a Timeout-second countdown removes; init must create
 * the mask before startWaitting adds it and restarts the count.
 */
using FairyGUI;

namespace GameMain.GlobalManager
{
    public class WaittingManager
    {
        public static WaittingManager instance = new WaittingManager();
        public const float Timeout = 10f;
        private GObject _mask;
        private float _left;

        public void init()
        {
            _mask = new GObject { name = "WaittingMask" };
        }

        public void startWaitting()
        {
            _left = Timeout;
            GRoot.inst.AddChild(_mask);
        }

        public void update(float deltaTime)
        {
            // Zero means no wait; with 0.2 left and a 0.5 step it becomes -0.3, ends the wait
            // once, and later calls do nothing.
            if (_left > 0 && (_left -= deltaTime) <= 0)
            {
                EndAllWaitting();
            }
        }

        public void EndAllWaitting()
        {
            _left = 0;
            GRoot.inst.RemoveChild(_mask);
        }
    }
}
