/*
 * Plays the street: each level's layout is built into spawn points, objects and pickups, and then
 * walking, shooting, pickups, breathing, a blocking car, grenade smoke, body parts, death and
 * pausing are tested. Most tests clear the spawn point list first so no zombie from the layout
 * enters the scene. They then make only the entities they need through the game's create methods
 * and drive the player with held stick and trigger values.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace Geriatrix3D.Tests
{
    public class StreetTests
    {
        /// <summary>
        /// The layout's spawn points (1 to 5), objects (96 to 99) and pickups (11 to 20, one of each)
        /// are all in the game's lists.
        /// </summary>
        static void AssertBuilt(GameRun run, int[] layout)
        {
            // For a layout of 3, 0, 97, 12, 5, AssertBuilt expects two spawn points, one object
            // and one pickup; values 6 to 10 and 21 to 95 are counted in no list.
            Assert.Equal(layout.Count(v => v >= 1 && v <= 5), run.List<SpawnPoint>("mySpawnPointList").Count);
            Assert.Equal(layout.Count(v => v >= 96), run.List<Object>("myObjectList").Count);
            Assert.Equal(layout.Count(v => v >= 11 && v <= 20), run.List<Pickup>("myPickupList").Count);
        }

        [Fact]
        public void NewGameBuildsLevelOneAndWalkingRightBringsOutTheZombiesOfThePointsPassed()
        {
            GameRun.With(2, run =>
            {
                run.ToStreet(2);
                AssertBuilt(run, run.Get<Level>("level").enemyLevel1);
                Assert.Empty(run.List<Zombie>("myZombieList"));

                // The point with the smallest X is the first one the player reaches walking right
                // from the start.
                SpawnPoint first = run.List<SpawnPoint>("mySpawnPointList").OrderBy(p => p.xAxisPos).First();
                run.Hold(1, "LeftX", 1);
                run.Until(() => run.Player1.position.X > first.xAxisPos + 1);
                run.Hold(1, "LeftX", 0);
                Assert.NotEmpty(run.List<Zombie>("myZombieList"));
                // Passing a point brings out its zombies and takes the point off the list.
                Assert.DoesNotContain(first, run.List<SpawnPoint>("mySpawnPointList"));

                // Both players past a gran point: one gran a player, once.
                run.List<Zombie>("myZombieList").Clear();
                // Both players are put at the same X with a type 2 point 5 behind them, so one
                // frame passes it for both; two zombies mean one gran for each player.
                run.Get<Player>("player2").position.X = run.Player1.position.X;
                run.Game.createSpawnPoint((int)run.Player1.position.X - 5, 2);
                run.Frame();
                Assert.Equal(2, run.List<Zombie>("myZombieList").Count);
            });
        }

        [Fact]
        public void EveryLayoutBuildsItsSpawnPointsObjectsAndPickups()
        {
            GameRun.With(1, run =>
            {
                run.ToStreet();
                Level level = run.Get<Level>("level");
                int[][] layouts = { level.enemyLevel1, level.enemyLevel2, level.enemyLevel3, level.enemyLevel4,
                    level.enemyLevel5, level.enemyLevel6, level.enemyLevel7, level.enemyLevel8 };
                for (int n = 1; n <= 8; n++)
                {
                    // Each level's three lists are emptied and rebuilt through
                    // createEnemySpawnPoints, and one frame runs after each build so the new
                    // entities go through an update.
                    run.List<SpawnPoint>("mySpawnPointList").Clear();
                    run.List<Object>("myObjectList").Clear();
                    run.List<Pickup>("myPickupList").Clear();
                    run.Game.createEnemySpawnPoints(n);
                    int[] layout = layouts[n - 1];
                    Assert.True(layout.Length <= 225, "level " + n + " reaches the crossing");
                    Assert.DoesNotContain(17, layout);
                    AssertBuilt(run, layout);
                    run.Frame();
                }
            });
        }

        [Fact]
        public void StickMovesRightTriggerFiresOneBulletAndAHitTakesTheZombiesHealthAndShowsTheDamage()
        {
            GameRun.With(1, run =>
            {
                run.ToStreet();
                run.List<SpawnPoint>("mySpawnPointList").Clear();
                Player player = run.Player1;
                float x = player.position.X;
                run.Hold(1, "LeftX", 1);
                run.Frame(10);
                run.Hold(1, "LeftX", 0);
                Assert.True(player.position.X > x);

                // The gran is 12 units ahead on the player's Z, in the path of a bullet fired to
                // the right.
                run.Game.createGranZombie(new Vector3(player.position.X + 12, 0, player.position.Z), 1);
                Zombie gran = run.List<Zombie>("myZombieList").Single();
                var bullets = run.List<Bullet>("myBulletList");
                run.Hold(1, "RightTrigger", 1);
                // The trigger is held only until the first bullet appears, so exactly one shot is
                // fired; the direct createBullet call that follows must add nothing to the list.
                run.Until(() => bullets.Count > 0);
                run.Hold(1, "RightTrigger", 0);
                Assert.Single(bullets);
                run.Game.createBullet(player.position, 1, 0, 10, Vector2.Zero); // no such weapon
                Assert.Single(bullets);

                run.Until(() => gran.health < 100);
                // The gran's health starts at 100 and drops by player.damage[1], and the same
                // number is shown as a message.
                Assert.Equal(100 - player.damage[1], gran.health);
                Assert.Contains(run.List<Message>("myMessageList"), m => m.message == "" + player.damage[1]);
            });
        }

        [Fact]
        public void AWeaponPickupChangesTheWeaponAndAFirstAidKitRestoresHealth()
        {
            GameRun.With(1, run =>
            {
                run.ToStreet();
                run.List<SpawnPoint>("mySpawnPointList").Clear();
                run.List<Pickup>("myPickupList").Clear();
                Player player = run.Player1;
                // Pickup 3 is put 3 units ahead, so walking right collects it within 100 frames
                // and makes currentWeapon 3.
                run.Game.createPickup(3, new Vector3(player.position.X + 3, 2, player.position.Z));
                run.Hold(1, "LeftX", 1);
                run.Until(() => player.currentWeapon == 3, 100);

                // From health 50, pickup 10 restores 25, so health must be 75 after five more
                // frames, which shows the kit was taken only once.
                player.health = 50;
                run.Game.createPickup(10, new Vector3(player.position.X + 3, 2, player.position.Z));
                run.Until(() => player.health > 50, 100);
                run.Hold(1, "LeftX", 0);
                run.Frame(5);
                Assert.Equal(75, player.health);
            });
        }

        [Fact]
        public void BStopsThePlayerToBreatheUntilOxygenIsFull()
        {
            GameRun.With(1, run =>
            {
                run.ToStreet();
                Player player = run.Player1;
                // With oxygen at 30, B starts breathing; the held stick must not move the player
                // until oxygen reaches 100 and oxygenMode ends.
                player.oxygen = 30;
                run.Press(1, "B");
                Assert.True(player.oxygenMode);
                float x = player.position.X;
                run.Hold(1, "LeftX", 1);
                run.Frame(10);
                Assert.Equal(x, player.position.X);
                run.Until(() => !player.oxygenMode);
                run.Hold(1, "LeftX", 0);
                Assert.Equal(100, player.oxygen);
            });
        }

        [Fact]
        public void AParkedCarBlocksTheWay()
        {
            GameRun.With(1, run =>
            {
                run.ToStreet();
                run.List<SpawnPoint>("mySpawnPointList").Clear();
                run.List<Object>("myObjectList").Clear();
                Player player = run.Player1;
                // A type 99 object 12 units ahead is then moved onto the player's Z so that it
                // stands in the path.
                run.Game.createObject(new Vector3(player.position.X + 12, 0, 0), 99);
                Object car = run.List<Object>("myObjectList").Single();
                car.position.Z = player.position.Z;
                run.Hold(1, "LeftX", 1);
                run.Frame(120);
                run.Hold(1, "LeftX", 0);
                // After 120 frames of walking, the player is held 9 units short of the car's X.
                Assert.Equal(car.position.X - 9, player.position.X);
            });
        }

        [Fact]
        public void AGrenadeLeavesATrailOfSmokeThatStartsAtItsScaleFadesAndIsRemoved()
        {
            GameRun.With(1, run =>
            {
                run.ToStreet();
                run.List<SpawnPoint>("mySpawnPointList").Clear();
                run.Player1.currentWeapon = 5;
                var trails = run.List<BulletTrail>("myBulletTrailList");
                run.Hold(1, "RightTrigger", 1);
                // With weapon 5, a held trigger must leave a trail within 300 frames.
                run.Until(() => trails.Count > 0, 300);
                run.Hold(1, "RightTrigger", 0);
                BulletTrail first = trails[0];
                // createTrail is given 0.001 and grows 0.001 an update.
                Assert.Equal(0.002f, first.scale, 4);
                Assert.Equal(254, first.color.A);
                // The first trail's alpha is already one step down, at 254; it must leave the list
                // before the rest clear.
                run.Until(() => !trails.Contains(first), 300);
                run.Until(() => trails.Count == 0, 400);
            });
        }

        [Fact]
        public void AKilledGranBreaksIntoSixPartsThatFlyUpLandFadeAndAreRemoved()
        {
            GameRun.With(1, run =>
            {
                run.ToStreet();
                run.List<SpawnPoint>("mySpawnPointList").Clear();
                Player player = run.Player1;
                run.Game.createGranZombie(new Vector3(player.position.X + 10, 0, player.position.Z), 1);
                // Health 5 lets the first hit kill the gran, which takes it off the zombie list
                // and leaves six body parts.
                run.List<Zombie>("myZombieList").Single().health = 5;
                var parts = run.List<ZombieBodyPart>("myZombieBodyPartList");
                run.Hold(1, "RightTrigger", 1);
                run.Until(() => parts.Count > 0);
                run.Hold(1, "RightTrigger", 0);
                Assert.Equal(6, parts.Count);
                Assert.Empty(run.List<Zombie>("myZombieList"));

                var all = parts.ToList();
                // Three frames after the kill every part is above the ground; then they must all
                // land at Y 0 and begin to fade before the list empties.
                run.Frame(3);
                Assert.All(all, p => Assert.True(p.position.Y > 0));
                run.Until(() => all.All(p => p.position.Y == 0 && p.color.A < 255));
                // On the ground a part fades one step every other update.
                run.Until(() => parts.Count == 0, 700);
            });
        }

        [Fact]
        public void AConvertedPlayerGetsARedMessageThenGameOverTheLostScreenAndAReturnsToSignIn()
        {
            GameRun.With(1, run =>
            {
                run.ToStreet();
                run.List<SpawnPoint>("mySpawnPointList").Clear();
                // Health 0 converts the player within two frames: a red CONVERTED! message appears
                // and gameStart becomes 2.
                run.Player1.health = 0;
                run.Frame(2);
                Message converted = run.List<Message>("myMessageList").Single(m => m.message == "CONVERTED!");
                Assert.Equal(Color.Red.R, converted.color.R);
                Assert.Equal(0, converted.color.G);
                Assert.Equal(2, run.Manager.gameStart);

                // winCondition 1 is the lost screen; after 130 frames, A takes the player back to
                // sign-in.
                run.Until(() => run.Player1.winCondition == 1, 300);
                run.Frame(130);
                run.Press(1, "A");
                Assert.True(run.Manager.menu);
                Assert.Equal(1, run.Manager.menuScreen);
            });
        }

        [Fact]
        public void StartPausesAResumesAndBLeavesForSignIn()
        {
            GameRun.With(1, run =>
            {
                run.ToStreet();
                // While paused, a held stick must not move the player; A resumes, and B both
                // unpauses and returns to the sign-in screen.
                run.Press(1, "Start");
                Assert.True(run.Manager.gamePaused);
                float x = run.Player1.position.X;
                run.Hold(1, "LeftX", 1);
                run.Frame(5);
                run.Hold(1, "LeftX", 0);
                Assert.Equal(x, run.Player1.position.X);
                run.Press(1, "A");
                Assert.False(run.Manager.gamePaused);

                run.Press(1, "Start");
                run.Press(1, "B");
                Assert.False(run.Manager.gamePaused);
                Assert.True(run.Manager.menu);
                Assert.Equal(1, run.Manager.menuScreen);
            });
        }
    }
}
