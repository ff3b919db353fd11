using Xunit;

namespace Tests
{
    public class BuildTests
    {
        [Fact]
        public void HiddenStringLookupAnswersPlaceholder()
        {
            Assert.Equal("S82", StringResources.tfi1g3XrJS(82));
        }
    }
}
