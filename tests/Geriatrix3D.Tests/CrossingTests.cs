/*
 * Drives a one-player run onto the street, into the road crossing and across it. It checks the
 * crossing's countdown, death by car and the respawn, and what finishing the crossing does at
 * levels one, two and eight. Purchased wraps a run with Guide.IsTrialMode off and restores it
 * afterwards, so the trial test and the purchased tests see different endings. The save tests
 * delete GameRun.SaveFile first, so a file found afterwards can only come from that run.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Geriatrix3D.Tests
{
    public class CrossingTests
    {
        /// <summary>
        /// Runs body with the GamerServices stand-in out of trial mode, as after a purchase.
        /// </summary>
        static void Purchased(Action body)
        {
            Guide.IsTrialMode = false;
            // Trial mode is set back in a finally block so a failing body cannot leave the tests
            // that run after it out of trial mode.
            try { body(); }
            finally { Guide.IsTrialMode = true; }
        }

        [Fact]
        public void PassingX450StartsTheCrossingWhereCarsKillAReturnsToTheKerbAndCrossingStartsTheNextLevel()
        {
            GameRun.With(1, run =>
            {
                run.ToStreet();
                run.WalkIntoTheCrossing();
                Assert.Equal(10, run.Manager.intersectionCountdownCounter);
                IntersectionPlayer crossing = run.List<IntersectionPlayer>("myIntersectionPlayerList")[0];

                // The stick does nothing during the countdown, and walks after it.
                Vector2 kerb = crossing.position;
                run.Hold(1, "LeftY", 1);
                run.Frame(5);
                Assert.Equal(kerb, crossing.position);
                // Setting the countdown to 1 skips most of the wait; the stick, still held, then
                // has to move the player within 100 frames.
                run.Manager.intersectionCountdownCounter = 1;
                run.Until(() => crossing.position != kerb, 100);
                run.Hold(1, "LeftY", 0);

                // A car driving along lane 4 meets the player standing in it.
                run.List<IntersectionCar>("myIntersectionCarList").Clear();
                // The car list was cleared so that only the car made here can hit the player, who
                // is put at 200, 510 in its lane.
                crossing.position = new Vector2(200, 510);
                run.Game.createIntersectionCar(4, 5, 1);
                run.Until(() => !crossing.isAlive, 100);
                // After the death, A brings the player back alive at Y 620, which is 100 above the
                // bottom of the 720-high screen.
                run.Press(1, "A");
                Assert.True(crossing.isAlive);
                Assert.Equal(720 - 100, crossing.position.Y);

                run.CrossTheRoad();
                Assert.True(run.Manager.mainGame);
                Assert.False(run.Manager.menu);
                Assert.Equal(2, run.Player1.currentLevel);
                Assert.Equal(0, run.Player1.position.X);
                Assert.NotEmpty(run.List<SpawnPoint>("mySpawnPointList"));
            });
        }

        [Fact]
        public void InTrialModeFinishingTheCrossingAfterLevelTwoReturnsToSignInWithTheTrialMessage()
        {
            GameRun.With(1, run =>
            {
                // Removing any old save lets the last assertion show that a trial game writes
                // none.
                if (File.Exists(GameRun.SaveFile)) File.Delete(GameRun.SaveFile);
                run.ToStreet();
                run.Player1.currentLevel = 2;
                run.CrossTheRoad();
                Assert.True(run.Manager.menu);
                Assert.Equal(1, run.Manager.menuScreen);
                Assert.True(run.Manager.trialModeExceeded);
                Assert.False(File.Exists(GameRun.SaveFile));
            });
        }

        [Fact]
        public void AfterACrossingThePurchasedGameSavesTheNewLevel()
        {
            Purchased(() => GameRun.With(1, run =>
            {
                if (File.Exists(GameRun.SaveFile)) File.Delete(GameRun.SaveFile);
                run.ToStreet();
                run.CrossTheRoad();
                // The save file is read back as XML into SaveData; level 2 is the level reached by
                // crossing from level 1, and savingGame must be false again once the write is
                // done.
                var saved = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(new StringReader(File.ReadAllText(GameRun.SaveFile)));
                Assert.Equal(2, saved.level);
                Assert.False(run.Manager.savingGame);
            }));
        }

        [Fact]
        public void FinishingTheCrossingAfterLevelEightShowsTheWinScreen()
        {
            Purchased(() => GameRun.With(1, run =>
            {
                run.ToStreet();
                run.Player1.currentLevel = 8;
                run.CrossTheRoad();
                Assert.Equal(2, run.Player1.winCondition);
                // winCondition 2 is the win screen; as with the lost screen in StreetTests, 130
                // frames pass before A takes the player back to sign-in.
                run.Frame(130);
                run.Press(1, "A");
                Assert.True(run.Manager.menu);
                Assert.Equal(1, run.Manager.menuScreen);
            }));
        }
    }
}
