/*
 * Rewrites the HTML of a screen page into a template. Elements tied to screen positions through
 * row and col attributes are replaced by <%=screen(...)%>, <%=field(...)%> and <%=attr(...)%>
 * expressions. CleanHtml parses the markup with HtmlAgilityPack, runs a fixed sequence of passes
 * that each change the same document node in place, then returns its inner HTML. The order
 * matters: table cells are converted first, while the inputs in the first row are still untouched.
 * Text inputs lose their value, and ReplaceFields then swaps out positioned inputs that have a
 * fieldsize, so CleanInputs only sees inputs that survived, such as ErrorMsg ones.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Meldator.HelperClasses
{
    class HtmlCleaner
    {
        public static string CleanHtml(string sHtml, string sScreenSize)
        {
            // ElementsFlags is a static table, so this registration is process-wide:
            // CustomPageInfo is parsed as an element with no closing tag and does not swallow the
            // content that follows it.
            HtmlNode.ElementsFlags["CustomPageInfo"] = HtmlElementFlag.Closed;

            var htmlDoc = new HtmlDocument();

            // Empty elements are written back as self-closed tags in the output.
            htmlDoc.OptionWriteEmptyNodes = true;
            htmlDoc.LoadHtml(sHtml);

            var Document = htmlDoc.DocumentNode;

            ReplaceTableCells(ref Document);
            RemoveValues(ref Document);
            RemovePositioning(ref Document);
            ReplaceFields(ref Document);
            CleanSpans(ref Document);
            CleanInputs(ref Document, sScreenSize);
            CleanTextareas(ref Document);

            return Document.InnerHtml;
        }

        /// <summary>
        /// Removes every data-original-value attribute, and strips value from any element whose
        /// type is text, whatever its tag.
        /// </summary>
        private static void RemoveValues(ref HtmlNode Document)
        {
            // Remove Original Value Attributes
            HtmlNodeCollection ChangedItems = Document.SelectNodes("//*[@data-original-value]");

            if (ChangedItems != null)
            {
                foreach (var ChangedItem in ChangedItems)
                {
                    ChangedItem.Attributes["data-original-value"].Remove();
                }
            }

            // Clean Input Values
            HtmlNodeCollection Inputs = Document.SelectNodes("//*[@type='text' and @value]");

            if (Inputs != null)
            {
                foreach (var Input in Inputs)
                {
                    Input.Attributes["value"].Remove();
                }
            }
        }

        private static void RemovePositioning(ref HtmlNode Document)
        {
            // Remove absolute positioning
            HtmlNodeCollection PositionedNodes = Document.SelectNodes("//*[contains(@style, 'absolute')] | //*[@style='']");

            if (PositionedNodes != null)
            {
                foreach (HtmlNode Node in PositionedNodes)
                {
                    string sStyle = Node.GetAttributeValue("style", "");
                    // Removes position, left and top declarations that start the string or follow
                    // a semicolon or space and end in a semicolon. For example,
                    // 'position:absolute; left:10px; top:5px;color:red' becomes '  color:red',
                    // while a final 'left:3px' with no semicolon stays.
                    sStyle = Regex.Replace(sStyle, "(?i)(?<=^|;| )(position|left|top):[^;]*;", "");

                    Node.SetAttributeValue("style", sStyle);

                    // An empty style, whether it was empty before or only after the regex, is
                    // removed entirely instead of being kept as style="".
                    if (Node.GetAttributeValue("style", "") == string.Empty)
                    {
                        Node.Attributes["style"].Remove();
                    }
                }
            }

        }

        private static void ReplaceFields(ref HtmlNode Document)
        {
            // ErrorMsg inputs are excluded here and instead get a value expression in CleanInputs.
            HtmlNodeCollection Fields = Document.SelectNodes("//input[@fieldsize and not(contains(@class, 'ErrorMsg'))]");

            if (Fields != null)
            {

                foreach (HtmlNode Field in Fields)
                {
                    int nRow = Field.GetAttributeValue("row", 0);
                    int nCol = Field.GetAttributeValue("col", 0);
                    int nFieldSize = Field.GetAttributeValue("fieldsize", 0);

                    // A missing row or col reads as 0 and leaves the input in place. For example,
                    // row=3 col=10 fieldsize=8 becomes <%=field(3,10,8)%>.
                    if (nRow != 0 && nCol!= 0)
                    {

                        var NewField = HtmlNode.CreateNode("<%=field(" + nRow.ToString() + "," + nCol.ToString() + "," + nFieldSize.ToString() + ")%>");
                        Field.ParentNode.ReplaceChild(NewField, Field);
                    }
                }

            }
        }

        private static void CleanSpans(ref HtmlNode Document)
        {
            HtmlNodeCollection Spans = Document.SelectNodes("//span");

            if (Spans != null)
            {

                foreach (HtmlNode Span in Spans)
                {
                    int nRow = Span.GetAttributeValue("row", 0);
                    int nCol = Span.GetAttributeValue("col", 0);

                    if (nRow != 0 && nCol != 0)
                    {
                        // CustomPageReplaceSpans sets the default for whether a span's text
                        // becomes a screen expression; the checks below can override it.
                        CEnvConfiguration Config = new CEnvConfiguration(null);

                        bool bReplaceSpans = Config.CustomPageReplaceSpans;
                        bool bSpanHandled = false;

                        string sClass = Span.GetAttributeValue("class", "");

                        // do not replace spans with output fields or growth attribute
                        if (sClass.Contains("prfld") || Span.Attributes["grow"] != null)
                        {
                            bSpanHandled = true;
                            bReplaceSpans = true;
                        }

                        // do not replace spans with <%=screen ... 
                        if (Span.InnerHtml.Contains("<%=screen"))
                        {
                            bReplaceSpans = false;
                        }

                        // do not replace dynamic spans without content 
                        if (Span.InnerHtml.Length <= 0)
                        {
                            bReplaceSpans = false;
                        }

                        // replace spans with static content   
                        if (bReplaceSpans)
                        {
                            // The length is that of the decoded text, so "A&amp;B" counts as 3.
                            string sSpanContent = HtmlEntity.DeEntitize(Span.InnerText);

                            if (sSpanContent != null)
                            {
                                // guitext spans shift the column by one. For example, row=5 col=12
                                // with text 'Name' gives <%=screen(5,13,4)%>, and the shifted
                                // column is then also used for the class, which becomes 'guitext
                                // <%=attr(5,13)%>'.
                                if (sClass.Contains("guitext"))
                                {
                                    nCol++;
                                }

                                Span.InnerHtml = "<%=screen(" + nRow.ToString() + "," + nCol.ToString() + "," + sSpanContent.Length.ToString() + ")%>";
                            }

                        }
                        // Spans with prfld or grow keep their class; every other positioned span
                        // with a non-empty class has it replaced by an attr expression.
                        if (!bSpanHandled)
                        {
                            // make class of span dynamic, if present
                            if (sClass != string.Empty)
                            {
                                string sClassContent = "<%=attr(" + nRow.ToString() + "," + nCol.ToString() + ")%>";

                                if (sClass.Contains("guitext"))
                                {
                                    sClassContent = "guitext " + sClassContent;
                                }

                                Span.SetAttributeValue("class", sClassContent);
                            }
                        
                        }

                    }

                }

            }

        }

        /// <summary>
        /// Sets the value of each positioned input that has a size attribute to a screen
        /// expression. ErrorMsg inputs still need their own nonzero row and col, but their
        /// expression ignores them.
        /// </summary>
        private static void CleanInputs(ref HtmlNode Document, string sScreenSize)
        {
            HtmlNodeCollection Inputs = Document.SelectNodes("//input[@size]");

            if (Inputs != null)
            {

                foreach (HtmlNode Input in Inputs)
                {
                    int nRow = Input.GetAttributeValue("row", 0);
                    int nCol = Input.GetAttributeValue("col", 0);
                    int nFieldSize = Input.GetAttributeValue("fieldsize", 0);
                    string sClass = Input.GetAttributeValue("class", "");

                    if (nRow != 0 && nCol!= 0)
                    {
                        string sInputContent = "<%=screen(" + nRow.ToString() + "," + nCol.ToString() + "," + nFieldSize.ToString() + ")%>";

                        if (sClass.Contains("ErrorMsg"))
                        {
                            // sScreenSize is read as the screen width and counts as 80 when it is
                            // not a number. For example, '132' gives <%=trim(screen(27,1,132))%>
                            // and '80' gives <%=trim(screen(24,1,80))%>.
                            if (!int.TryParse(sScreenSize, out nFieldSize))
                            {
                                nFieldSize = 80;
                            }
                            nCol = 1;
                            nRow = 24;

                            if (nFieldSize > 80)
                            {
                                nRow = 27;
                            }

                            sInputContent ="<%=trim(screen(" + nRow.ToString() + "," + nCol.ToString() + "," + nFieldSize.ToString() + "))%>";
                        }

                        Input.SetAttributeValue("value", sInputContent);
                    }
                }

            }
        }

        /// <summary>
        /// Positioned textareas are replaced by a field expression the same way ReplaceFields
        /// treats inputs; a missing fieldsize becomes 0 in the third argument.
        /// </summary>
        private static void CleanTextareas(ref HtmlNode Document)
        {
            HtmlNodeCollection Textareas = Document.SelectNodes("//textarea");

            if (Textareas != null)
            {

                foreach (HtmlNode Textarea in Textareas)
                {
                    int nRow = Textarea.GetAttributeValue("row", 0);
                    int nCol = Textarea.GetAttributeValue("col", 0);
                    int nFieldSize = Textarea.GetAttributeValue("fieldsize", 0);

                    if (nRow != 0 && nCol != 0)
                    {
                        var NewField = HtmlNode.CreateNode("<%=field(" + nRow.ToString() + "," + nCol.ToString() + "," + nFieldSize.ToString() + ")%>");
                        Textarea.ParentNode.ReplaceChild(NewField, Textarea);
                    }
                }

            }
        }

        private static void CleanTables(ref HtmlNode Document)
        {
            HtmlNodeCollection Tables = Document.SelectNodes("//[contains(@class, 'AutoTable')]");

            if (Tables == null)
                return;

            foreach (HtmlNode Table in Tables)
            {
                HtmlNode TableNode = Table;
                ReplaceTableCells(ref TableNode);
            }

        }

        private static void ReplaceTableCells(ref HtmlNode Table)
        {
            // The path starts with //, so rows are gathered from the whole document whatever node
            // is passed in, and the column types come from the first such row.
            HtmlNodeCollection Rows = Table.SelectNodes("//tr[td]");

            if (Rows == null)
                return;

            HtmlNode FirstRow = Rows[0];
            List<string> ColumnTypes = GetColumnTypes(ref FirstRow);

            foreach (HtmlNode Row in Rows)
            {
                HtmlNodeCollection Cells = Row.SelectNodes("td");

                if (Cells == null)
                    continue;

                int nColPos = 0;

                foreach (var Cell in Cells)
                {
                    // Cells without cellatr only advance the column position, so later cells still
                    // line up with ColumnTypes.
                    string sCellAttr = Cell.GetAttributeValue("cellatr", "");

                    if (sCellAttr == string.Empty)
                    {
                        nColPos++;
                        continue;
                    }

                    // remove attribute 
                    string[] sRowCol = sCellAttr.Split(',');

                    // cellatr is read as 'row,col', for example '4,20' gives nRow 4 and nCol 20,
                    // and a part that does not parse becomes 0.
                    int nRow;
                    int.TryParse(sRowCol[0], out nRow);
                    int nCol;
                    int.TryParse(sRowCol[1], out nCol);

                    Cell.Attributes["cellatr"].Remove();

                    if (Cell.SelectNodes(".//input") != null)
                    {
                        //contains (input is already cleaned dynamically)
                        nColPos++;
                        continue;
                    }
                    else if (nColPos >= ColumnTypes.Count || ColumnTypes[nColPos] == null)
                    {
                        // scraper field
                        var Content = Cell.SelectSingleNode(".//span");

                        // If the cell has no span, one carrying the cell's row and col is
                        // appended. Either way the span's content becomes a screen expression
                        // built from the raw cellatr text, for example <%=screen(4,20)%>.
                        if (Content == null)
                        {
                            Content = HtmlNode.CreateNode("<span row=\"" + nRow + "\" col=\"" + nCol + "\" onmouseup=\"SavCurPos(this);\"></span>");
                            Cell.AppendChild(Content);
                        }

                        Content.InnerHtml = "<%=screen(" + sCellAttr + ")%>";
                    }
                    else
                    {
                        // Columns whose first-row cell held an input become field expressions that
                        // combine this cell's row with the column's 'col,size' entry. For example,
                        // row 4 and '12,6' give <%=field(4,12,6)%>.
                        Cell.InnerHtml = "<%=field(" + nRow + "," + ColumnTypes[nColPos] + ")%>";
                    }
                    nColPos++;
                }

            }


        }

        /// <summary>
        /// Returns one entry per td of the row: 'col,fieldsize' taken from the cell's direct child
        /// input, or null when the cell has none. When fieldsize is missing, the length of the
        /// input's inner text is used instead.
        /// </summary>
        private static List<string> GetColumnTypes(ref HtmlNode Row)
        {
            List<string> ColumnTypes = new List<string>();

            HtmlNodeCollection Cells = Row.SelectNodes("td");

            if (Cells == null)
                return ColumnTypes;

            foreach (var Cell in Cells)
            {

                string sFieldAttr = null;
                var Field = Cell.SelectSingleNode("input");

                if (Field != null)
                {
                    int nCol = Field.GetAttributeValue("col", 0);
                    int nFieldSize = Field.GetAttributeValue("fieldsize", 0);

                    if (nFieldSize == 0)
                    {
                        nFieldSize = Field.InnerText.Length;
                    }

                    sFieldAttr = nCol.ToString() + "," + nFieldSize.ToString();
                }
                ColumnTypes.Add(sFieldAttr);
            }

            return ColumnTypes;
        }
    }
}
