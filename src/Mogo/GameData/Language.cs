/*
 * Loads id-to-text tables from XML under StreamingAssets. init reads path plus ".xml" into the
 * initial or the main table, and a missing file gives an empty table. common.getInitLanguageString
 * looks a key up in the initial table and returns the key itself when it is absent, e.g. an
 * unknown "btn_ok" comes back as "btn_ok"; it throws until init has filled the initial table.
 */
using System.Collections.Generic;
using System.IO;
using GameLogic;
using UnityEngine;
using Welrovo.Util;

namespace Mogo.GameData
{
    public class Language
    {
        public static Language instance = new Language();
        public static string Lang_suffix = string.Empty;

        public Dictionary<string, string> initialTable;
        public Dictionary<string, string> mainTable;

        // The player's saved choice; empty for Chinese.
        public static void setCurrentLangSuffix()
        {
            Lang_suffix = SerializeManager.Instance.GetContent("Lang");
        }

        public void init(string path, bool isInitial)
        {
            Dictionary<string, string> table = XMLParser.LoadXMLDic(Path.Combine(Application.streamingAssetsPath, path + ".xml"));
            if (isInitial)
            {
                initialTable = table;
            }
            else
            {
                mainTable = table;
            }
        }
    }

    public class common
    {
        public static string getInitLanguageString(string key)
        {
            string text;
            return Language.instance.initialTable.TryGetValue(key, out text) ? text : key;
        }
    }
}
