using Meldator.HelperClasses;
using Xunit;

namespace Meldator.Tests
{
    public class IntParserTests
    {
        /// <summary>
        /// Sizes come from the page as "112px" or "112r", keys and grid text from the forms; a
        /// leading number is read and anything else gives 0.
        /// </summary>
        [Theory]
        [InlineData("112px", 112)]
        [InlineData("40r", 40)]
        [InlineData(" 07", 7)]
        [InlineData("-3", -3)]
        [InlineData("000000042", 42)]
        [InlineData("", 0)]
        [InlineData(null, 0)]
        [InlineData("auto", 0)]
        [InlineData("99999999999", 0)]
        public void ReadsTheLeadingNumber(string sText, int nExpected)
        {
            Assert.Equal(nExpected, IntParser.Parse(sText));
        }

        [Fact]
        public void PageIdsParseTheirKeyAndSequence()
        {
            CPageID Page = new CPageID("000000042 ", "3", "D");

            Assert.Equal(42, Page.nKey);
            Assert.Equal(3, Page.nSequence);
        }
    }
}
