/*
 * Handles saving and loading progress through the storage device selector, pausing zombie sounds,
 * and turning a level's integer layout array into spawn points, parked cars and pickups. Save and
 * load each begin with a selector call, and the selector's callback does the work.
 * manager.savingGame or manager.loadingGame is set while that callback is pending. A load, whether
 * or not a save exists, wipes every entity list, places the joined players and camera, then
 * rebuilds the level through createEnemySpawnPoints. Each frame, updateSpawnPoints fires points a
 * player has passed and updateZombieBullets moves enemy shots and applies damage, both deleting
 * only after their loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
namespace Geriatrix3D
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws each floating message at its position transformed by the camera view matrix and
        /// invertY. The string is centred on that point by using half its measured size as the
        /// origin, and the transformed Z becomes the layer depth. A null message is drawn as an
        /// empty string. It calls spriteBatch.DrawString, so it has to run between
        /// spriteBatch.Begin and End.
        /// </summary>
        public void drawMessages()
        {
            foreach (Message myMessage in myMessageList)
            {
                myMessage.convertedPosition = Vector3.Transform(myMessage.position, fpsCam.viewMatrix * invertY);
                // Example: text measuring 120 by 30 gets origin (60, 15), so its centre lands on
                // the converted point.
                Vector2 offset = FONTcordia.MeasureString(myMessage.message ?? "") / 2;
                spriteBatch.DrawString(FONTcordia,
                    myMessage.message ?? "",
                    new Vector2(myMessage.convertedPosition.X, myMessage.convertedPosition.Y),
                    myMessage.color,
                    0,
                    offset,
                    myMessage.scale,
                    SpriteEffects.None,
                    myMessage.convertedPosition.Z);  // for layerdepth affects rendering
            }
        }
        /// <summary>
        /// Starts a save only while the Guide is closed. It records player1's current level in
        /// saveData, raises manager.savingGame and opens the device selector, whose callback
        /// SaveToDevice writes the file. An exception while starting the selector is swallowed.
        /// </summary>
        private void InitiateSave()
        {
            //make sure we can do this now
            if (!Guide.IsVisible)
            {
                try
                {
                    saveData.level = player1.currentLevel;
                    manager.savingGame = true;
                    // device is reset to null here; the selector callback assigns the chosen one.
                    device = null;
                    StorageDevice.BeginShowSelector(
                        new
                        AsyncCallback(SaveToDevice), null);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Runs as the selector's callback. If a device was chosen, it opens the container,
        /// replaces any existing save file with saveData written as XML, and disposes the container
        /// to commit the write; with no device nothing is written. Errors are swallowed, and
        /// manager.savingGame is cleared after either outcome, so the flag does not stay raised
        /// after a failed write.
        /// </summary>
        void SaveToDevice(IAsyncResult result)
        {
            // Assign the selected device to the device object.  
            device = StorageDevice.EndShowSelector(result);

            if (device != null)
            {
                // Once you have the storage device you need a storage       
                // container. That in turn is used to open the           
                // stream through which you will be passing your data.
                try
                {
                    // Open a storage container.
                    IAsyncResult containerResult =
                    device.BeginOpenContainer(containerName, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    // Get the StorageContainer back from the asynchronous operation.
                    StorageContainer container =
                    device.EndOpenContainer(containerResult);

                    // Check to see if the save exists.
                    if (container.FileExists(filename))
                        // Delete it so that we can create one fresh.
                        container.DeleteFile(filename);
                    // Create the file. 
                    Stream stream = container.CreateFile(filename);
                    // Convert the object to XML data and put it in the stream.
                    XmlSerializer serializer =
                        new XmlSerializer(typeof(SaveData));

                    // XmlSerializer writes the public fields and properties of SaveData, so
                    // anything added there as a public member is saved without changes here.
                    serializer.Serialize(stream, saveData);

                    // Close the file.
                    stream.Close();
                    // Dispose the container, to commit changes.       
                    container.Dispose();
                    result.AsyncWaitHandle.Close();
                }
                catch
                {
                }
            }
            manager.savingGame = false;
        }
        /// <summary>
        /// Starts a load while the Guide is closed: the curtain alpha goes to 255,
        /// manager.loadingGame is raised and the selector is shown with LoadFromDevice as its
        /// callback. If starting the selector throws, loadingGame is cleared and the menu comes
        /// back on screen 1, item 2.
        /// </summary>
        private void InitiateLoad()
        {
            //make sure we can do this now
            if (!Guide.IsVisible)
            {
                try
                {
                    manager.curtainColor.A = 255;
                    manager.loadingGame = true;
                    device = null;
                    StorageDevice.BeginShowSelector(
                        new
                            AsyncCallback(LoadFromDevice), null);
                }
                catch
                {
                    manager.curtainColor.A = 255;
                    manager.menu = true;
                    manager.menuScreen = 1;
                    manager.menuItem = 2;
                    manager.loadingGame = false;
                }
            }
        }

        /// <summary>
        /// Selector callback that rebuilds the world. It clears every entity list, then opens the
        /// container and restores the saved level if a save file exists. Without a save file it
        /// starts a fresh game at player1's current level and shows a warning. A null result, or
        /// any exception, leaves the world empty and sets menuScreen 1, menuItem 2; only the
        /// exception path also turns the menu on.
        /// </summary>
        void LoadFromDevice(IAsyncResult result)
        {
            // Clearing comes before any storage access, so even a failed load leaves no entities
            // from the previous game in these lists.
            myBloodDeleteList.Clear();
            myBloodList.Clear();
            myBulletDeleteList.Clear();
            myBulletList.Clear();
            myBulletTrailDeleteList.Clear();
            myBulletTrailList.Clear();
            myDustDeleteList.Clear();
            myDustList.Clear();
            myExplosionDeleteList.Clear();
            myExplosionList.Clear();
            myIntersectionBloodDeleteList.Clear();
            myIntersectionBloodList.Clear();
            myIntersectionCarDeleteList.Clear();
            myIntersectionCarList.Clear();
            myIntersectionCloudDeleteList.Clear();
            myIntersectionCloudList.Clear();
            myIntersectionFalseTeethDeleteList.Clear();
            myIntersectionFalseTeethList.Clear();
            myIntersectionSkidMarkDeleteList.Clear();
            myIntersectionSkidMarkList.Clear();
            myMessageDeleteList.Clear();
            myMessageList.Clear();
            myObjectList.Clear();
            myPickupDeleteList.Clear();
            myPickupList.Clear();
            mySpawnPointDeleteList.Clear();
            mySpawnPointList.Clear();
            myZombieBodyPartDeleteList.Clear();
            myZombieBodyPartList.Clear();
            myZombieDeleteList.Clear();
            myZombieList.Clear();

            // A null result skips storage entirely; loadingGame is cleared but menu is left false.
            if (result != null)
            {
                // Get the selected storage device.
                device = StorageDevice.EndShowSelector(result);
                try
                {
                    // Open a storage container.
                    IAsyncResult containerResult =
                        device.BeginOpenContainer(containerName, null, null);

                    // Wait for the WaitHandle to become signaled.
                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer container =
                        device.EndOpenContainer(containerResult);

                    // Close the wait handle.
                    result.AsyncWaitHandle.Close();
                    // A present file restores the saved game; otherwise the else branch sets up a
                    // new game.
                    if (container.FileExists(filename))
                    {
                        Stream stream = container.OpenFile(filename, FileMode.Open);
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(SaveData));
                        // Closed even when the file cannot be read.
                        try { saveData = (SaveData)xmlSerializer.Deserialize(stream); }
                        finally { stream.Close(); container.Dispose(); }
                        // Only the level number is taken from the save. If Deserialize throws, the
                        // finally block still closes the stream and container, and the outer catch
                        // returns to the menu.
                        player1.currentLevel = saveData.level;
                        manager.loadingGame = false;

                        // The lists are cleared again before the rebuild, so the level is built
                        // into empty lists.
                        myBloodDeleteList.Clear();
                        myBloodList.Clear();
                        myBulletDeleteList.Clear();
                        myBulletList.Clear();
                        myBulletTrailDeleteList.Clear();
                        myBulletTrailList.Clear();
                        myDustDeleteList.Clear();
                        myDustList.Clear();
                        myExplosionDeleteList.Clear();
                        myExplosionList.Clear();
                        myIntersectionBloodDeleteList.Clear();
                        myIntersectionBloodList.Clear();
                        myIntersectionCarDeleteList.Clear();
                        myIntersectionCarList.Clear();
                        myIntersectionCloudDeleteList.Clear();
                        myIntersectionCloudList.Clear();
                        myIntersectionFalseTeethDeleteList.Clear();
                        myIntersectionFalseTeethList.Clear();
                        myIntersectionSkidMarkDeleteList.Clear();
                        myIntersectionSkidMarkList.Clear();
                        myMessageDeleteList.Clear();
                        myMessageList.Clear();
                        myObjectList.Clear();
                        myPickupDeleteList.Clear();
                        myPickupList.Clear();
                        mySpawnPointDeleteList.Clear();
                        mySpawnPointList.Clear();
                        myZombieBodyPartDeleteList.Clear();
                        myZombieBodyPartList.Clear();
                        myZombieDeleteList.Clear();
                        myZombieList.Clear();
                        
                        player1.winCondition = 0;
                        FXswitchWeapon.Play();
                        manager.menu = false;
                        manager.curtainColor.A = 255;
                        // Every joined player is placed.
                        if (manager.playersJoined >= 1) player1.position = new Vector3(0, 0, 30);
                        // Example: with 3 players joined, players 1 to 3 go to (0,0,30), (10,0,20)
                        // and (-10,0,20), and player4 keeps its position.
                        if (manager.playersJoined >= 2) player2.position = new Vector3(10, 0, 20);
                        if (manager.playersJoined >= 3) player3.position = new Vector3(-10, 0, 20);
                        if (manager.playersJoined >= 4) player4.position = new Vector3(10, 0, 30);
                        fpsCam.cameraPosition = new Vector3(0, 10, 50);
                        // Must come after the clears, because it only adds spawn points, cars and
                        // pickups to the lists.
                        createEnemySpawnPoints(player1.currentLevel);
                        if (manager.musicOn == true) MediaPlayer.Play(SONGstreets);
                    }
                    else
                    {
                        // No save exists: the container is released and a new game is built at
                        // whatever level player1 currently holds.
                        container.Dispose();
                        FXswitchWeapon.Play();
                        // The message box below takes a list of button labels; a single OK button
                        // is passed.
                        List<string> buttons = new List<string>();
                        buttons.Add("OK");
                        myBloodDeleteList.Clear();
                        myBloodList.Clear();
                        myBulletDeleteList.Clear();
                        myBulletList.Clear();
                        myBulletTrailDeleteList.Clear();
                        myBulletTrailList.Clear();
                        myDustDeleteList.Clear();
                        myDustList.Clear();
                        myExplosionDeleteList.Clear();
                        myExplosionList.Clear();
                        myIntersectionBloodDeleteList.Clear();
                        myIntersectionBloodList.Clear();
                        myIntersectionCarDeleteList.Clear();
                        myIntersectionCarList.Clear();
                        myIntersectionCloudDeleteList.Clear();
                        myIntersectionCloudList.Clear();
                        myIntersectionFalseTeethDeleteList.Clear();
                        myIntersectionFalseTeethList.Clear();
                        myIntersectionSkidMarkDeleteList.Clear();
                        myIntersectionSkidMarkList.Clear();
                        myMessageDeleteList.Clear();
                        myMessageList.Clear();
                        myObjectList.Clear();
                        myPickupDeleteList.Clear();
                        myPickupList.Clear();
                        mySpawnPointDeleteList.Clear();
                        mySpawnPointList.Clear();
                        myZombieBodyPartDeleteList.Clear();
                        myZombieBodyPartList.Clear();
                        myZombieDeleteList.Clear();
                        myZombieList.Clear();

                        if (manager.playersJoined >= 1) player1.position = new Vector3(0, 0, 30);
                        if (manager.playersJoined >= 2) player2.position = new Vector3(10, 0, 20);
                        if (manager.playersJoined >= 3) player3.position = new Vector3(-10, 0, 20);
                        if (manager.playersJoined >= 4) player4.position = new Vector3(10, 0, 30);
                        fpsCam.cameraPosition = new Vector3(0, 10, 50);
                        createEnemySpawnPoints(player1.currentLevel);
                        // BeginShowMessageBox returns at once and no callback is given, so the
                        // game carries on and the button press is not read.
                        Guide.BeginShowMessageBox("Warning", "No saved game exists. A new game has been started!", buttons, 0, MessageBoxIcon.Warning, null, null);
                        if (manager.musicOn == true) MediaPlayer.Play(SONGstreets);
                        manager.curtainColor.A = 255;
                        manager.menu = false;
                        manager.menuScreen = 1;
                        manager.menuItem = 2;
                        // Every player in myPlayerList is reset to 2 lives, health and oxygen 100,
                        // weapon 1, active and not out of lives.
                        foreach (Player player in myPlayerList)
                        {
                            player.lives = 2;
                            player.winCondition = 0;
                            player.health = 100;
                            player.oxygen = 100;
                            player.currentWeapon = 1;
                            player.isActive = true;
                            player.isOutOfLives = false;
                        }
                        manager.introTimer = 0;
                        FXak47[1].Play();
                        // These later assignments override the menuScreen 1 and menuItem 2 set
                        // above, so this path ends on screen 2, item 1.
                        manager.menu = false;
                        manager.menuItem = 1;
                        manager.menuScreen = 2;
                    }
                    // Reached after both the saved-game and the new-game branch.
                    manager.loadingGame = false;
                }
                catch
                {
                    // Any failure lands here, including an unreadable save or a device that cannot
                    // open the container; the menu is shown on screen 1, item 2.
                    manager.loadingGame = false;
                    manager.curtainColor.A = 255;
                    FXswitchWeapon.Play();
                    manager.menu = true;
                    manager.menuScreen = 1;
                    manager.menuItem = 2;
                }
            }
            else
            {
                // Unlike the catch path, menu is set to false here.
                manager.loadingGame = false;
                manager.curtainColor.A = 255;
                FXswitchWeapon.Play();
                manager.menu = false;
                manager.menuScreen = 1;
                manager.menuItem = 2;
            }
        }
        /// <summary>
        /// Sets the paused flag and pauses the skateboard sound of each type 1 zombie whose
        /// instance is currently playing. No other zombie type has its sound touched here.
        /// </summary>
        public void initiatePause()
        {
            manager.gamePaused = true;
            FXswitchWeapon.Play();
            foreach (Zombie zombie in myZombieList)
            {
                if (zombie.type == 1)
                {
                    if (zombie.FXskateboardInstance.State == SoundState.Playing)
                    {
                        zombie.FXskateboardInstance.Pause();
                    }
                }
            }
        }
        /// <summary>
        /// Resumes only instances in the Paused state, so a skateboard sound that had stopped or
        /// never started stays silent after unpausing.
        /// </summary>
        public void initiateUnpause()
        {
            manager.gamePaused = false;
            FXswitchWeapon.Play();
            foreach (Zombie zombie in myZombieList)
            {
                if (zombie.type == 1)
                {
                    if (zombie.FXskateboardInstance.State == SoundState.Paused)
                    {
                        zombie.FXskateboardInstance.Play();
                    }
                }
            }
        }
        /// <summary>
        /// Returns false when no gamer is signed in at that controller index; otherwise the answer
        /// is that gamer's AllowPurchaseContent privilege.
        /// </summary>
        public static bool CanPlayerBuyGame(PlayerIndex player)
        {  // check if a player can buy content.
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            if (gamer == null)
                return false;

            return gamer.Privileges.AllowPurchaseContent;
        }

        /// <summary>
        /// The shared spawnPoint field gets a fresh object on each call, so earlier entries already
        /// in mySpawnPointList are not changed.
        /// </summary>
        public void createSpawnPoint(int xAxis, int type)
        {
            spawnPoint = new SpawnPoint();
            spawnPoint.xAxisPos = xAxis;
            spawnPoint.type = type;
            mySpawnPointList.Add(spawnPoint);
        }

        /// <summary>
        /// Reads the level's layout array, where index i stands for world x = i * 2. Values 1 to 5
        /// become spawn points of that type, 96 to 99 become parked-car objects, and 11 to 20
        /// become pickups 1 to 10; other values add nothing. Example: enemyBase[7] == 12 adds
        /// pickup 2 near x 14.
        /// </summary>
        public void createEnemySpawnPoints(int currentlevel)
        {
            
            // A level outside 1 to 8 matches none of these, so enemyBase keeps its earlier array
            // and that layout is read again.
            if (currentlevel == 1) level.enemyBase = level.enemyLevel1;
            if (currentlevel == 2) level.enemyBase = level.enemyLevel2;
            if (currentlevel == 3) level.enemyBase = level.enemyLevel3;
            if (currentlevel == 4) level.enemyBase = level.enemyLevel4;
            if (currentlevel == 5) level.enemyBase = level.enemyLevel5;
            if (currentlevel == 6) level.enemyBase = level.enemyLevel6;
            if (currentlevel == 7) level.enemyBase = level.enemyLevel7;
            if (currentlevel == 8) level.enemyBase = level.enemyLevel8;
            for (int i = 0; i <= level.enemyBase.Length - 1; i++)
            {
                if (level.enemyBase[i] == 1) createSpawnPoint(i * 2, 1); // skateboard
                if (level.enemyBase[i] == 2) createSpawnPoint(i * 2, 2); // soccer mom
                if (level.enemyBase[i] == 3) createSpawnPoint(i * 2, 3); // business
                if (level.enemyBase[i] == 4) createSpawnPoint(i * 2, 4); // dog
                if (level.enemyBase[i] == 5) createSpawnPoint(i * 2, 5); // wheel chair

                // Parked cars sit at z 0 and pass their code (96 to 99) on as the object type.
                if (level.enemyBase[i] == 96) createObject(new Vector3(i * 2, 0, 0), 96); // parked car black
                if (level.enemyBase[i] == 97) createObject(new Vector3(i * 2, 0, 0), 97); // parkted car  silver
                if (level.enemyBase[i] == 98) createObject(new Vector3(i * 2, 0, 0), 98); // parked car red
                if (level.enemyBase[i] == 99) createObject(new Vector3(i * 2, 0, 0), 99); // parkted car  blue
                // Pickups get random placement: x offset from -5 to 4, height 2, z from 10 to 39,
                // since the upper bound of Random.Next is exclusive.
                if (level.enemyBase[i] == 11) createPickup(1, new Vector3((i * 2) + randomizer.Next(-5, 5), 2, randomizer.Next(10, 40)));
                if (level.enemyBase[i] == 12) createPickup(2, new Vector3((i * 2) + randomizer.Next(-5, 5), 2, randomizer.Next(10, 40)));
                if (level.enemyBase[i] == 13) createPickup(3, new Vector3((i * 2) + randomizer.Next(-5, 5), 2, randomizer.Next(10, 40)));
                if (level.enemyBase[i] == 14) createPickup(4, new Vector3((i * 2) + randomizer.Next(-5, 5), 2, randomizer.Next(10, 40)));
                if (level.enemyBase[i] == 15) createPickup(5, new Vector3((i * 2) + randomizer.Next(-5, 5), 2, randomizer.Next(10, 40)));
                if (level.enemyBase[i] == 16) createPickup(6, new Vector3((i * 2) + randomizer.Next(-5, 5), 2, randomizer.Next(10, 40)));
                if (level.enemyBase[i] == 17) createPickup(7, new Vector3((i * 2) + randomizer.Next(-5, 5), 2, randomizer.Next(10, 40)));
                if (level.enemyBase[i] == 18) createPickup(8, new Vector3((i * 2) + randomizer.Next(-5, 5), 2, randomizer.Next(10, 40)));
                if (level.enemyBase[i] == 19) createPickup(9, new Vector3((i * 2) + randomizer.Next(-5, 5), 2, randomizer.Next(10, 40)));
                if (level.enemyBase[i] == 20) createPickup(10, new Vector3((i * 2) + randomizer.Next(-5, 5), 2, randomizer.Next(10, 40)));
            }
        }

        /// <summary>
        /// Fires each spawn point once a player's x is past its xAxisPos, creating enemies scaled
        /// by manager.playersJoined, and queues the point for removal. Removal waits for the second
        /// loop because changing mySpawnPointList inside its own foreach would throw.
        /// </summary>
        public void updateSpawnPoints()
        {
            foreach (SpawnPoint spawnPoint in mySpawnPointList)
            {
                // The point fires once, for the first player found past it.
                foreach (Player player in myPlayerList)
                {
                    // Strictly greater: a player standing exactly at xAxisPos does not trigger the
                    // point.
                    if (player.position.X > (spawnPoint.xAxisPos))
                    {
                        if (spawnPoint.type == 1)
                        {
                            // Example: 2 players give 2 skateboard zombies, and 4 players give 3;
                            // from 3 players up, one fewer than the player count is created.
                            if (manager.playersJoined < 3)
                            {
                                for (int i = 1; i <= manager.playersJoined; i++)
                                {
                                    createSkateboardZombie();
                                }
                            }
                            else
                            {
                                for (int i = 1; i <= manager.playersJoined - 1; i++)
                                {
                                    createSkateboardZombie();
                                }
                            }
                            mySpawnPointDeleteList.Add(spawnPoint);
                        }
                        if (spawnPoint.type == 2)
                        {
                            // Random.Next(1, 6) picks startle sound 1 to 5; index 0 is never
                            // chosen.
                            FXzombieStartle[randomizer.Next(1, 6)].Play();
                            for (int i = 1; i <= manager.playersJoined; i++)
                            {
                                // Each zombie gets its own random argument of 1 or 2.
                                createGranZombie(randomizer.Next(1, 3));
                            }
                            mySpawnPointDeleteList.Add(spawnPoint);
                        }
                        if (spawnPoint.type == 3)
                        {
                            FXzombieStartle[randomizer.Next(1, 6)].Play();
                            for (int i = 1; i <= manager.playersJoined; i++)
                            {
                                createJoggerZombie(randomizer.Next(1, 3));
                            }
                            mySpawnPointDeleteList.Add(spawnPoint);
                        }
                        if (spawnPoint.type == 4)
                        {
                            for (int i = 1; i <= manager.playersJoined; i++)
                            {
                                createDogZombie(randomizer.Next(1, 3));
                            }
                            mySpawnPointDeleteList.Add(spawnPoint);
                        }
                        if (spawnPoint.type == 5) // single wheelchair zombie
                        {
                            // Only one zombie is created, whatever the player count.
                            createWheelChairZombie();
                            mySpawnPointDeleteList.Add(spawnPoint);
                        }
                        break;

                    }
                }
            }
            foreach (SpawnPoint spawnPoint in mySpawnPointDeleteList)
            {
                mySpawnPointList.Remove(spawnPoint);
            }
            mySpawnPointDeleteList.Clear();
        }

        /// <summary>
        /// Creates an enemy shot at the given position, moved by -0.5 in x and +0.5 in y. Damage
        /// and speed grow with player1's level. Example: level 3 gives damage 24 and speed 0.5 + 3
        /// / 4 = 0.5 + 0 = 0.5, since the division is integer; level 4 gives speed 1.5.
        /// </summary>
        public void createZombieBullet(Vector3 position)
        {
            zombieBullet = new ZombieBullet();
            zombieBullet.position = position;
            zombieBullet.position.X -= 0.5f; // offset it so that hits the player
            zombieBullet.position.Y += 0.5f; // offset it so that hits the player
            zombieBullet.origin = new Vector2(25, 25);
            zombieBullet.scale = 0.01f;
            zombieBullet.damage = (8 * player1.currentLevel);
            zombieBullet.speed = 0.5f + player1.currentLevel / 4;
            zombieBullet.color = Color.White;
            myZombieBulletList.Add(zombieBullet);
        }


        /// <summary>
        /// Moves each shot along +Z by its speed on every call, queues it once Z exceeds 50, and
        /// damages any living player within 2 units in the X-Z plane; height is ignored.
        /// </summary>
        public void updateZombieBullets()
        {
            foreach (ZombieBullet zombieBullet in myZombieBulletList)
            {
                zombieBullet.position.Z += zombieBullet.speed;
                if (zombieBullet.position.Z > 50) myZombieBulletDeleteList.Add(zombieBullet);
                // This loop does not stop at the first hit, so one shot can hurt several nearby
                // players in the same call. A shot past Z 50 that also hits is queued twice, and
                // the second Remove simply finds nothing.
                foreach (Player player in myPlayerList)
                {

                    // Players at 0 health or below are skipped and take no further damage.
                    if (player.health > 0)
                    {
                        if (Vector2.Distance(new Vector2(zombieBullet.position.X, zombieBullet.position.Z), new Vector2(player.position.X, player.position.Z)) < 2) // if the bullet is within 2 units of the player...
                        {
                            player.markerColor.A = 250;
                            player.injury = true;
                            // Health is not clamped: 10 health hit for 24 becomes -14.
                            player.health -= zombieBullet.damage;
                            FXpain[randomizer.Next(1, 6)].Play();
                            myZombieBulletDeleteList.Add(zombieBullet);
                        }
                    }
                }

            }

            // Removal is deferred for the same reason as with spawn points: the list cannot change
            // inside its own foreach.
            if (myZombieBulletDeleteList.Count > 0)
            {
                foreach (ZombieBullet zombieBullet in myZombieBulletDeleteList)
                {
                    myZombieBulletList.Remove(zombieBullet);
                }
                myZombieBulletDeleteList.Clear();
            }
        }
    }
}
