/*
 * Reads values out of two layouts of HTML page by narrowing step by step: parse, take a node at a
 * fixed position, turn it back into HTML with ToHtml, and parse that fragment again. Both methods
 * return text shaped as "a,b c d". A page with fewer matching tags than these fixed positions
 * expect makes an index or null access throw.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Winista.Text.HtmlParser;
using Winista.Text.HtmlParser.Filters;
using Winista.Text.HtmlParser.Util;

/// <summary>
/// ClsHtmlRead 的摘要说明
/// </summary>
public class ClsHtmlRead
{
	public ClsHtmlRead()
	{
	}

    /// <summary>
    /// 获取HTML元素值
    /// </summary>
    /// <param name="vHtmlText">存有元素的HTML代码</param>
    public string GetHtmlNodeValue_p3(string vHtmlText)
    {
        try
        {
            #region   解析P3页面

            Parser parser = Parser.CreateParser(vHtmlText, null);
            NodeFilter tableFilter = new TagNameFilter("table");
            NodeFilter rowFilter = new TagNameFilter("tr");
            NodeFilter columnFilter = new TagNameFilter("td");
            // ExtractAllNodesThatMatch finds tables anywhere in the page, and the first one is the
            // starting point for both lookups below.
            INode node1 = parser.ExtractAllNodesThatMatch(tableFilter)[0];
            parser = Parser.CreateParser(node1.ToHtml(), null);
            // Rows are counted within the first table's markup, so index 4 is its fifth row.
            INode node2 = parser.Parse(rowFilter)[4];
            parser = Parser.CreateParser(node2.ToHtml(), null);
            INode column1 = parser.Parse(columnFilter)[1];
            parser = Parser.CreateParser(node1.ToHtml(), null);
            // The fragment's top node is the first table itself, which also matches, so index 0 is
            // that table and index 2 is a later table inside it.
            INode node3 = parser.Parse(tableFilter)[2];
            parser = Parser.CreateParser(node3.ToHtml(), null);
            NodeList Column = parser.Parse(columnFilter);
            // Cells 0, 2 and 4 are used and the odd cells are skipped. An empty cell has no
            // FirstChild and throws.
            return column1.FirstChild.GetText()+","+Column[0].FirstChild.GetText()+" "+Column[2].FirstChild.GetText()+" "+Column[4].FirstChild.GetText();

            #endregion

        }
        catch (Exception ex)
        {
            // The caller gets a plain Exception carrying only the original message.
            throw new Exception(ex.Message.ToString());
        }
    }

    /// <summary>
    /// 获取HTML元素值
    /// </summary>
    /// <param name="vHtmlText">存有元素的HTML代码</param>
    public string GetHtmlNodeValue_d3(string vHtmlText)
    {
        try
        {
            #region   解析D3页面

            Parser parser1 = Parser.CreateParser(vHtmlText, null);
            NodeFilter li_fiter = new TagNameFilter("li");
            NodeFilter ul_filter = new TagNameFilter("ul");
            NodeFilter div_fiter = new TagNameFilter("div");
            NodeFilter div_class_filteri = new HasAttributeFilter("class", "L");
            NodeFilter option_filter = new TagNameFilter("option");
            NodeFilter attribut_filter = new HasAttributeFilter("selected");
            NodeFilter child_filter = new HasChildFilter(div_class_filteri);
            // Keeps div tags that have a child carrying class="L".
            NodeFilter div_child_filter = new AndFilter(div_fiter, child_filter);
            NodeFilter div_option_filter = new AndFilter(option_filter, attribut_filter);
            NodeFilter id_filter = new HasAttributeFilter("id", "issue");
            INode node4 = parser1.ExtractAllNodesThatMatch(div_child_filter)[0];
            parser1 = Parser.CreateParser(node4.ToHtml(), null);
            INode issue = parser1.Parse(id_filter)[0];
            parser1 = Parser.CreateParser(issue.ToHtml(), null);
            // Takes the option marked selected inside the element whose id is "issue".
            INode selected_issue = parser1.Parse(div_option_filter)[0];
            parser1 = Parser.CreateParser(node4.ToHtml(), null);
            // Index 1 is the second ul inside the chosen div.
            INode node21 = parser1.Parse(ul_filter)[1];
            parser1 = Parser.CreateParser(node21.ToHtml(), null);
            NodeList Node21 = parser1.Parse(li_fiter);
            // Items 1 to 3 are joined, so the list's first item is left out.
            return selected_issue.FirstChild.GetText()+","+Node21[1].FirstChild.GetText()+" "+Node21[2].FirstChild.GetText()+" "+Node21[3].FirstChild.GetText();

            #endregion

        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message.ToString());
        }
    }
}
