using Xunit;

namespace TalraFen.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void FirstStartFetchesTheClientAndOpensLogin()
        {
            var screen = Start(fresh: true);
            Assert.Contains("== LoginActivity ==", screen);
            Assert.Contains("\"shortName\":\"it\"", File.ReadAllText(Path.Combine(Home, "clientJsonSettings.txt")));
            Assert.False(File.Exists(Path.Combine(Home, "language.txt")));
        }
    }
}
