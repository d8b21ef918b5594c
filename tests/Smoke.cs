using Xunit;
namespace PenSuite.Tests
{
    public class Smoke { [Fact] public void Runs() { Assert.True(true); } }
}
