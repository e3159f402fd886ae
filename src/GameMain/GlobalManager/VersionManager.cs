using System.Collections;
using Mogo.Util;

namespace GameMain.GlobalManager
{
    public class VersionManager
    {
        public static VersionManager Instance = new VersionManager();

        public void Init()
        {
            GamePrecedure.Instance.StartCoroutine(CheckVersion());
        }

        // There is no update server: the check ends on the next frame.
        private IEnumerator CheckVersion()
        {
            yield return null;
            EventDispatcher.TriggerEvent(Events.InitEvent.BeginPhase2);
        }
    }
}
