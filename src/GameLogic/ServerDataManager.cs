/*
 * Loads the server list into static state and keeps the player's identity per instance. Init
 * empties ChargeInfomation, then stores each child of data/ServerList.xml under its id, in file
 * order. ReLogin replaces both identity objects with new empty ones.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

namespace GameLogic
{
    public class ServerDataManager
    {
        public static ServerDataManager instance = new ServerDataManager();
        public static string Channel;
        public static int ServerID;
        public static string ServerName;
        public static Dictionary<int, ChargeInfo> ChargeInfomation = new Dictionary<int, ChargeInfo>();

        public string Platform;
        public UserRoleInfo mUserRoleInfo = new UserRoleInfo();
        public UserPlayerInfo mUserPlayerInfo = new UserPlayerInfo();

        public void Init()
        {
            ChargeInfomation.Clear();
            foreach (XElement server in XElement.Load(Path.Combine(Application.streamingAssetsPath, "data/ServerList.xml")).Elements())
            {
                int id = (int)server.Attribute("id");
                // Count is zero only before the first entry is stored, so for a file listing
                // servers 3 then 1 the selected server is 3, and an empty file leaves ServerID and
                // ServerName as they were.
                if (ChargeInfomation.Count == 0)
                {
                    ServerID = id;
                    ServerName = (string)server.Attribute("name");
                }
                // A repeated id overwrites the earlier entry.
                ChargeInfomation[id] = new ChargeInfo { ChargeAddress = (string)server.Attribute("chargeAddress"), ChargePort = (int)server.Attribute("chargePort") };
            }
        }

        public void ReLogin()
        {
            mUserRoleInfo = new UserRoleInfo();
            mUserPlayerInfo = new UserPlayerInfo();
        }
    }
}
