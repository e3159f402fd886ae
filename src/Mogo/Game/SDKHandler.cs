/*
 * Forwards SDK calls to the current Android activity through Unity's Java bridge. Each call reads
 * UnityPlayer.currentActivity anew through the Activity property and calls the Java method of the
 * same name with the arguments unchanged. ExitGame and exitGame differ only in case and call two
 * different Java methods.
 */
using UnityEngine;

namespace Mogo.Game
{
    public class SDKHandler
    {
        public static SDKHandler inst = new SDKHandler();

        private AndroidJavaObject Activity
        {
            get { return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"); }
        }

        public void InitSDK(string appId)
        {
            Activity.Call("InitSDK", appId);
        }

        public void ExitGame(string roleId, string roleName, string serverId, string serverName)
        {
            Activity.Call("ExitGame", roleId, roleName, serverId, serverName);
        }

        public void exitGame()
        {
            Activity.Call("exitGame");
        }

        public void sendQuit()
        {
            Activity.Call("sendQuit");
        }

        public void sendSDKLogin()
        {
            Activity.Call("sendSDKLogin");
        }
    }
}
