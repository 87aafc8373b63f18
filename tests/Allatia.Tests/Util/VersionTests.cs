using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.Util
{
    public class VersionTests
    {
        [Fact]
        public void HigherPartDecidesBeforeLowerParts()
        {
            Version v821 = new Version(8, 2, 1, 0);
            Assert.True(new Version(8, 1, 9, 99).LessThan(v821));
            Assert.True(new Version(8, 2, 1, 1).GreaterThan(v821));
            Assert.True(new Version(9, 0, 0, 0).GreaterThan(v821));
            Assert.False(new Version(8, 2, 1, 0).LessThan(v821));
            Assert.False(new Version(8, 2, 1, 0).GreaterThan(v821));
        }
    }
}
