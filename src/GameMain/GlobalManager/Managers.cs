/*
 * Five singletons whose only methods, Init, init and Dispose, have empty bodies, so calling them
 * changes nothing; each Instance is created when its class is first used.
 */
namespace GameMain.GlobalManager
{
    public class AudioManager
    {
        public static AudioManager Instance = new AudioManager();

        public void Init()
        {
        }
    }

    public class EffectAudioPlayer
    {
        public static EffectAudioPlayer Instance = new EffectAudioPlayer();

        public void Init()
        {
        }
    }

    public class TipManager
    {
        public static TipManager Instance = new TipManager();

        public void init()
        {
        }
    }

    public class ViewManager
    {
        public static ViewManager Instance = new ViewManager();

        public void init()
        {
        }
    }

    public class DownloadManager
    {
        public static DownloadManager Instance = new DownloadManager();

        public void Dispose()
        {
        }
    }
}
