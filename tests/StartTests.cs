using System.IO;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void BootsToTheMainMenuAndTheLicenceCheckIsRefused()
        {
            string data = HostRun.NewDataFolder();
            string output = HostRun.Run("wait 10\nshow MAIN_MENU", data);

            Assert.Contains("LOADING ENTRYSCENE", output);
            Assert.Contains("Loaded : UI_SCENE", output);
            Assert.Contains("MendelLicenseChecker isValid:False", output);
            Assert.True(File.Exists(Path.Combine(data, "PlayerData.json")) || Directory.GetFiles(data, "*", SearchOption.AllDirectories).Length > 0);
        }
    }
}
