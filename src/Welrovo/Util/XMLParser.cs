/*
 * Reads and writes flat XML maps of id to content. LoadXMLDic takes the id and content attributes
 * of each child of the root, keeps the last of a repeated id, and gives an empty map for a missing
 * file. SaveXMLDic writes each pair as an item element under a root, which LoadXMLDic reads back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Welrovo.Util
{
    public class XMLParser
    {
        public static Dictionary<string, string> LoadXMLDic(string path)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                foreach (XElement item in XElement.Load(path).Elements())
                {
                    dic[(string)item.Attribute("id")] = (string)item.Attribute("content");
                }
            }
            return dic;
        }

        public static void SaveXMLDic(string path, Dictionary<string, string> dic)
        {
            new XElement("root", dic.Select(p => new XElement("item", new XAttribute("id", p.Key), new XAttribute("content", p.Value)))).Save(path);
        }
    }
}
