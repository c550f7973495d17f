using Android.Graphics;
using Xunit;

namespace SCODIAC.Tests
{
    public class PaintTests : PhoneTest
    {
        [Fact]
        public void ChosenColourAndWidthApplyAtOnceAndAtTheNextStart()
        {
            Open("M1");

            // The palette (980,1820) opens six swatches upward, the fifth is red; the button left
            // of it (790,1820) opens three widths, the lowest is 10.
            Run("tap 980 1820", "tap 980 860", "tap 790 1820", "tap 790 1630");

            Assert.Equal(Color.Red, Tools.ToolP.Color);
            Assert.Equal(10, Tools.ToolP.StrokeWidth);

            Phone = new Phone(Storage);

            Assert.Equal(Color.Red, Tools.ToolP.Color);
            Assert.Equal(10, Tools.ToolP.StrokeWidth);
        }
    }
}
