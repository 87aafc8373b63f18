using ALLATIA.WinUtil;
using Xunit;

namespace Allatia.Tests.WinUtil
{
    public class ListViewFilterHelperTests
    {
        private static bool Matches(string condition, string pattern, string value)
        {
            ListViewFilterHelper helper = new ListViewFilterHelper(null, null, null, true);
            FilterCondition fc = new FilterCondition { Condition = condition, ConditionValue = pattern, DataType = "String" };
            return helper.ApplyFilter(fc, value);
        }

        [Fact]
        public void AWildcardValueMatchesTheWholeTextNotAPartOfIt()
        {
            Assert.True(Matches("=", "AB*", "abc"));
            Assert.False(Matches("=", "AB*", "xabc"));
            Assert.False(Matches("!=", "AB*", "abc"));
            Assert.True(Matches("!=", "AB*", "xabc"));
        }
    }
}
