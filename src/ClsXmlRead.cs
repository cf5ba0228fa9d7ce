using System;
using System.Web;
using System.Xml;
/// <summary>
/// ClsXmlRead 的摘要说明
/// </summary>
public class ClsXmlRead
{
    public ClsXmlRead()
	{
    }

    /// <summary>
    /// 获取元素
    /// </summary>
    /// <param name="vXmlText">需获取元素的XML代码</param>
    /// <param name="vNodeName">已知元素名</param>
    public string GetXmlNodeValue(string vXmlText, string vNodeName)
    {
        try
        {
            // Throws if vXmlText is not well-formed XML; the catch below rethrows only the
            // message, so the exception type and stack trace are lost.
            System.Xml.XmlDocument xml = new XmlDocument();
            xml.LoadXml(vXmlText);
            if (xml.DocumentElement.ChildNodes.Count == 0)
            {
                return "";
            }

            XmlNodeList xnl = xml.DocumentElement.ChildNodes;
            return GetNodeValue(xnl, vNodeName);
        }
        catch(Exception ex)
        {
            throw new Exception(ex.Message.ToString());
        }
    }

    /// <summary>
    /// 获取指定元素值
    /// </summary>
    /// <param name="vNodeList">需要解析的XML代码集</param>
    /// <param name="vNodeName">指定元素名</param>
    private string GetNodeValue(System.Xml.XmlNodeList vNodeList, string vNodeName)
    {
        string vTmp = "";
        if (vNodeList.Count == 0)
        {
            return "";
        }
        XmlNode vTNode = null;
        // Every node of the list is looked at, text and comments included. A later match
        // overwrites an earlier one, so the last matching element wins.
        foreach (XmlNode node in vNodeList)
        {
            // Only the node name is lower-cased, so vNodeName must be passed in lower case or it
            // never matches.
            if (node.Name.ToLower() == vNodeName)
            {
                vTmp = vNodeName;
                vTNode = node;
            }
        }

        if (vTmp != "")
        {
            return vTNode.InnerXml;
        }
        foreach (XmlNode node in vNodeList)
        {
            // Recursion descends into the children of each node in turn.
            vTmp = GetNodeValue(node.ChildNodes, vNodeName);
            if (vTmp != "")
            {
                return vTmp;
            }
        }
        return "";
    }

}
