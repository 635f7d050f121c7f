using System.Collections.Generic;
using Meldator;
using Meldator.Forms;
using Meldator.PrestoWebView;
using Newtonsoft.Json;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The models as they travel: table settings as XML to and from the server, global
    /// transformations as the JSON file, messages as the page's JSON.
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void TableSettingsRoundTripThroughXml()
        {
            CPanelTableSettings Table = new CPanelTableSettings();
            Table.tablekey = "TABLE7";
            Table.startrow = 6;
            Table.endrow = 19;
            Table.endcol = 78;
            Table.header = 2;
            Table.altrows = "Y";
            Table.subfile = "N";
            Table.CellOffsets.AddRange(new[] { 3, 12, 40 });

            string sXml = Table.GetXml();
            CPanelTableSettings Read = CPanelTableSettings.FromXml(sXml);

            Assert.StartsWith("<table>", sXml);
            // Writing the read copy gives the same XML, so every field set above survives the
            // trip.
            Assert.Equal(sXml, Read.GetXml());
            // The cell offsets keep their order.
            Assert.Equal(new List<int> { 3, 12, 40 }, Read.CellOffsets);
            Assert.Equal("Y", Read.altrows);
        }

        /// <summary>
        /// No table XML gives the default table, as no window XML gives the default window.
        /// </summary>
        [Fact]
        public void EmptyTableXmlGivesTheDefaultTable()
        {
            // An empty string is not an error: it gives a usable default table.
            CPanelTableSettings Table = CPanelTableSettings.FromXml("");

            Assert.Equal("TABLE1", Table.tablekey);
            Assert.NotEmpty(Table.CellOffsets);
            Assert.True(Table.endrow >= Table.startrow);
        }

        [Fact]
        public void GlobalTransformationsRoundTripThroughJson()
        {
            CGlobalTransformation Transformation = new CGlobalTransformation();
            Transformation.Name = "Dates";
            Transformation.FindText = "DATE:";
            Transformation.MatchType = "begins";
            Transformation.ApplyTo = "next";
            Transformation.StartRow = 2;
            Transformation.EndRow = 4;
            Transformation.ReplaceEnabled = true;
            Transformation.ReplaceText = "Date";
            // DeserializeObject without a type gives an untyped JSON object, in the form the JSON
            // file holds it.
            Transformation.Transformations = new List<object> { JsonConvert.DeserializeObject("{\"to_object\":\"date\",\"apply_to\":\"next\"}") };

            string sJson = JsonConvert.SerializeObject(new List<CGlobalTransformation> { Transformation });
            CGlobalTransformation Read = JsonConvert.DeserializeObject<List<CGlobalTransformation>>(sJson)[0];

            // The second serialization equals the first, so no property is lost, including the
            // nested transformation.
            Assert.Equal(sJson, JsonConvert.SerializeObject(new List<CGlobalTransformation> { Read }));
            // Items stay untyped JSON after reading, so their fields are read dynamically.
            dynamic Data = Read.Transformations[0];
            Assert.Equal("next", (string)Data.apply_to);
        }

        /// <summary>
        /// No options are written as "[]", which the properties form reads back through the constructor.
        /// </summary>
        [Fact]
        public void EmptyStaticOptionsRoundTrip()
        {
            CStaticSelectOptions Read = new CStaticSelectOptions("[]");

            Assert.False(Read.HasOptions());
            // An empty set is written as "[]" again.
            Assert.Equal("[]", Read.GetPropertyValue(new PropertySpecEventArgs(null, Read)));
        }

        [Fact]
        public void StaticOptionsReadFromJsonEqualTheSameOptionsBuilt()
        {
            CStaticSelectOptions Built = new CStaticSelectOptions();
            Built.AddOptionEntry("Yes", "Y");
            Built.AddOptionEntry("No", "N");

            // The JSON lists value before text, while AddOptionEntry takes the text first and the
            // value second.
            CStaticSelectOptions Read = new CStaticSelectOptions("[{\"value\":\"Y\",\"text\":\"Yes\"},{\"value\":\"N\",\"text\":\"No\"}]");

            Assert.True(Read.Equals(Built));
        }

        /// <summary>
        /// A designed page is saved as a template: a text cell reads the screen while the input
        /// cell beside it becomes a field.
        /// </summary>
        [Fact]
        public void SavedPageKeepsScreenPlaceholdersBesideInputs()
        {
            // Each cellatr "row,col" becomes screen(row,col). An input's row, col and fieldsize
            // become field(row,col,fieldsize), so row 3, col 12, size 8 gives field(3,12,8). All
            // other attributes are dropped.
            string sHtml = Meldator.HelperClasses.HtmlCleaner.CleanHtml(
                "<table><tr><td cellatr=\"3,5\"><span>Name</span></td>" +
                "<td cellatr=\"3,12\"><input type=\"text\" row=\"3\" col=\"12\" fieldsize=\"8\" size=\"8\"></td></tr></table>", "80");

            Assert.Equal("<table><tr><td><span><%=screen(3,5)%></span></td><td><%=field(3,12,8)%></td></tr></table>", sHtml);
        }

        [Fact]
        public void PageMessagesParseAndPaletteDragPostsItsType()
        {
            // Button arrives as a string, not a number.
            CDOMMouseMessage Mouse = JsonConvert.DeserializeObject<CDOMMouseMessage>("{\"MouseX\":120,\"MouseY\":45,\"Button\":\"0\"}");
            CDOMKeyboardMessage Key = JsonConvert.DeserializeObject<CDOMKeyboardMessage>("{\"Key\":\"z\",\"CtrlKey\":true}");
            dynamic Posted = JsonConvert.DeserializeObject(new PaletteDragMessage(new Meldator.HelperClasses.CTransformationTemplate(null, null)).ToJson());

            Assert.Equal(120, Mouse.MouseX);
            Assert.Equal("0", Mouse.Button);
            Assert.True(Key.CtrlKey);
            Assert.Equal("palettedrag", (string)Posted.Type);
        }
    }
}
