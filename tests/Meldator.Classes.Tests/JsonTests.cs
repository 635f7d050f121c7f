using System.Collections;
using Xunit;

namespace Meldator.Tests
{
    public class JsonTests
    {
        // An element's transformations are sent to the page as JSON text and read back from it.
        [Fact]
        public void ElementJsonRoundTrip()
        {
            CJSONString Original = new CJSONString("INPUT", "3", "12", "", "style", "color", "#ff0000");
            Original.AddOrUpdate("", "value", "Account: 42");
            Original.AddOrUpdate("style", "width", "100px");

            CJSONString Parsed = new CJSONString(Original.ToString());

            Assert.Equal("INPUT", Parsed.TagName);
            Assert.Equal("3", Parsed.Row);
            Assert.Equal("12", Parsed.Column);
            Assert.Equal("#ff0000", Parsed.GetAttributeValue("style/color"));
            Assert.Equal("100px", Parsed.GetAttributeValue("style/width"));
            Assert.Equal("Account: 42", Parsed.GetAttributeValue("value"));
            Assert.Equal(Original.ToString(), Parsed.ToString());
        }

        // Row and column are kept only as a pair; without them the id identifies the element.
        [Fact]
        public void IdIsUsedWhenRowOrColumnIsMissing()
        {
            CJSONString Json = new CJSONString(new CJSONString("DIV", "3", "", "grid1", "", "class", "x").ToString());

            Assert.Equal("grid1", Json.Id);
            Assert.Equal(string.Empty, Json.Row);
        }

        // The global transformations window reads Newtonsoft output, where numbers and booleans are bare.
        [Fact]
        public void BareNumbersAndBooleansKeepTheirValues()
        {
            CJSONString Json = new CJSONString("{\"tagName\":\"DIV\",\"row\":3,\"col\":12,\"visible\":true}");

            Assert.Equal("3", Json.Row);
            Assert.Equal("12", Json.Column);
            Assert.Equal("true", Json.GetAttributeValue("visible"));
        }

        [Fact]
        public void ArraysKeepEveryElement()
        {
            Assert.Equal(new ArrayList { "1", "2", "3" }, CJSONParser.ParseJsonArray("[1,2,3]"));
            Assert.Equal(2, CJSONParser.ParseJsonArray("[{\"a\":\"x\"}, {\"a\":\"y\"}]").Count);
        }
    }
}
