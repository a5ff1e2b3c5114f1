using BravaRex.Common;
using Xunit;

namespace BravaRex.Tests
{
    public class ControlIdHelperTests
    {
        [Fact]
        public void ControlIdToControlName_ReturnsTheNameOfAKnownId()
        {
            Assert.Equal("TurboModeEnable", ControlIdHelper.ControlIdToControlName(ControlIdHelper.TurboModeEnable));
        }
    }
}
