// Stand-in for the Winista.Text.HtmlParser library (not served by NuGet): only the members that
// ClsHtmlRead calls, handing the parsing on to HtmlAgilityPack.
using System.Collections.Generic;
using HtmlAgilityPack;
using Winista.Text.HtmlParser.Util;

namespace Winista.Text.HtmlParser
{
    public interface INode
    {
        INode FirstChild { get; }
        string ToHtml();
        string GetText();
    }

    public interface NodeFilter
    {
        bool Accept(INode vNode);
    }

    internal class HtmlNodeAdapter : INode
    {
        internal readonly HtmlNode Node;

        internal HtmlNodeAdapter(HtmlNode vNode)
        {
            Node = vNode;
        }

        public INode FirstChild
        {
            get { return Node.FirstChild == null ? null : new HtmlNodeAdapter(Node.FirstChild); }
        }

        public string ToHtml()
        {
            return Node.OuterHtml;
        }

        public string GetText()
        {
            return Node.InnerText;
        }
    }

    /// <summary>
    /// Parses one HTML text; Parse and ExtractAllNodesThatMatch give every matching node of the
    /// whole tree in document order, the top elements of the text included.
    /// </summary>
    public class Parser
    {
        private readonly HtmlDocument mDocument = new HtmlDocument();

        static Parser()
        {
            // Read option as an element holding its text, as a browser does.
            HtmlNode.ElementsFlags.Remove("option");
        }

        private Parser(string vHtml)
        {
            mDocument.LoadHtml(vHtml);
        }

        public static Parser CreateParser(string vHtml, string vCharset)
        {
            return new Parser(vHtml);
        }

        public NodeList Parse(NodeFilter vFilter)
        {
            NodeList vList = new NodeList();
            foreach (HtmlNode vNode in mDocument.DocumentNode.Descendants())
            {
                INode vItem = new HtmlNodeAdapter(vNode);
                if (vFilter == null || vFilter.Accept(vItem))
                {
                    vList.Add(vItem);
                }
            }
            return vList;
        }

        public NodeList ExtractAllNodesThatMatch(NodeFilter vFilter)
        {
            return Parse(vFilter);
        }
    }
}

namespace Winista.Text.HtmlParser.Util
{
    public class NodeList : List<INode>
    {
    }
}

namespace Winista.Text.HtmlParser.Filters
{
    public class TagNameFilter : NodeFilter
    {
        private readonly string mName;

        public TagNameFilter(string vName)
        {
            mName = vName;
        }

        public bool Accept(INode vNode)
        {
            return string.Equals(((HtmlNodeAdapter)vNode).Node.Name, mName, System.StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>Accepts elements holding the attribute, with the given value when one is given.</summary>
    public class HasAttributeFilter : NodeFilter
    {
        private readonly string mName;
        private readonly string mValue;

        public HasAttributeFilter(string vName)
            : this(vName, null)
        {
        }

        public HasAttributeFilter(string vName, string vValue)
        {
            mName = vName;
            mValue = vValue;
        }

        public bool Accept(INode vNode)
        {
            HtmlAttribute vAttribute = ((HtmlNodeAdapter)vNode).Node.Attributes[mName];
            return vAttribute != null && (mValue == null || vAttribute.Value == mValue);
        }
    }

    /// <summary>Accepts nodes that have a direct child accepted by the child filter.</summary>
    public class HasChildFilter : NodeFilter
    {
        private readonly NodeFilter mChildFilter;

        public HasChildFilter(NodeFilter vChildFilter)
        {
            mChildFilter = vChildFilter;
        }

        public bool Accept(INode vNode)
        {
            foreach (HtmlNode vChild in ((HtmlNodeAdapter)vNode).Node.ChildNodes)
            {
                if (mChildFilter.Accept(new HtmlNodeAdapter(vChild)))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class AndFilter : NodeFilter
    {
        private readonly NodeFilter mLeft;
        private readonly NodeFilter mRight;

        public AndFilter(NodeFilter vLeft, NodeFilter vRight)
        {
            mLeft = vLeft;
            mRight = vRight;
        }

        public bool Accept(INode vNode)
        {
            return mLeft.Accept(vNode) && mRight.Accept(vNode);
        }
    }
}
