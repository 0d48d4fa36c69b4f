using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

namespace Geriatrix3D.Tests
{
    public class SaveTests
    {
        static void ContinueGame(GameRun run)
        {
            run.ToMainMenu();
            run.Press(1, "DPadDown");
            run.Press(1, "A");
            Assert.Equal(4, run.Manager.menuScreen);
            run.Frame(31);
            run.Press(1, "A"); // OKAY
        }

        [Fact]
        public void ContinueWithoutASaveSaysSoAndStartsANewStreetGame()
        {
            GameRun.With(1, run =>
            {
                if (File.Exists(GameRun.SaveFile)) File.Delete(GameRun.SaveFile);
                Assert.Contains("No saved game exists. A new game has been started!", GameRun.Output(() => ContinueGame(run)));
                Assert.False(run.Manager.menu);
                Assert.True(run.Manager.mainGame);
                Assert.NotEmpty(run.List<SpawnPoint>("mySpawnPointList"));
            });
        }

        [Fact]
        public void ContinueWithASaveAtLevelThreeStartsLevelThree()
        {
            GameRun.With(1, run =>
            {
                Directory.CreateDirectory(Path.GetDirectoryName(GameRun.SaveFile));
                using (Stream file = File.Create(GameRun.SaveFile))
                    new XmlSerializer(typeof(SaveData)).Serialize(file, new SaveData { level = 3 });
                ContinueGame(run);
                Assert.False(run.Manager.menu);
                Assert.Equal(3, run.Player1.currentLevel);
                int[] layout = run.Get<Level>("level").enemyLevel3;
                Assert.Equal(layout.Count(v => v >= 1 && v <= 5), run.List<SpawnPoint>("mySpawnPointList").Count);
            });
        }
    }
}
