using Xunit;

namespace Insight_Import_Tool.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void Placeholder() { Assert.True(Util.IsAttributeByte(0x20)); }
    }
}
