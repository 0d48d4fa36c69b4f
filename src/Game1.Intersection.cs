/*
 * Runs a mini-game in which up to four players steer walkers upward past lanes of cars, and draws
 * it. updateIntersectionGame is called once per tick with all four gamepads and the keyboard. Each
 * tick it runs a countdown, then handles respawns, walking, goal checks, level advance and clouds,
 * and always handles cars, braking, collisions and effect lists. At its end it stores the pads so
 * the next call can detect fresh A presses. Every moving-object list is pruned through a matching
 * delete list after its loop. drawIntersectionGame renders this state in three sprite batches and
 * also fades the curtain alpha, while createSkidMark and updateSkidMarks keep the skid mark list
 * that braking cars feed.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Geriatrix3D
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Advances the game by one tick. While intersectionCountdownCounter is above zero only the
        /// countdown step runs in the if/else. Cars still spawn, move and hit players during the
        /// countdown, because the car, splat and skid code sits after the if/else. Player input,
        /// goal checks and clouds run only in the else branch. Pad states must be passed fresh on
        /// each call; the last-state copies written at the end are what turn a held A into a single
        /// press.
        /// </summary>
        public void updateIntersectionGame(GamePadState padState1, GamePadState padState2, GamePadState padState3, GamePadState padState4, KeyboardState keyState)
        {
            //*****************
            // START COUNTDOWN
            //*****************

            if (manager.intersectionCountdownCounter > 0)
            {

                // Countdown step: the timer counts ticks, and each time it reaches
                // intersectionCountdownSpeed the counter drops by one with a horn. With speed 60
                // and counter 3, the horn sounds on ticks 60, 120 and 180. The third drop, to 0,
                // hands control to the else branch, where "GO!" is drawn while the counter is
                // exactly 0.
                manager.intersectionCountdownTimer += 1;

                if (manager.intersectionCountdownTimer >= manager.intersectionCountdownSpeed)
                {

                    FXcarHorn1.Play();
                    manager.intersectionCountdownTimer = 0;
                    manager.intersectionCountdownCounter -= 1;

                }
            }

            //**************
            // MAIN SECTION
            //**************

            else
            {

                // Checking State first means Play is issued only when the sound is not already
                // running.
                if (FXintersectionBackgroundInstance.State == SoundState.Stopped) FXintersectionBackgroundInstance.Play();

                // The timer keeps running after the countdown, but with a strict > here, so each
                // step takes speed + 1 ticks. The counter keeps going below zero. The step from 0
                // to -1 ends the "GO!" text and sounds the truck horn once, since later steps
                // reach -2, -3 and so on and never match -1 again.
                manager.intersectionCountdownTimer += 1;

                if (manager.intersectionCountdownTimer > manager.intersectionCountdownSpeed)
                {

                    manager.intersectionCountdownTimer = 0;
                    manager.intersectionCountdownCounter -= 1;

                    if (manager.intersectionCountdownCounter == -1) FXtruckHorn.Play();
                }

                // Respawn pass, run only while the game is not paused. Each listed player checks
                // only its own pad. A press counts when A is down now and was up in the stored
                // previous state, so holding A revives only once. A revived player is put back at
                // screenHeight - 100, near the bottom edge, with X and rotation left as they were.
                foreach (IntersectionPlayer player in myIntersectionPlayerList)
                {

                    if (manager.gamePaused == false) // game not paused
                    {


                        if (padState1.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A))
                        {
                            if (player.playerNumber == 1 && player.isAlive == false)
                            {
                                player.isAlive = true;
                                player.position.Y = screenHeight - 100;
                            }

                        }
                        if (padState2.IsButtonDown(Buttons.A) && lastPadState2.IsButtonUp(Buttons.A))
                        {
                            if (player.playerNumber == 2 && player.isAlive == false)
                            {
                                player.isAlive = true;
                                player.position.Y = screenHeight - 100;
                            }

                        }
                        if (padState3.IsButtonDown(Buttons.A) && lastPadState3.IsButtonUp(Buttons.A))
                        {
                            if (player.playerNumber == 3 && player.isAlive == false)
                            {
                                player.isAlive = true;
                                player.position.Y = screenHeight - 100;
                            }

                        }
                        if (padState4.IsButtonDown(Buttons.A) && lastPadState4.IsButtonUp(Buttons.A))
                        {
                            if (player.playerNumber == 4 && player.isAlive == false)
                            {
                                player.isAlive = true;
                                player.position.Y = screenHeight - 100;
                            }

                        }


                    } // game not paused


                } // foreach

                //*****************
                // INTERSECTION GAME
                //*****************

                if (intersectionGame.falseTeethGame == false)
                {

                    // Lane-crossing mode (falseTeethGame false): the round ends once enough active
                    // players stand in the top strip at the same time.
                    if (FXintersectionBackgroundInstance.State == SoundState.Playing) FXintersectionBackgroundInstance.Stop();

                    // activePlayersExited is rebuilt from zero every tick, so a player who walks
                    // back down below Y 100 stops counting.
                    intersectionGame.activePlayersExited = 0;

                    foreach (IntersectionPlayer player in myIntersectionPlayerList)
                    {
                        if (player.isAlive)
                        {
                            // Only living players update their goal flag: blue at Y < 100, white
                            // otherwise. A dead player keeps whatever hasReachedSideOfRoad it had
                            // when it died, and that value still feeds the count below.
                            if (player.position.Y < 100)
                            {
                                player.hasReachedSideOfRoad = true;
                                player.color = Color.Blue;
                            }

                            else
                            {
                                player.hasReachedSideOfRoad = false;
                                player.color = Color.White;
                            }
                        }

                        // A player adds to the count only when the activeN flag for its number is
                        // set, so inactive slots cannot finish the round. The four checks are
                        // exclusive by playerNumber, so each player adds at most one.
                        if (intersectionGame.player1Active)
                        {
                            if (player.playerNumber == 1 && player.hasReachedSideOfRoad) intersectionGame.activePlayersExited += 1;
                        }
                        if (intersectionGame.player2Active)
                        {
                            if (player.playerNumber == 2 && player.hasReachedSideOfRoad) intersectionGame.activePlayersExited += 1;
                        }
                        if (intersectionGame.player3Active)
                        {
                            if (player.playerNumber == 3 && player.hasReachedSideOfRoad) intersectionGame.activePlayersExited += 1;
                        }
                        if (intersectionGame.player4Active)
                        {
                            if (player.playerNumber == 4 && player.hasReachedSideOfRoad) intersectionGame.activePlayersExited += 1;
                        }

                    }

                    // Ends the round when the exit count reaches intersectionGame.players. For
                    // example, with players 2 and players 1 and 3 active, both must be above Y 100
                    // in the same tick. A players value of 0 ends the round on the first tick this
                    // runs. Everything below prepares the return to the main game for the next
                    // level.
                    if (intersectionGame.activePlayersExited >= intersectionGame.players)
                    {
                        manager.gameStart = 0;

                        // unlimited levels

                        if (player1.currentLevel == 8)
                        {

                            // At level 8 the level does not advance. Every object list, including
                            // the main-game lists, is emptied, the save level and current level
                            // are pinned to 8, and winCondition is set to 2. This check runs
                            // before the increment below, so a round finished at level 7 moves to
                            // 8 without entering this branch.
                            if (manager.musicOn) MediaPlayer.Play(SONGretroBeat);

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
                            myObjectList.Clear();
                            myPickupDeleteList.Clear();
                            myPickupList.Clear();
                            mySpawnPointDeleteList.Clear();
                            mySpawnPointList.Clear();
                            myZombieBodyPartDeleteList.Clear();
                            myZombieBodyPartList.Clear();
                            myZombieDeleteList.Clear();
                            myZombieList.Clear();

                            saveData.level = 8;
                            player1.currentLevel = 8;
                            player1.winCondition = 2;

                        }

                        // Levels below 8 step up by one, for example 3 to 4; the guard caps the
                        // level at 8.
                        if (player1.currentLevel < 8)
                        {
                            player1.currentLevel += 1;
                        }

                        // In trial mode play stops after level 2. Finishing level 2 makes the
                        // level 3, which is above 2, so all lists are cleared, the pause and
                        // in-progress flags drop, the menu opens at item 1 of screen 1, and
                        // trialModeExceeded is set. The code after this block still runs in the
                        // same tick.
                        if (Guide.IsTrialMode)
                        {
                            if (player1.currentLevel > 2)
                            {
                                manager.gameStart = 0;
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
                                myObjectList.Clear();
                                myPickupDeleteList.Clear();
                                myPickupList.Clear();
                                mySpawnPointDeleteList.Clear();
                                mySpawnPointList.Clear();
                                myZombieBodyPartDeleteList.Clear();
                                myZombieBodyPartList.Clear();
                                myZombieDeleteList.Clear();
                                myZombieList.Clear();
                                manager.gamePaused = false;
                                manager.gameInProgress = false;
                                manager.menu = true;
                                manager.menuItem = 1;
                                manager.menuScreen = 1;

                                manager.trialModeExceeded = true;
                            }
                        }

                        // Shared return to the main game: streets music if music is on, and a
                        // fully opaque curtain (alpha 255). It also sets a fixed camera position
                        // and resets X, oxygen and health for each active Player.
                        if (manager.musicOn) MediaPlayer.Play(SONGstreets);
                        manager.curtainColor.A = 255;

                        fpsCam.cameraPosition = new Vector3(0, 10, 50);
                        foreach (Player me in myPlayerList)
                        {
                            if (me.isActive)
                            {
                                me.position.X = 0;
                                me.oxygen = 100;
                                me.health = 100;
                            }
                        }

                        // Intersection lists are emptied here so a later round starts with no
                        // leftover cars, clouds, blood, teeth or skid marks. The save is skipped
                        // in trial mode. Spawn points are cleared before createEnemySpawnPoints is
                        // called with the new level.
                        manager.mainGame = true;
                        manager.titleColor.A = 255;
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
                        if (!Guide.IsTrialMode) InitiateSave();
                        mySpawnPointDeleteList.Clear();
                        mySpawnPointList.Clear();
                        createEnemySpawnPoints(player1.currentLevel);

                    }

                }

                // createClouds is called every tick with the cover value. Each cloud drifts down
                // by its speed. It is queued for removal once Y exceeds screenHeight by more than
                // its scaled texture height, so it stays listed until it has passed the bottom
                // edge.
                createClouds(intersectionGame.cloudCover);

                foreach (IntersectionCloud intersectionCloud in myIntersectionCloudList)
                {
                    intersectionCloud.position.Y += intersectionCloud.speed;
                    if (intersectionCloud.position.Y > screenHeight + TEXcloud.Height * intersectionCloud.scale) myIntersectionCloudDeleteList.Add(intersectionCloud);
                }

                // Removal goes through the delete list because removing from a List<T> inside its
                // own foreach throws InvalidOperationException. The delete list is cleared
                // afterwards so the same entries are not removed again.
                if (myIntersectionCloudDeleteList.Count > 0)
                {
                    foreach (IntersectionCloud intersectionCloud in myIntersectionCloudDeleteList)
                    {
                        myIntersectionCloudList.Remove(intersectionCloud);
                    }
                    myIntersectionCloudDeleteList.Clear();
                }

                // Clamping happens before movement, so a step can carry a player past an edge for
                // one tick. The next tick pulls the player back to 0 or to the screen size.
                foreach (IntersectionPlayer player in myIntersectionPlayerList)
                {
                    // player can't leave the screen

                    if (player.position.X > screenWidth) player.position.X = screenWidth;
                    if (player.position.X < 0) player.position.X = 0;
                    if (player.position.Y > screenHeight) player.position.Y = screenHeight;
                    if (player.position.Y < 0) player.position.Y = 0;

                    // player 1 movement
                    if (player.isAlive)
                    {
                        // Each player reads only its own pad. Left stick Y beyond ±0.2 moves the
                        // player; inside that band nothing moves or turns, because right stick X
                        // turning is applied only while walking or reversing. Forward steps follow
                        // the facing angle: at rotation -π/2, cos is 0 and sin is -1, so Y drops
                        // by walkSpeed and the player heads up toward the Y < 100 goal.
                        if (player.playerNumber == 1)
                        {
                            if (padState1.ThumbSticks.Left.Y > 0.2)
                            {
                                // The animation advances a frame each time frameTimer exceeds
                                // frameThreshold, so a threshold of 4 changes the frame every
                                // fifth moving tick. Forward play cycles 1 to 7 and wraps to 1.
                                // Reverse play counts down and wraps from 0 to 8, so frame 8
                                // appears only when reversing. frame indexes
                                // TEXintersectionGramps, so every value from 1 to 8 must be a
                                // valid index.
                                player.frameTimer += 1;
                                if ((player.frameTimer > player.frameThreshold))
                                {
                                    player.frame += 1;
                                    if (player.frame >= 8) player.frame = 1;
                                    player.frameTimer = 0;
                                }
                                player.position.X += (float)Math.Cos(player.rotation) * player.walkSpeed;
                                player.position.Y += (float)Math.Sin(player.rotation) * player.walkSpeed;
                                player.rotation += padState1.ThumbSticks.Right.X * player.turnSpeed;
                            }
                            if (padState1.ThumbSticks.Left.Y < -0.2)
                            {
                                player.frameTimer += 1;
                                if ((player.frameTimer > player.frameThreshold))
                                {
                                    player.frame -= 1;
                                    if (player.frame <= 0) player.frame = 8;
                                    player.frameTimer = 0;
                                }
                                // Reversing moves against the facing angle at reverseSpeed, and
                                // the frames step backward so the walk plays in reverse.
                                player.position.X -= (float)Math.Cos(player.rotation) * player.reverseSpeed;
                                player.position.Y -= (float)Math.Sin(player.rotation) * player.reverseSpeed;
                                player.rotation += padState1.ThumbSticks.Right.X * player.turnSpeed;
                            }

                        }

                        // player 2 movement
                        if (player.playerNumber == 2)
                        {
                            if (padState2.ThumbSticks.Left.Y > 0.2)
                            {
                                player.frameTimer += 1;
                                if ((player.frameTimer > player.frameThreshold))
                                {
                                    player.frame += 1;
                                    if (player.frame >= 8) player.frame = 1;
                                    player.frameTimer = 0;
                                }
                                player.position.X += (float)Math.Cos(player.rotation) * player.walkSpeed;
                                player.position.Y += (float)Math.Sin(player.rotation) * player.walkSpeed;
                                player.rotation += padState2.ThumbSticks.Right.X * player.turnSpeed;
                            }
                            if (padState2.ThumbSticks.Left.Y < -0.2)
                            {
                                player.frameTimer += 1;
                                if ((player.frameTimer > player.frameThreshold))
                                {
                                    player.frame -= 1;
                                    if (player.frame <= 0) player.frame = 8;
                                    player.frameTimer = 0;
                                }
                                player.position.X -= (float)Math.Cos(player.rotation) * player.reverseSpeed;
                                player.position.Y -= (float)Math.Sin(player.rotation) * player.reverseSpeed;
                                player.rotation += padState2.ThumbSticks.Right.X * player.turnSpeed;
                            }
                        }

                        // player 3 movement
                        if (player.playerNumber == 3)
                        {
                            if (padState3.ThumbSticks.Left.Y > 0.2)
                            {
                                player.frameTimer += 1;
                                if ((player.frameTimer > player.frameThreshold))
                                {
                                    player.frame += 1;
                                    if (player.frame >= 8) player.frame = 1;
                                    player.frameTimer = 0;
                                }
                                player.position.X += (float)Math.Cos(player.rotation) * player.walkSpeed;
                                player.position.Y += (float)Math.Sin(player.rotation) * player.walkSpeed;
                                player.rotation += padState3.ThumbSticks.Right.X * player.turnSpeed;
                            }
                            if (padState3.ThumbSticks.Left.Y < -0.2)
                            {
                                player.frameTimer += 1;
                                if ((player.frameTimer > player.frameThreshold))
                                {
                                    player.frame -= 1;
                                    if (player.frame <= 0) player.frame = 8;
                                    player.frameTimer = 0;
                                }
                                player.position.X -= (float)Math.Cos(player.rotation) * player.reverseSpeed;
                                player.position.Y -= (float)Math.Sin(player.rotation) * player.reverseSpeed;
                                player.rotation += padState3.ThumbSticks.Right.X * player.turnSpeed;
                            }
                        }

                        // player 4 movement
                        if (player.playerNumber == 4)
                        {
                            if (padState4.ThumbSticks.Left.Y > 0.2)
                            {
                                player.frameTimer += 1;
                                if ((player.frameTimer > player.frameThreshold))
                                {
                                    player.frame += 1;
                                    if (player.frame >= 8) player.frame = 1;
                                    player.frameTimer = 0;
                                }
                                player.position.X += (float)Math.Cos(player.rotation) * player.walkSpeed;
                                player.position.Y += (float)Math.Sin(player.rotation) * player.walkSpeed;
                                player.rotation += padState4.ThumbSticks.Right.X * player.turnSpeed;
                            }
                            if (padState4.ThumbSticks.Left.Y < -0.2)
                            {
                                player.frameTimer += 1;
                                if ((player.frameTimer > player.frameThreshold))
                                {
                                    player.frame -= 1;
                                    if (player.frame <= 0) player.frame = 8;
                                    player.frameTimer = 0;
                                }
                                player.position.X -= (float)Math.Cos(player.rotation) * player.reverseSpeed;
                                player.position.Y -= (float)Math.Sin(player.rotation) * player.reverseSpeed;
                                player.rotation += padState4.ThumbSticks.Right.X * player.turnSpeed;
                            }
                        }


                    } // is alive


                } // foreach


            } // end of main section

            // generate cars

            intersectionGame.lane1SpawnTimer++;
            intersectionGame.lane2SpawnTimer++;
            intersectionGame.lane3SpawnTimer++;
            intersectionGame.lane4SpawnTimer++;

            // Each lane has its own counter. A car is created when the counter exceeds that lane's
            // intensity, so a lower intensity means denser traffic. With intensity 60, a car
            // appears on the 61st tick and then every 61 ticks. These counters also run during the
            // countdown, so traffic is already flowing at "GO!".
            if (intersectionGame.lane1SpawnTimer > intersectionGame.lane1Intensity)
            {
                createIntersectionCar(1, intersectionGame.lane1Speed, intersectionGame.lane1Direction);
                intersectionGame.lane1SpawnTimer = 0;
            }

            if (intersectionGame.lane2SpawnTimer > intersectionGame.lane2Intensity)
            {
                createIntersectionCar(2, intersectionGame.lane2Speed, intersectionGame.lane2Direction);
                intersectionGame.lane2SpawnTimer = 0;
            }
            if (intersectionGame.lane3SpawnTimer > intersectionGame.lane3Intensity)
            {
                createIntersectionCar(3, intersectionGame.lane3Speed, intersectionGame.lane3Direction);
                intersectionGame.lane3SpawnTimer = 0;
            }
            if (intersectionGame.lane4SpawnTimer > intersectionGame.lane4Intensity)
            {
                createIntersectionCar(4, intersectionGame.lane4Speed, intersectionGame.lane4Direction);
                intersectionGame.lane4SpawnTimer = 0;
            }

            // The inner loop runs the braking logic once per player for each car; skidDuration
            // and skidTimer tick once per car before it.
            foreach (IntersectionCar intersectionCar in myIntersectionCarList)
            {
                if (intersectionCar.isBraking)
                {
                    // Once skidDuration runs out, the car finishes braking. isFinishedBraking
                    // then keeps it from ever braking again, so it drives on at full speed.
                    intersectionCar.skidDuration -= 1;
                    if (intersectionCar.skidDuration <= 0)
                    {
                        intersectionCar.isBraking = false;
                        intersectionCar.isFinishedBraking = true;
                    }

                    // skidTimer goes 1, 2, 3 and resets, so a braking car leaves a mark at its
                    // current position every third tick.
                    intersectionCar.skidTimer += 1;
                    if (intersectionCar.skidTimer > 2)
                    {
                        intersectionCar.skidTimer = 0;
                        createSkidMark(intersectionCar.position);
                    }
                }

                foreach (IntersectionPlayer player in myIntersectionPlayerList)
                {
                    // brakes

                    if (intersectionCar.isBraking)
                    {
                        // A braking car stops braking once it is within 300 pixels of a player and
                        // has passed that player's X in its travel direction. Direction 1 moves
                        // toward larger X and direction 2 toward smaller X. The skid sound is
                        // stopped only if it is playing. isAlive is not tested here, so dead
                        // players count for this check too.
                        if (Vector2.Distance(intersectionCar.position, player.position) < 300)
                        {

                            if (intersectionCar.direction == 1)
                            {
                                if (intersectionCar.position.X > player.position.X)
                                {
                                    if (intersectionCar.FXskidInstance.State == SoundState.Playing) intersectionCar.FXskidInstance.Stop();
                                    intersectionCar.isBraking = false;
                                    intersectionCar.isFinishedBraking = true;
                                }
                            }

                            if (intersectionCar.direction == 2)
                            {
                                if (intersectionCar.position.X < player.position.X)
                                {
                                    if (intersectionCar.FXskidInstance.State == SoundState.Playing) intersectionCar.FXskidInstance.Stop();
                                    intersectionCar.isBraking = false;
                                    intersectionCar.isFinishedBraking = true;
                                }
                            }

                        }

                    }
                    else if (intersectionCar.isBraking == false && intersectionCar.isFinishedBraking == false)
                    {
                        // A car that has never braked starts to when a living player stands in its
                        // lane band and ahead of it within 300 pixels. The band is the half-height
                        // boundingY shrunk by 5 on each side: with boundingY 40, the player's Y
                        // must be within 35 of the car's Y. Once isFinishedBraking is set, this
                        // branch never runs again for that car.
                        if (player.isAlive)
                        {
                            if (player.position.Y > intersectionCar.position.Y - intersectionCar.boundingY + 5 &&
                                player.position.Y < intersectionCar.position.Y + intersectionCar.boundingY - 5)
                            {

                                if (intersectionCar.direction == 1 && intersectionCar.position.X < player.position.X && Vector2.Distance(intersectionCar.position, player.position) < 300)
                                {
                                    intersectionCar.isBraking = true;
                                    intersectionCar.FXskidInstance.Play();
                                }

                                if (intersectionCar.direction == 2 && intersectionCar.position.X > player.position.X && Vector2.Distance(intersectionCar.position, player.position) < 300)
                                {
                                    intersectionCar.isBraking = true;
                                    intersectionCar.FXskidInstance.Play();
                                }
                            }
                        }

                    }

                    // car rams player

                    if (player.position.X > intersectionCar.position.X - intersectionCar.boundingX &&
                         player.position.X < intersectionCar.position.X + intersectionCar.boundingX &&
                         player.position.Y > intersectionCar.position.Y - intersectionCar.boundingY &&
                         player.position.Y < intersectionCar.position.Y + intersectionCar.boundingY)
                    {
                        // The hit test is an axis-aligned box of ±boundingX by ±boundingY around
                        // the car's position, 5 pixels taller on each side than the braking band.
                        // Vibration, sound and splat happen only when a living player is hit. The
                        // player is then marked dead and the car's braking ends for good, even if
                        // the player in the box was already dead.
                        if (player.isAlive)
                        {
                            createVibration(player.playerNumber, 20, 0.5f, 0.5f);
                            FXvehicleImpact.Play();
                            createSplat(5, player.position);
                        }
                        player.isAlive = false;
                        intersectionCar.isBraking = false;
                        intersectionCar.isFinishedBraking = true;
                    }

                }

                // random honk the horn
                int randomHornHonk = randomizer.Next(1, 2000);
                // Next(1, 2000) returns 1 to 1999, so each car honks with a chance of 1 in 1999
                // per tick. Pitch is Next(-5, 5) / 6: an integer from -5 to 4 divided by 6, giving
                // about -0.83 to 0.67, inside the -1 to 1 range SoundEffect.Play accepts. The horn
                // depends on car type: below 3 horn 1, 4 and 5 horn 2, 6 the truck horn, 7 horn 2.
                if (randomHornHonk == 10)
                {
                    float pitchAlter = (float)(randomizer.Next(-5, 5)) / 6;
                    if (intersectionCar.type < 3) FXcarHorn1.Play(1f, pitchAlter, 0f);
                    if (intersectionCar.type > 3 && intersectionCar.type <= 5) FXcarHorn2.Play(1f, pitchAlter, 0f);
                    if (intersectionCar.type == 6) FXtruckHorn.Play(1f, pitchAlter, 0f);
                    if (intersectionCar.type == 7) FXcarHorn2.Play(1f, pitchAlter, 0f);
                }

                // Direction 1 cars move right and direction 2 cars move left by speed each tick. A
                // car is queued for removal once it is a full texture width beyond the far edge;
                // for example, going right it must pass screenWidth plus its width.
                if (intersectionCar.direction == 1)
                {
                    intersectionCar.position.X += intersectionCar.speed;
                    if (intersectionCar.position.X > screenWidth + TEXintersectionCar[intersectionCar.type].Width)
                    {
                        myIntersectionCarDeleteList.Add(intersectionCar);

                    }
                }

                if (intersectionCar.direction == 2)
                {
                    intersectionCar.position.X -= intersectionCar.speed;
                    if (intersectionCar.position.X < -TEXintersectionCar[intersectionCar.type].Width)
                    {
                        myIntersectionCarDeleteList.Add(intersectionCar);
                    }
                }

            }

            // Same deferred removal as for clouds, since the car list cannot change inside its own
            // foreach.
            if (myIntersectionCarDeleteList.Count > 0)
            {
                foreach (IntersectionCar intersectionCar in myIntersectionCarDeleteList)
                {
                    myIntersectionCarList.Remove(intersectionCar);
                }
                myIntersectionCarDeleteList.Clear();
            }

            // update blood splats

            updateSplat();
            // Skid marks age and fade every tick in both modes. False teeth update only in that
            // mode, using spawn speed and duration from intersectionGame.
            updateSkidMarks();
            if (intersectionGame.falseTeethGame) updateFalseTeeth(intersectionGame.falseTeethSpawnSpeed, intersectionGame.falseTeethDuration);

            // Stored last so that the next call's A-press checks compare against this tick's pads.
            // Storing them earlier would make every fresh press look held, and no respawn would
            // trigger.
            lastPadState1 = padState1;
            lastPadState2 = padState2;
            lastPadState3 = padState3;
            lastPadState4 = padState4;
        }


        /// <summary>
        /// Draws the game in three sprite batches. The first, sorted BackToFront with
        /// NonPremultiplied blending, holds the road image and skid marks. The second uses the
        /// default Begin, which draws in call order, so later items cover earlier ones: blood,
        /// markers, car shadows, players, cars, the fade texture, then false teeth. The third,
        /// again BackToFront and NonPremultiplied, holds cloud shadows, respawn prompts, the
        /// curtain, countdown text and the pause overlay. This method also lowers the curtain
        /// alpha, so the fade is tied to draw calls.
        /// </summary>
        public void drawIntersectionGame()
        {

            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied, null, null, null, null);
            spriteBatch.Draw(TEXintersectionScene, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);

            foreach (IntersectionSkidMark mySkidMark in myIntersectionSkidMarkList)
            {
                // Marks are drawn at layer depth 0 in black at low alpha (20 when created), so
                // overlapping marks darken the road step by step.
                spriteBatch.Draw(TEXskidMark, mySkidMark.position, null, mySkidMark.color, mySkidMark.rotation, mySkidMark.origin, mySkidMark.scale, SpriteEffects.None, 0);
            }

            spriteBatch.End();
            spriteBatch.Begin();

            foreach (IntersectionBlood myBlood in myIntersectionBloodList)
            {
                spriteBatch.Draw(TEXbloodSplat[myBlood.type], myBlood.position, null, myBlood.color, myBlood.rotation, myBlood.origin, myBlood.scale, SpriteEffects.None, 0);
            }

            foreach (IntersectionPlayer player in myIntersectionPlayerList)
            {
                if (player.isAlive)
                {
                    // The marker uses a fixed origin of (50, 50) and is drawn before the walker
                    // sprite, so it sits underneath. Only living players get one.
                    spriteBatch.Draw(TEXplayerMarker, player.position, null, player.markerColor, 0, new Vector2(50, 50), 1, SpriteEffects.None, 0);
                }
            }

            foreach (IntersectionCar intersectionCar in myIntersectionCarList)
            {
                // Each car first gets a shadow: the same sprite offset 10 pixels right and down,
                // tinted black at alpha 150. Direction 2 cars are flipped horizontally, mirroring
                // the direction 1 sprite as they travel the other way.
                if (intersectionCar.direction == 1) spriteBatch.Draw(TEXintersectionCar[intersectionCar.type], new Vector2(intersectionCar.position.X + 10, intersectionCar.position.Y + 10), null, new Color(0, 0, 0, 150), intersectionCar.rotation, intersectionCar.origin, intersectionCar.scale, SpriteEffects.None, 0);
                if (intersectionCar.direction == 2) spriteBatch.Draw(TEXintersectionCar[intersectionCar.type], new Vector2(intersectionCar.position.X + 10, intersectionCar.position.Y + 10), null, new Color(0, 0, 0, 150), intersectionCar.rotation, intersectionCar.origin, intersectionCar.scale, SpriteEffects.FlipHorizontally, 0);
            }

            foreach (IntersectionPlayer player in myIntersectionPlayerList)
            {
                if (player.isAlive)
                {
                    // frame selects the walk sprite. color is blue while the player is in the goal
                    // strip and white otherwise, as set in the update.
                    spriteBatch.Draw(TEXintersectionGramps[player.frame], player.position, null, player.color, player.rotation, player.origin, player.scale, SpriteEffects.None, 0);
                }
            }

            foreach (IntersectionCar intersectionCar in myIntersectionCarList)
            {
                if (intersectionCar.direction == 1) spriteBatch.Draw(TEXintersectionCar[intersectionCar.type], intersectionCar.position, null, intersectionCar.color, intersectionCar.rotation, intersectionCar.origin, intersectionCar.scale, SpriteEffects.None, 0);
                if (intersectionCar.direction == 2) spriteBatch.Draw(TEXintersectionCar[intersectionCar.type], intersectionCar.position, null, intersectionCar.color, intersectionCar.rotation, intersectionCar.origin, intersectionCar.scale, SpriteEffects.FlipHorizontally, 0);
            }

            // fade

            spriteBatch.Draw(TEXfade, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);

            foreach (IntersectionFalseTeeth myFalseTeeth in myIntersectionFalseTeethList)
            {
                // False teeth reuse car texture 2 with their own color, rotation and scale. They
                // are drawn after the fade texture, so in this call-order batch the fade does not
                // cover them.
                spriteBatch.Draw(TEXintersectionCar[2], myFalseTeeth.position, null, myFalseTeeth.color, myFalseTeeth.rotation, myFalseTeeth.origin, myFalseTeeth.scale, SpriteEffects.None, 0);
            }
 

            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied, null, null, null, null);

            foreach (IntersectionCloud myCloud in myIntersectionCloudList)
            {
                // Clouds are drawn as dark shapes (black, alpha 150) over everything from the
                // second batch, because this batch begins after that one ends.
                spriteBatch.Draw(TEXcloud, new Vector2(myCloud.position.X, myCloud.position.Y), null, new Color(0, 0, 0, 150), myCloud.rotation, myCloud.origin, myCloud.scale, SpriteEffects.None, 0);
            }

            foreach (IntersectionPlayer player in myIntersectionPlayerList)
            {
                if (!player.isAlive)
                {
                    // A prompt appears for each dead player whose matching main Player (player1 to
                    // player4) is active. The fourth argument goes from screenHeight - 150 to
                    // screenHeight - 75 in steps of 25, one row per player.
                    if (player1.isActive && player.playerNumber == 1) this.drawStandardCentered("[A] RESPAWN PLAYER 1", screenWidth * 2 - 400, screenHeight, screenHeight - 150, 0, Color.Orange, FONTintersectionText, spriteBatch);
                    if (player2.isActive && player.playerNumber == 2) this.drawStandardCentered("[A] RESPAWN PLAYER 2", screenWidth * 2 - 400, screenHeight, screenHeight - 125, 0, Color.Orange, FONTintersectionText, spriteBatch);
                    if (player3.isActive && player.playerNumber == 3) this.drawStandardCentered("[A] RESPAWN PLAYER 3", screenWidth * 2 - 400, screenHeight, screenHeight - 100, 0, Color.Orange, FONTintersectionText, spriteBatch);
                    if (player4.isActive && player.playerNumber == 4) this.drawStandardCentered("[A] RESPAWN PLAYER 4", screenWidth * 2 - 400, screenHeight, screenHeight - 75, 0, Color.Orange, FONTintersectionText, spriteBatch);
                }
            }


            // draw curtain

            spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), manager.curtainColor);

            // The curtain uses manager.curtainColor, which the level change sets to alpha 255.
            // "READY IN n" shows while the counter is positive and "GO!" only while it is exactly
            // 0. Once the update takes the counter below zero, neither is shown.
            if (manager.intersectionCountdownCounter > 0) this.drawStandardCentered("READY IN " + manager.intersectionCountdownCounter.ToString(), screenWidth, screenHeight, screenHeight / 2 - 50, 0, Color.Orange, FONT28days, spriteBatch);
            if (manager.intersectionCountdownCounter == 0) this.drawStandardCentered("GO!", screenWidth, screenHeight, screenHeight / 2 - 50, 0, Color.Green, FONT28days, spriteBatch);

            // Alpha drops by 2 per draw. The guard matters because A is a byte: subtracting 2 from
            // 1 would wrap it to 255 and bring the curtain back. From 255 the values run 255, 253,
            // ... 3, 1, then 0, so a full fade takes 128 draws.
            if (manager.curtainColor.A > 2) manager.curtainColor.A -= 2;
            else manager.curtainColor.A = 0;


            // While paused, a black layer at alpha 180 dims the scene before the pause title and
            // the Continue and Quit lines are drawn.
            if (manager.gamePaused)
            {
                spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), new Color(0, 0, 0, 180));
                this.drawStandardCentered("GAME PAUSED", screenWidth, screenHeight, screenHeight / 2 - 50, 0, Color.White, FONT28days, spriteBatch);
                this.drawStandardCentered("[A] Continue", screenWidth, screenHeight, screenHeight / 2 + 25, 0, Color.White, FONTcordia, spriteBatch);
                this.drawStandardCentered("[B] Quit Game", screenWidth, screenHeight, screenHeight / 2 + 50, 0, Color.White, FONTcordia, spriteBatch);
            }

            spriteBatch.End();

        }

        /// <summary>
        /// Adds one skid mark at the given position, tinted black at alpha 20. Its origin is the
        /// center of TEXskidMark, so the mark is centered on the car's position. The new mark is
        /// held in the shared field intersectionSkidMark before it is added to the list. All other
        /// values come from IntersectionSkidMark's own defaults.
        /// </summary>
        public void createSkidMark(Vector2 position)
        {
            intersectionSkidMark = new IntersectionSkidMark();
            intersectionSkidMark.position = position;
            intersectionSkidMark.origin.X = TEXskidMark.Width / 2;
            intersectionSkidMark.origin.Y = TEXskidMark.Height / 2;
            intersectionSkidMark.color = new Color(0, 0, 0, 20);
            myIntersectionSkidMarkList.Add(intersectionSkidMark);

        }

        /// <summary>
        /// Ages each mark. lifeTimer counts down first, and only after it reaches 0 does the fade
        /// start, lowering alpha by 1 every third tick. From the starting alpha of 20, a mark fades
        /// out over 60 ticks after its life runs out. A mark is queued on the tick its alpha
        /// reaches 0 and removed after the loop in the same call, so its byte alpha is never
        /// lowered past 0.
        /// </summary>
        public void updateSkidMarks()
        {
            foreach (IntersectionSkidMark intersectionSkidMark in myIntersectionSkidMarkList)
            {
                intersectionSkidMark.lifeTimer--;
                if (intersectionSkidMark.lifeTimer <= 0)
                {
                    intersectionSkidMark.fadeTimer += 1;

                    if (intersectionSkidMark.fadeTimer > 2)
                    {
                        intersectionSkidMark.fadeTimer = 0;
                        intersectionSkidMark.color.A -= 1;
                        if (intersectionSkidMark.color.A <= 0) myIntersectionSkidMarkDeleteList.Add(intersectionSkidMark);
                    }
                }


            }
            if (myIntersectionSkidMarkDeleteList.Count > 0)
            {
                foreach (IntersectionSkidMark intersectionSkidMark in myIntersectionSkidMarkDeleteList)
                {
                    myIntersectionSkidMarkList.Remove(intersectionSkidMark);

                }
                myIntersectionSkidMarkDeleteList.Clear();
            }
        }
    }
}
