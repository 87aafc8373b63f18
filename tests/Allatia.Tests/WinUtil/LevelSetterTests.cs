using ALLATIA.Controls.ColorMapping;
using Xunit;

namespace Allatia.Tests.WinUtil
{
    public class LevelSetterTests
    {
        [Fact]
        public void TheModeValueIsDerivedFromTheOtherTwo()
        {
            LevelSetter setter = new LevelSetter();
            setter.Mode = LevelSetter.SetterMode.Min;
            setter.Max = -40;
            setter.Spacing = 10;
            setter.NumberOfLevels = 4;
            setter.Min = 5;
            Assert.Equal(-70, setter.Min);

            setter.SetLevels();
            Assert.Equal(new double[] { -70, -60, -50, -40 }, setter.Values);
        }

        [Fact]
        public void ScaledLevelsRoundInDisplayUnitsAndOneLevelIsTheMidpoint()
        {
            LevelSetter setter = new LevelSetter();
            setter.UnitsScalingFactor = 1000;
            setter.DecimalPlaces = 0;
            setter.Min = 0.0004;
            setter.Max = 1.0004;
            setter.SetLevels();
            Assert.Equal(new double[] { 0.5 }, setter.Values);

            setter.NumberOfLevels = 3;
            setter.SetLevels();
            Assert.Equal(new double[] { 0, 0.5, 1.0 }, setter.Values);
        }
    }
}
