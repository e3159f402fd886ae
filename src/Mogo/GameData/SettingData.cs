/*
 * Reads data/Setting.xml into a static, writable id-to-content map when the class is first used;
 * GetContent gives an empty string for an unknown id. FreeTypeData and FightLogData only hold a
 * file name.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Welrovo.Util;

namespace Mogo.GameData
{
    public class SettingData
    {
        public static Dictionary<string, string> dataMap = XMLParser.LoadXMLDic(Path.Combine(Application.streamingAssetsPath, "data/Setting.xml"));

        public static string GetContent(string id)
        {
            string content;
            return dataMap.TryGetValue(id, out content) ? content : string.Empty;
        }
    }

    public class FreeTypeData
    {
        public static string fileName;
    }

    public class FightLogData
    {
        public static string fileName;
    }
}
