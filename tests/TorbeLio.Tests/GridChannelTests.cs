using TorbeLio;
using TorbeLio.Model;
using Xunit;

namespace TorbeLio.Tests
{
    public class GridChannelTests
    {
        [Fact]
        public void Probe()
        {
            SelsaVikDSPToolAPI.initCommData();
            var ch = new GridChannel(1, null);
            Assert.Equal(1, ch.ChannelNo);
        }
    }
}
