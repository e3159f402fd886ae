/*
 * Keeps string content keyed by id in one lazily created instance and mirrors the whole map to an
 * XML file under the persistent data path. Loading replaces the map from the file, and every
 * SetContent or Save rewrites the full file.
 */
using UnityEngine;
using Welrovo.Util;
using System.Collections.Generic;

namespace GameLogic
{
    public class SerializeManager
    {
        private static SerializeManager _instance;
        public static SerializeManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SerializeManager();
                }
                return _instance;
            }
        }

        private bool _hasInit = false;
        private readonly string SerializeFile = Application.persistentDataPath + "/Serialize.xml";

        public class SerializeInfo
        {
            public string id { set; get; }
            public string content { set; get; }
        }

        private Dictionary<string, string> _infos = new Dictionary<string, string>();

        public void Init()
        {
            LoadSerialization();
        }

        public void Save()
        {
            DoSerialization();
        }

        public void SetContent(string id, string content)
        {
            // A duplicate id overwrites the earlier value before the full map is written out.
            _infos[id] = content;
            DoSerialization();
        }

        public string GetContent(string id)
        {
            string content = string.Empty;
            // A missing id returns an empty string, the same result as an id stored with empty
            // content.
            if (_infos.TryGetValue(id, out content))
            {
                return content;
            }
            return string.Empty;
        }

        private void DoSerialization()
        {
            // If nothing has been loaded yet, the file's contents replace the in-memory map before
            // it is written back.
            if (!_hasInit)
            {
                LoadSerialization();
                _hasInit = true;
            }
            XMLParser.SaveXMLDic(SerializeFile, _infos);
        }

        private void LoadSerialization()
        {
            // Sets _hasInit so that later writes skip this reload.
            _infos = XMLParser.LoadXMLDic(SerializeFile);
            _hasInit = true;
        }
    }
}
