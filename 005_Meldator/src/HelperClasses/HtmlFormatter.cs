using System.IO;
using System.Linq;
using HtmlAgilityPack;

namespace Meldator.HelperClasses
{
    /// <summary>
    /// Re-indents HTML for the editor: one element per line, children indented by a tab, text
    /// trimmed onto its own line. Script, style, pre and textarea contents and comments are written
    /// as they are.
    /// </summary>
    class HtmlFormatter
    {
        private static readonly string[] m_PreservedElements = { "script", "style", "pre", "textarea" };

        public void Format(string sHtml, TextWriter Output)
        {
            HtmlDocument Document = new HtmlDocument();
            // Null input gives an empty document, so nothing is written.
            Document.LoadHtml(sHtml ?? string.Empty);

            foreach (HtmlNode Node in Document.DocumentNode.ChildNodes)
            {
                WriteNode(Node, Output, 0);
            }
        }

        private void WriteNode(HtmlNode Node, TextWriter Output, int nDepth)
        {
            // One tab per level, e.g. depth 2 gives "\t\t".
            string sIndent = new string('\t', nDepth);

            switch (Node.NodeType)
            {
                case HtmlNodeType.Text:
                    // Whitespace-only text between elements is dropped; the indentation replaces it.
                    string sText = Node.InnerText.Trim();
                    if (sText.Length > 0)
                    {
                        Output.WriteLine(sIndent + sText);
                    }
                    break;

                case HtmlNodeType.Comment:
                    Output.WriteLine(sIndent + Node.OuterHtml.Trim());
                    break;

                case HtmlNodeType.Element:
                    // Empty elements and the preserved ones go out through OuterHtml unchanged, so
                    // their content is never re-indented; the name is lowercased before the lookup
                    // in the list.
                    if (!Node.HasChildNodes || m_PreservedElements.Contains(Node.Name.ToLower()))
                    {
                        Output.WriteLine(sIndent + Node.OuterHtml);
                        break;
                    }

                    // The start tag is rebuilt from the attributes, so spacing inside the original
                    // tag is not kept.
                    Output.WriteLine(sIndent + GetStartTag(Node));
                    foreach (HtmlNode Child in Node.ChildNodes)
                    {
                        WriteNode(Child, Output, nDepth + 1);
                    }
                    // OriginalName keeps the source casing of the tag name, matching the start
                    // tag.
                    Output.WriteLine(sIndent + "</" + Node.OriginalName + ">");
                    break;
            }
        }

        private string GetStartTag(HtmlNode Node)
        {
            string sTag = "<" + Node.OriginalName;
            foreach (HtmlAttribute Attribute in Node.Attributes)
            {
                sTag += " " + Attribute.OriginalName;
                // Attributes without a value are written as the bare name, e.g. "disabled".
                if (Attribute.QuoteType != AttributeValueQuote.WithoutValue)
                {
                    // Single-quoted values keep single quotes; every other kind is written in
                    // double quotes.
                    char cQuote = Attribute.QuoteType == AttributeValueQuote.SingleQuote ? '\'' : '"';
                    sTag += "=" + cQuote + Attribute.Value + cQuote;
                }
            }
            return sTag + ">";
        }
    }
}
