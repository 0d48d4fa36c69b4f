/*
 * Exercises Continue, item 2 of the main menu. Without a save it reports that and starts a new
 * street game; with a SaveData file at level 3 it starts level 3 with every player back at the
 * start. ContinueGame reaches screen 4, waits 31 frames and presses OKAY.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Xunit;

namespace Geriatrix3D.Tests
{
    public class SaveTests
    {
        static void ContinueGame(GameRun run, int players = 1)
        {
            run.ToMainMenu(players);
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
                // The save is removed first so that the no-save path runs whatever an earlier test
                // left behind.
                if (File.Exists(GameRun.SaveFile)) File.Delete(GameRun.SaveFile);
                Assert.Contains("No saved game exists. A new game has been started!", GameRun.Output(() => ContinueGame(run)));
                Assert.False(run.Manager.menu);
                Assert.True(run.Manager.mainGame);
                Assert.NotEmpty(run.List<SpawnPoint>("mySpawnPointList"));
            });
        }

        [Fact]
        public void ContinueWithASaveAtLevelThreeStartsLevelThreeWithEveryPlayerAtTheStart()
        {
            GameRun.With(2, run =>
            {
                // The save's folder is created before the file, and the using block closes the
                // file before the game reads it.
                Directory.CreateDirectory(Path.GetDirectoryName(GameRun.SaveFile));
                using (Stream file = File.Create(GameRun.SaveFile))
                    new XmlSerializer(typeof(SaveData)).Serialize(file, new SaveData { level = 3 });
                ContinueGame(run, 2);
                Assert.False(run.Manager.menu);
                Assert.Equal(3, run.Player1.currentLevel);
                Assert.Equal(new Vector3(0, 0, 30), run.Player1.position);
                Assert.Equal(new Vector3(10, 0, 20), run.Get<Player>("player2").position);
                int[] layout = run.Get<Level>("level").enemyLevel3;
                // The spawn points are counted against the values 1 to 5 of level 3's layout,
                // showing that level 3 was built and not just numbered.
                Assert.Equal(layout.Count(v => v >= 1 && v <= 5), run.List<SpawnPoint>("mySpawnPointList").Count);
            });
        }
    }
}
