/*
 * Advances the side-scrolling main game by one step for up to four gamepad players. updateMainGame
 * first runs the title, curtain and game-over checks. It then eases the shared fpsCam and clamps
 * players so they stay near each other and the camera. Next it handles the hand-off into the
 * intersection phase, death conversion, stat clamping, aiming, firing, the breathing routine and
 * movement, and last it calls the per-entity update methods. Player state is read both through the
 * player1–player4 fields and the myPlayerList collection. lastPadState1–4 hold the previous call's
 * input for edge detection, so they are written only at the very end.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Geriatrix3D
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Each call advances every timer below by one step. keyState and mouseState are only
        /// passed on to fpsCam.Update; the four pad states drive player input, though aiming also
        /// re-reads each pad through GamePad.GetState. The order inside matters: clamping and
        /// animation run before movement, so they act on positions and moveSpeed as the previous
        /// call left them.
        /// </summary>
        public void updateMainGame(GamePadState padState1, GamePadState padState2, GamePadState padState3, GamePadState padState4, KeyboardState keyState, MouseState mouseState)
        {
            // gameStart 2 is set further down once every player is out of lives. Both overlays
            // rise by 4 here and fall by 1 (title) and 2 (curtain) below, so each call the title
            // gains 3 and the curtain 2. The A < 251 guard keeps the byte at most 254, so it
            // cannot wrap.
            if (manager.gameStart == 2)
            {
                if (manager.titleColor.A < 251) manager.titleColor.A += 4;
                if (manager.curtainColor.A < 251) manager.curtainColor.A += 4;
                // Once the curtain is close to opaque, the music is started, player1.winCondition
                // is set to 1 and the curtain alpha is pinned at 255.
                if (manager.curtainColor.A >= 251)
                {
                    if (manager.musicOn) MediaPlayer.Play(SONGretroBeat);
                    player1.winCondition = 1;
                    manager.curtainColor.A = 255;
                }
            }

            updateMessages();

            // The title overlay fades by 1 alpha per call. Starting from 255 it reaches 1 after
            // 254 calls, and on the next call it is set to 0 and gameStart moves from 0 to 1. The
            // > 1 test keeps the byte from wrapping below zero.
            if (manager.titleColor.A > 1) manager.titleColor.A -= 1;
            else { manager.titleColor.A = 0; if (manager.gameStart == 0) manager.gameStart = 1; }

            // The curtain fades by 2 per call and is snapped to 0 once at 2 or below, so an odd
            // alpha never wraps past zero.
            if (manager.curtainColor.A > 2) manager.curtainColor.A -= 2;
            else manager.curtainColor.A = 0;

            // Game over needs every one of the first numberOfPlayers players to be out of lives; a
            // numberOfPlayers outside 1–4 never sets gameStart to 2 here.
            if (manager.numberOfPlayers == 4)
            { if (player1.isOutOfLives && player2.isOutOfLives && player3.isOutOfLives && player4.isOutOfLives) manager.gameStart = 2; }
            else if (manager.numberOfPlayers == 3)
            { if (player1.isOutOfLives && player2.isOutOfLives && player3.isOutOfLives) manager.gameStart = 2; }
            else if (manager.numberOfPlayers == 2)
            { if (player1.isOutOfLives && player2.isOutOfLives) manager.gameStart = 2; }
            else if (manager.numberOfPlayers == 1)
            { if (player1.isOutOfLives) manager.gameStart = 2; }

            // fpsCam takes mouse, keyboard and pad 1 input, but its horizontal rotation is zeroed
            // right after, so input never turns the camera sideways.
            fpsCam.Update(mouseState, keyState, padState1);
            fpsCam.leftrightRot = 0;
            // Mode 2 is set on every call, so the tilt and position below ease toward the mode 2
            // targets.
            manager.currentCameraMode = 2;

            if (manager.currentCameraMode == 1)
            {
                fpsCam.updownRot = MathHelper.SmoothStep(fpsCam.updownRot, 0.0f, 0.1f);
                fpsCam.cameraPosition.Y = MathHelper.SmoothStep(fpsCam.cameraPosition.Y, 5, 0.1f);
                fpsCam.cameraPosition.Z = MathHelper.SmoothStep(fpsCam.cameraPosition.Z, 52, 0.1f);
            }
            else if (manager.currentCameraMode == 2)
            {
                // SmoothStep with amount 0.1 returns a + (b − a) × 0.028 (3t² − 2t³ at t = 0.1),
                // so each call covers 2.8% of the remaining gap. For example, updownRot at 0
                // heading for -0.3 becomes about -0.0084 after one call.
                fpsCam.updownRot = MathHelper.SmoothStep(fpsCam.updownRot, -0.3f, 0.1f);
                fpsCam.cameraPosition.Y = MathHelper.SmoothStep(fpsCam.cameraPosition.Y, 12, 0.1f);
                fpsCam.cameraPosition.Z = MathHelper.SmoothStep(fpsCam.cameraPosition.Z, 56, 0.1f);
            }
            else if (manager.currentCameraMode == 3)
            {
                // Same easing as the other modes, with a steeper tilt and a higher, further-back
                // position.
                fpsCam.updownRot = MathHelper.SmoothStep(fpsCam.updownRot, -0.5f, 0.1f);
                fpsCam.cameraPosition.Y = MathHelper.SmoothStep(fpsCam.cameraPosition.Y, 15, 0.1f);
                fpsCam.cameraPosition.Z = MathHelper.SmoothStep(fpsCam.cameraPosition.Z, 58, 0.1f);
            }

            // --- Player - camera containment ---
            if (intersectionGame.player1Active && player1.health > 0)
            {
                // Containment: each active player with health above 0 may not fall more than 11
                // units behind the camera X, nor get more than cameraStopDistance ahead of any
                // other active, living player. The clamps run in player order, so later players
                // are checked against positions already clamped in this call.
                if (player1.position.X < fpsCam.cameraPosition.X - 11) player1.position.X = fpsCam.cameraPosition.X - 11;
                // For player 1 only, player 2 bounds it on both sides. With cameraStopDistance 20
                // and player 2 at X 100, player 1 is kept within 80–120. Players 3 and 4 only cap
                // it from above.
                if (intersectionGame.player2Active && player2.health > 0)
                { if (player1.position.X > player2.position.X + manager.cameraStopDistance) player1.position.X = player2.position.X + manager.cameraStopDistance; if (player1.position.X < player2.position.X - manager.cameraStopDistance) player1.position.X = player2.position.X - manager.cameraStopDistance; }
                if (intersectionGame.player3Active && player3.health > 0)
                { if (player1.position.X > player3.position.X + manager.cameraStopDistance) player1.position.X = player3.position.X + manager.cameraStopDistance; }
                if (intersectionGame.player4Active && player4.health > 0)
                { if (player1.position.X > player4.position.X + manager.cameraStopDistance) player1.position.X = player4.position.X + manager.cameraStopDistance; }
            }
            // Same rule for player 2: pinned at the camera's trailing limit, then capped at most
            // cameraStopDistance ahead of each other active, living player.
            if (intersectionGame.player2Active && player2.health > 0)
            {
                if (player2.position.X < fpsCam.cameraPosition.X - 11) player2.position.X = fpsCam.cameraPosition.X - 11;
                if (intersectionGame.player1Active && player1.health > 0) { if (player2.position.X > player1.position.X + manager.cameraStopDistance) player2.position.X = player1.position.X + manager.cameraStopDistance; }
                if (intersectionGame.player3Active && player3.health > 0) { if (player2.position.X > player3.position.X + manager.cameraStopDistance) player2.position.X = player3.position.X + manager.cameraStopDistance; }
                if (intersectionGame.player4Active && player4.health > 0) { if (player2.position.X > player4.position.X + manager.cameraStopDistance) player2.position.X = player4.position.X + manager.cameraStopDistance; }
            }
            if (intersectionGame.player3Active && player3.health > 0)
            {
                if (player3.position.X < fpsCam.cameraPosition.X - 11) player3.position.X = fpsCam.cameraPosition.X - 11;
                if (intersectionGame.player1Active && player1.health > 0) { if (player3.position.X > player1.position.X + manager.cameraStopDistance) player3.position.X = player1.position.X + manager.cameraStopDistance; }
                if (intersectionGame.player2Active && player2.health > 0) { if (player3.position.X > player2.position.X + manager.cameraStopDistance) player3.position.X = player2.position.X + manager.cameraStopDistance; }
                if (intersectionGame.player4Active && player4.health > 0) { if (player3.position.X > player4.position.X + manager.cameraStopDistance) player3.position.X = player4.position.X + manager.cameraStopDistance; }
            }
            // Players 3 and 4 get the same trailing limit and the same caps against every other
            // living player.
            if (intersectionGame.player4Active && player4.health > 0)
            {
                if (player4.position.X < fpsCam.cameraPosition.X - 11) player4.position.X = fpsCam.cameraPosition.X - 11;
                if (intersectionGame.player1Active && player1.health > 0) { if (player4.position.X > player1.position.X + manager.cameraStopDistance) player4.position.X = player1.position.X + manager.cameraStopDistance; }
                if (intersectionGame.player2Active && player2.health > 0) { if (player4.position.X > player2.position.X + manager.cameraStopDistance) player4.position.X = player2.position.X + manager.cameraStopDistance; }
                if (intersectionGame.player3Active && player3.health > 0) { if (player4.position.X > player3.position.X + manager.cameraStopDistance) player4.position.X = player3.position.X + manager.cameraStopDistance; }
            }

            // Every active player with health above 0 also sets a hard cap: no other player in the
            // list, active or not, may be more than 13.5 units ahead of it in X.
            foreach (Player player in myPlayerList)
            {
                foreach (Player other in myPlayerList)
                {
                    if (player != other)
                        if (player.isActive && player.health > 0)
                            if (other.position.X > player.position.X + 13.5f) other.position.X = player.position.X + 13.5f;
                }
                // The camera only moves forward here. When it lags behind player.X − 100 / Z, it
                // eases 6.075% of the gap per call (SmoothStep at 0.15). Deeper players need less
                // lead: Z 10 gives an offset of 10 and Z 40 gives 2.5.
                if (fpsCam.cameraPosition.X < player.position.X - 100 / player.position.Z) fpsCam.cameraPosition.X = MathHelper.SmoothStep(fpsCam.cameraPosition.X, player.position.X - (100 / player.position.Z), 0.15f);
                // Depth is kept between 9 and 40, which keeps the 100 / Z lead above between 2.5
                // and about 11.1 on later calls.
                if (player.position.Z < 9) player.position.Z = 9;
                if (player.position.Z > 40) player.position.Z = 40;
                // While any zombie remains, X is capped at 600; emptying myZombieList, as the
                // intersection hand-off does, lifts the cap.
                if (myZombieList.Count > 0 && player.position.X > 600) { player.position.X = 600; }
            }

            // --- Intersection trigger ---
            foreach (Player player in myPlayerList)
            {
                // The marker fades by 1 alpha per call and stops at 100, so it never goes fully
                // transparent.
                if (player.markerColor.A > 100) player.markerColor.A -= 1;

                // Passing X 450 ends this section: spawn timers are reset, the intersection is set
                // up from player 1's level, the curtain is made opaque and the main game's entity
                // lists are emptied. The loop keeps going, so if another player is also past 450
                // this block runs again for that player.
                if (player.position.X > 450)
                {
                    intersectionGame.lane1SpawnTimer = 1000; intersectionGame.lane2SpawnTimer = 1000;
                    intersectionGame.lane3SpawnTimer = 1000; intersectionGame.lane4SpawnTimer = 1000;
                    // Only player 1's currentLevel picks the arguments. A level outside 1–8 skips
                    // initializeIntersection, but the rest of the hand-off still happens.
                    if (player1.currentLevel == 1) initializeIntersection(1, 4, 2, 1, 1, 1, 2, 2, 400, 440, 480, 450, 0, 0, 1000, 400);
                    if (player1.currentLevel == 2) initializeIntersection(1, 4, 2, 2, 1, 1, 2, 2, 400, 440, 470, 430, 250, 0, 1000, 400);
                    if (player1.currentLevel == 3) initializeIntersection(2, 5, 3, 2, 1, 1, 2, 2, 360, 390, 450, 420, 250, 0, 1000, 400);
                    if (player1.currentLevel == 4) initializeIntersection(2, 5, 4, 2, 1, 1, 2, 2, 330, 340, 430, 410, 250, 0, 1000, 400);
                    if (player1.currentLevel == 5) initializeIntersection(3, 6, 4, 2, 1, 1, 2, 2, 300, 300, 420, 300, 250, 0, 1000, 400);
                    if (player1.currentLevel == 6) initializeIntersection(3, 6, 4, 3, 1, 1, 2, 2, 300, 250, 400, 320, 250, 0, 1000, 400);
                    if (player1.currentLevel == 7) initializeIntersection(4, 7, 5, 3, 1, 1, 2, 2, 250, 220, 400, 310, 250, 0, 1000, 400);
                    if (player1.currentLevel == 8) initializeIntersection(4, 7, 5, 4, 1, 1, 2, 2, 200, 200, 400, 300, 250, 0, 1000, 400);

                    // mainGame is cleared, the curtain is made fully opaque and the intersection
                    // countdown restarts at 10.
                    manager.mainGame = false; manager.curtainColor.A = 255;
                    manager.intersectionCountdownTimer = 0; manager.intersectionCountdownCounter = 10;
                    if (manager.musicOn) MediaPlayer.Play(SONGroadCrossing);

                    foreach (IntersectionPlayer ip in myIntersectionPlayerList)
                    {
                        ip.isAlive = true;
                        // Intersection players are placed by number at fixed offsets from screen
                        // centre, 100 pixels above the bottom edge. On a 1280-wide screen that is
                        // X 340, 490, 790 and 940. Their alive, road-side, colour and collected
                        // counts are reset.
                        if (ip.playerNumber == 1) ip.position.X = screenWidth / 2 - 300;
                        if (ip.playerNumber == 2) ip.position.X = screenWidth / 2 - 150;
                        if (ip.playerNumber == 3) ip.position.X = screenWidth / 2 + 150;
                        if (ip.playerNumber == 4) ip.position.X = screenWidth / 2 + 300;
                        ip.position.Y = screenHeight - 100; ip.hasReachedSideOfRoad = false;
                        ip.color = Color.White; ip.falseTeethCollected = 0;
                    }
                    foreach (Zombie zombie in myZombieList)
                    {
                        // Type 1 zombies own a sound instance. It is stopped here because once the
                        // list is cleared, nothing in this method can reach it to stop it.
                        if (zombie.type == 1) { if (zombie.FXskateboardInstance.State == SoundState.Playing) { zombie.FXskateboardInstance.Stop(); } }
                    }
                    // Every transient list and its delete list is emptied, so nothing from the
                    // main game carries into the next phase.
                    myZombieList.Clear(); myZombieDeleteList.Clear(); myZombieBodyPartList.Clear(); myZombieBodyPartDeleteList.Clear();
                    myPickupList.Clear(); myPickupDeleteList.Clear(); myObjectList.Clear();
                    myExplosionList.Clear(); myExplosionDeleteList.Clear(); myDustList.Clear(); myDustDeleteList.Clear();
                    myBulletTrailList.Clear(); myBulletTrailDeleteList.Clear(); myBulletList.Clear(); myBulletDeleteList.Clear();
                    myBloodList.Clear(); myBloodDeleteList.Clear(); myMessageDeleteList.Clear(); myMessageList.Clear();
                }

                // A player whose health has reached zero is converted. isOutOfLives is set inside
                // the block, so it does not repeat while the flag stays set. randomizer.Next(1, 4)
                // returns 1, 2 or 3; that value indexes FXzombieStartle, so the array needs at
                // least four entries, and it also picks which zombie kind spawns at the player's
                // spot and facing.
                if (player.health <= 0 && !player.isOutOfLives)
                {
                    createVibration(player.indexNumber, 60, 0.5f, 0.5f);
                    createMessage(player.position, "CONVERTED!");
                    player.isOutOfLives = true;
                    int which = randomizer.Next(1, 4);
                    FXzombieStartle[which].Play();
                    if (which == 1) createGranZombie(player.position, player.direction);
                    if (which == 2) createJoggerZombie(player.position, player.direction);
                    if (which == 3) createSkateboardZombie(player.position, player.direction);
                    FXheavyHit.Play();
                }
                // Health is clamped to 0–100 only after the conversion check, so negative health
                // still counts as dead above.
                if (player.health < 0) player.health = 0;
                if (player.health > 100) player.health = 100;
                if (player.oxygen < 0) { player.oxygen = 0; }
                // Running out of oxygen forces the breathing routine from its first stage, the
                // same reset that the B button performs further down.
                if (player.oxygen == 0 && !player.oxygenMode) { player.oxygenProcess = 0; player.oxygenTimer = 0; player.oxygenFrame = 1; player.oxygenMode = true; }
                if (player.oxygen > 100) player.oxygen = 100;

                // Injury flashing: the speed timer toggles between White and Red each time it
                // exceeds damageFlashSpeed, and the duration timer ends the effect. With speed 5
                // and duration 30, the colour flips on the 6th, 12th, 18th, 24th and 30th call and
                // resets to White on the 31st.
                if (player.injury)
                {
                    player.damageFlashSpeedTimer++; player.damageFlashDurationTimer++;
                    if (player.damageFlashDurationTimer > player.damageFlashDuration) { player.damageFlashDurationTimer = 0; player.injury = false; player.color = Color.White; }
                    if (player.damageFlashSpeedTimer > player.damageFlashSpeed)
                    {
                        player.damageFlashSpeedTimer = 0;
                        // Only White and Red toggle; any other colour stays until the injury ends
                        // or the else branch resets it.
                        if (player.color == Color.White) player.color = Color.Red; else if (player.color == Color.Red) player.color = Color.White;
                    }
                }
                else { player.color = Color.White; player.damageFlashDurationTimer = 0; player.damageFlashSpeedTimer = 0; }
            }

            // --- Player direction / aim ---
            if (player1.isActive && player1.health > 0 && player1.oxygen > 0)
            {
                // Aim moves only while a right-stick axis is past the 0.2 dead zone, and only for
                // a living player with oxygen left.
                if (padState1.ThumbSticks.Right.X > 0.2f || padState1.ThumbSticks.Right.X < -0.2f || padState1.ThumbSticks.Right.Y > 0.2f || padState1.ThumbSticks.Right.Y < -0.2f)
                {
                    // Facing direction 1, the target angle is atan2(-Y, X); direction 2 negates X
                    // to mirror it. WrapAngle keeps the difference within -π..π, so the gun turns
                    // the short way, closing 5% of the gap per call. From 0 with the stick
                    // straight up, the target is -π/2 and the first step is about -0.079.
                    if (player1.direction == 1) { float targetRotation = (float)Math.Atan2(-GamePad.GetState(controllingPlayer1).ThumbSticks.Right.Y, GamePad.GetState(controllingPlayer1).ThumbSticks.Right.X); player1.gunRotation += MathHelper.WrapAngle(targetRotation - player1.gunRotation) * 0.05f; }
                    if (player1.direction == 2) { float targetRotation = (float)Math.Atan2(-GamePad.GetState(controllingPlayer1).ThumbSticks.Right.Y, -GamePad.GetState(controllingPlayer1).ThumbSticks.Right.X); player1.gunRotation += MathHelper.WrapAngle(targetRotation - player1.gunRotation) * 0.05f; }
                }
            }
            if (player2.isActive && player2.health > 0 && player2.oxygen > 0)
            {
                if (padState2.ThumbSticks.Right.X > 0.2f || padState2.ThumbSticks.Right.X < -0.2f || padState2.ThumbSticks.Right.Y > 0.2f || padState2.ThumbSticks.Right.Y < -0.2f)
                {
                    if (player2.direction == 1) { float targetRotation = (float)Math.Atan2(-GamePad.GetState(controllingPlayer2).ThumbSticks.Right.Y, GamePad.GetState(controllingPlayer2).ThumbSticks.Right.X); player2.gunRotation += MathHelper.WrapAngle(targetRotation - player2.gunRotation) * 0.05f; }
                    if (player2.direction == 2) { float targetRotation = (float)Math.Atan2(-GamePad.GetState(controllingPlayer2).ThumbSticks.Right.Y, -GamePad.GetState(controllingPlayer2).ThumbSticks.Right.X); player2.gunRotation += MathHelper.WrapAngle(targetRotation - player2.gunRotation) * 0.05f; }
                }
            }
            if (player3.isActive && player3.health > 0 && player3.oxygen > 0)
            {
                if (padState3.ThumbSticks.Right.X > 0.2f || padState3.ThumbSticks.Right.X < -0.2f || padState3.ThumbSticks.Right.Y > 0.2f || padState3.ThumbSticks.Right.Y < -0.2f)
                {
                    if (player3.direction == 1) { float targetRotation = (float)Math.Atan2(-GamePad.GetState(controllingPlayer3).ThumbSticks.Right.Y, GamePad.GetState(controllingPlayer3).ThumbSticks.Right.X); player3.gunRotation += MathHelper.WrapAngle(targetRotation - player3.gunRotation) * 0.05f; }
                    if (player3.direction == 2) { float targetRotation = (float)Math.Atan2(-GamePad.GetState(controllingPlayer3).ThumbSticks.Right.Y, -GamePad.GetState(controllingPlayer3).ThumbSticks.Right.X); player3.gunRotation += MathHelper.WrapAngle(targetRotation - player3.gunRotation) * 0.05f; }
                }
            }
            if (player4.isActive && player4.health > 0 && player4.oxygen > 0)
            {
                if (padState4.ThumbSticks.Right.X > 0.2f || padState4.ThumbSticks.Right.X < -0.2f || padState4.ThumbSticks.Right.Y > 0.2f || padState4.ThumbSticks.Right.Y < -0.2f)
                {
                    if (player4.direction == 1) { float targetRotation = (float)Math.Atan2(-GamePad.GetState(controllingPlayer4).ThumbSticks.Right.Y, GamePad.GetState(controllingPlayer4).ThumbSticks.Right.X); player4.gunRotation += MathHelper.WrapAngle(targetRotation - player4.gunRotation) * 0.05f; }
                    if (player4.direction == 2) { float targetRotation = (float)Math.Atan2(-GamePad.GetState(controllingPlayer4).ThumbSticks.Right.Y, -GamePad.GetState(controllingPlayer4).ThumbSticks.Right.X); player4.gunRotation += MathHelper.WrapAngle(targetRotation - player4.gunRotation) * 0.05f; }
                }
            }

            // --- Shooting ---
            if (player1.isActive && player1.health > 0)
            {
                // fireTimer counts on every call, fired or not, so after a pause the first trigger
                // press fires at once. After a shot the timer must reach fireRate[currentWeapon]
                // again: fireRate 8 gives one shot every 8 calls while the trigger is held.
                // Breathing blocks firing.
                player1.fireTimer++;
                if (player1.fireTimer >= player1.fireRate[player1.currentWeapon] && !player1.oxygenMode)
                {
                    if (padState1.IsButtonDown(Buttons.RightTrigger))
                    {
                        // The bullet starts 0.1 below the player position, shifted -1 in X for
                        // direction 1 and +1 for direction 2.
                        player1.bulletPosition = player1.position; player1.bulletPosition.Y -= 0.1f;
                        if (player1.direction == 1) player1.bulletPosition.X -= 1;
                        if (player1.direction == 2) player1.bulletPosition.X += 1;
                        // Each weapon number gets its own rumble arguments; weapon 7 gets none.
                        if (player1.currentWeapon == 1) createVibration(1, 15, 0, 0.3f);
                        if (player1.currentWeapon == 2) createVibration(1, 20, 0, 0.4f);
                        if (player1.currentWeapon == 3) createVibration(1, 10, 0, 0.3f);
                        if (player1.currentWeapon == 4) createVibration(1, 10, 0, 0.4f);
                        if (player1.currentWeapon == 5) createVibration(1, 25, 0.7f, 0);
                        if (player1.currentWeapon == 6) createVibration(1, 60, 0.6f, 0);
                        if (player1.currentWeapon == 8) createVibration(1, 15, 0, 0.6f);
                        if (player1.currentWeapon == 9) createVibration(1, 10, 0.1f, 0);
                        createBullet(player1.bulletPosition, player1.direction, player1.gunRotation, player1.currentWeapon, new Vector2(0, 0));
                        // The weapon 9 sound instance is started only when it is stopped, so
                        // holding the trigger does not restart it on every shot.
                        if (player1.currentWeapon == 9) { if (player1.FXflameThrowerInstance.State == SoundState.Stopped) player1.FXflameThrowerInstance.Play(); }
                        player1.hasMuzzleFlash = true;
                        // The current weapon's recoil is added straight onto gunRotation. While
                        // the right stick is held, the aim easing above pulls it back toward the
                        // stick on later calls.
                        player1.gunRotation += player1.recoil[player1.currentWeapon];
                        player1.fireTimer = 0;
                    }
                }
            }
            // Players 2–4 repeat the same firing rule with their own pad, timer and rumble index.
            if (player2.isActive && player2.health > 0)
            {
                player2.fireTimer++;
                if (player2.fireTimer >= player2.fireRate[player2.currentWeapon] && !player2.oxygenMode)
                {
                    if (padState2.IsButtonDown(Buttons.RightTrigger))
                    {
                        player2.bulletPosition = player2.position; player2.bulletPosition.Y -= 0.1f;
                        if (player2.direction == 1) player2.bulletPosition.X -= 1;
                        if (player2.direction == 2) player2.bulletPosition.X += 1;
                        if (player2.currentWeapon == 1) createVibration(2, 15, 0, 0.3f);
                        if (player2.currentWeapon == 2) createVibration(2, 20, 0, 0.4f);
                        if (player2.currentWeapon == 3) createVibration(2, 10, 0, 0.3f);
                        if (player2.currentWeapon == 4) createVibration(2, 10, 0, 0.4f);
                        if (player2.currentWeapon == 5) createVibration(2, 25, 0.7f, 0);
                        if (player2.currentWeapon == 6) createVibration(2, 60, 0.6f, 0);
                        if (player2.currentWeapon == 8) createVibration(2, 15, 0, 0.6f);
                        if (player2.currentWeapon == 9) createVibration(2, 10, 0.1f, 0);
                        createBullet(player2.bulletPosition, player2.direction, player2.gunRotation, player2.currentWeapon, new Vector2(0, 0));
                        if (player2.currentWeapon == 9) { if (player2.FXflameThrowerInstance.State == SoundState.Stopped) player2.FXflameThrowerInstance.Play(); }
                        player2.hasMuzzleFlash = true;
                        player2.gunRotation += player2.recoil[player2.currentWeapon];
                        player2.fireTimer = 0;
                    }
                }
            }
            if (player3.isActive && player3.health > 0)
            {
                player3.fireTimer++;
                if (player3.fireTimer >= player3.fireRate[player3.currentWeapon] && !player3.oxygenMode)
                {
                    if (padState3.IsButtonDown(Buttons.RightTrigger))
                    {
                        player3.bulletPosition = player3.position; player3.bulletPosition.Y -= 0.1f;
                        if (player3.direction == 1) player3.bulletPosition.X -= 1;
                        if (player3.direction == 2) player3.bulletPosition.X += 1;
                        if (player3.currentWeapon == 1) createVibration(3, 15, 0, 0.3f);
                        if (player3.currentWeapon == 2) createVibration(3, 20, 0, 0.4f);
                        if (player3.currentWeapon == 3) createVibration(3, 10, 0, 0.3f);
                        if (player3.currentWeapon == 4) createVibration(3, 10, 0, 0.4f);
                        if (player3.currentWeapon == 5) createVibration(3, 25, 0.7f, 0);
                        if (player3.currentWeapon == 6) createVibration(3, 60, 0.6f, 0);
                        if (player3.currentWeapon == 8) createVibration(3, 15, 0, 0.6f);
                        if (player3.currentWeapon == 9) createVibration(3, 10, 0.1f, 0);
                        createBullet(player3.bulletPosition, player3.direction, player3.gunRotation, player3.currentWeapon, new Vector2(0, 0));
                        if (player3.currentWeapon == 9) { if (player3.FXflameThrowerInstance.State == SoundState.Stopped) player3.FXflameThrowerInstance.Play(); }
                        player3.hasMuzzleFlash = true;
                        player3.gunRotation += player3.recoil[player3.currentWeapon];
                        player3.fireTimer = 0;
                    }
                }
            }
            if (player4.isActive && player4.health > 0)
            {
                player4.fireTimer++;
                if (player4.fireTimer >= player4.fireRate[player4.currentWeapon] && !player4.oxygenMode)
                {
                    if (padState4.IsButtonDown(Buttons.RightTrigger))
                    {
                        player4.bulletPosition = player4.position; player4.bulletPosition.Y -= 0.1f;
                        if (player4.direction == 1) player4.bulletPosition.X -= 1;
                        if (player4.direction == 2) player4.bulletPosition.X += 1;
                        if (player4.currentWeapon == 1) createVibration(4, 15, 0, 0.3f);
                        if (player4.currentWeapon == 2) createVibration(4, 20, 0, 0.4f);
                        if (player4.currentWeapon == 3) createVibration(4, 10, 0, 0.3f);
                        if (player4.currentWeapon == 4) createVibration(4, 10, 0, 0.4f);
                        if (player4.currentWeapon == 5) createVibration(4, 25, 0.7f, 0);
                        if (player4.currentWeapon == 6) createVibration(4, 60, 0.6f, 0);
                        if (player4.currentWeapon == 8) createVibration(4, 15, 0, 0.6f);
                        if (player4.currentWeapon == 9) createVibration(4, 10, 0.1f, 0);
                        createBullet(player4.bulletPosition, player4.direction, player4.gunRotation, player4.currentWeapon, new Vector2(0, 0));
                        if (player4.currentWeapon == 9) { if (player4.FXflameThrowerInstance.State == SoundState.Stopped) player4.FXflameThrowerInstance.Play(); }
                        player4.hasMuzzleFlash = true;
                        player4.gunRotation += player4.recoil[player4.currentWeapon];
                        player4.fireTimer = 0;
                    }
                }
            }

            foreach (Player player in myPlayerList)
            {
                // The player position, raised 3 in Y, is moved into camera space with
                // fpsCam.viewMatrix times invertY. The gun point sits 0.5 to -X for direction 1 or
                // +X for direction 2, and 0.8 lower; the muzzle starts at the gun point.
                player.convertedPosition = Vector3.Transform(new Vector3(player.position.X, player.position.Y + 3, player.position.Z), fpsCam.viewMatrix * invertY);
                if (player.direction == 1) { player.convertedGunPosition = new Vector3(player.convertedPosition.X - 0.5f, player.convertedPosition.Y - 0.8f, player.convertedPosition.Z); player.convertedMuzzlePosition = new Vector3(player.convertedGunPosition.X, player.convertedGunPosition.Y, player.convertedGunPosition.Z); }
                if (player.direction == 2) { player.convertedGunPosition = new Vector3(player.convertedPosition.X + 0.5f, player.convertedPosition.Y - 0.8f, player.convertedPosition.Z); player.convertedMuzzlePosition = new Vector3(player.convertedGunPosition.X, player.convertedGunPosition.Y, player.convertedGunPosition.Z); }
                // Per weapon, muzzleOffset.X and a further drop of the muzzle are set: weapon 1
                // uses -150 with no drop, weapon 2 uses -280 and 0.7, weapon 3 uses -250 and 0.6,
                // and weapons 4–9 use -250 and 0.7. Any other weapon number leaves muzzleOffset as
                // the last call set it.
                if (player.currentWeapon == 1) { player.muzzleOffset.X = -150; player.convertedMuzzlePosition.Y -= 0; }
                if (player.currentWeapon == 2) { player.muzzleOffset.X = -280; player.convertedMuzzlePosition.Y -= 0.7f; }
                if (player.currentWeapon == 3) { player.muzzleOffset.X = -250; player.convertedMuzzlePosition.Y -= 0.6f; }
                if (player.currentWeapon == 4) { player.muzzleOffset.X = -250; player.convertedMuzzlePosition.Y -= 0.7f; }
                if (player.currentWeapon == 5) { player.muzzleOffset.X = -250; player.convertedMuzzlePosition.Y -= 0.7f; }
                if (player.currentWeapon == 6) { player.muzzleOffset.X = -250; player.convertedMuzzlePosition.Y -= 0.7f; }
                if (player.currentWeapon == 7) { player.muzzleOffset.X = -250; player.convertedMuzzlePosition.Y -= 0.7f; }
                if (player.currentWeapon == 8) { player.muzzleOffset.X = -250; player.convertedMuzzlePosition.Y -= 0.7f; }
                if (player.currentWeapon == 9) { player.muzzleOffset.X = -250; player.convertedMuzzlePosition.Y -= 0.7f; }
            }

            if (player1.isActive && player1.health > 0)
            {
                // B starts breathing only on the call where it goes down, since it must be up in
                // lastPadState1, which is updated at the end of this method. Holding B does
                // nothing more, and pressing it cannot cut a running routine short.
                if (padState1.IsButtonDown(Buttons.B) && lastPadState1.IsButtonUp(Buttons.B))
                    if (!player1.oxygenMode) { player1.oxygenProcess = 0; player1.oxygenTimer = 0; player1.oxygenFrame = 1; player1.oxygenMode = true; }
            }
            if (player2.isActive && player2.health > 0)
            {
                if (padState2.IsButtonDown(Buttons.B) && lastPadState2.IsButtonUp(Buttons.B))
                    if (!player2.oxygenMode) { player2.oxygenProcess = 0; player2.oxygenTimer = 0; player2.oxygenFrame = 1; player2.oxygenMode = true; }
            }
            if (player3.isActive && player3.health > 0)
            {
                if (padState3.IsButtonDown(Buttons.B) && lastPadState3.IsButtonUp(Buttons.B))
                    if (!player3.oxygenMode) { player3.oxygenProcess = 0; player3.oxygenTimer = 0; player3.oxygenFrame = 1; player3.oxygenMode = true; }
            }
            if (player4.isActive && player4.health > 0)
            {
                if (padState4.IsButtonDown(Buttons.B) && lastPadState4.IsButtonUp(Buttons.B))
                    if (!player4.oxygenMode) { player4.oxygenProcess = 0; player4.oxygenTimer = 0; player4.oxygenFrame = 1; player4.oxygenMode = true; }
            }

            foreach (Player player in myPlayerList)
            {
                if (player.isActive && player.health > 0)
                {
                    // The walk animation uses moveSpeed as the movement step of the previous call
                    // set it, because movement runs further down. Positive and negative moveSpeed
                    // pass different updatePlayerFrames arguments; zero passes none.
                    if (player.moveSpeed > 0) { updatePlayerFrames(player, false, 1, 4, 6); }
                    if (player.moveSpeed < 0) { updatePlayerFrames(player, true, 1, 4, 8); }
                    if (player.oxygenMode)
                    {
                        // Breathing has three stages. Stage 0 advances oxygenFrame from 1 to 7,
                        // one frame each time the timer exceeds oxygenTransitionThreshold. Stage 1
                        // flips between frames 7 and 8. Stage 2 advances from where stage 1
                        // stopped up to 13, then leaves the mode at frame 1.
                        player.oxygenTimer++;
                        if (player.oxygenProcess == 0)
                        { if (player.oxygenTimer > player.oxygenTransitionThreshold) { player.oxygenTimer = 0; player.oxygenFrame++; if (player.oxygenFrame >= 7) { player.oxygenTimer = 0; player.oxygenProcess = 1; } } }
                        // Each 7-to-8 flip plays a breath and adds oxygenPerBreath. With
                        // oxygenPerBreath 25 and oxygen at 0, the fourth breath reaches 100 after
                        // seven flips of oxygenRechargeSpeed + 1 calls each; oxygen is then
                        // clamped and stage 2 begins.
                        if (player.oxygenProcess == 1)
                        { if (player.oxygenTimer > player.oxygenRechargeSpeed) { player.oxygenTimer = 0; if (player.oxygenFrame == 7) { FXbreath.Play(); player.oxygenFrame = 8; player.oxygen += player.oxygenPerBreath; } else if (player.oxygenFrame == 8) { player.oxygenFrame = 7; } if (player.oxygen >= 100) { player.oxygen = 100; player.oxygenProcess = 2; player.oxygenTimer = 0; } } }
                        if (player.oxygenProcess == 2)
                        { if (player.oxygenTimer > player.oxygenTransitionThreshold) { player.oxygenTimer = 0; player.oxygenFrame++; if (player.oxygenFrame >= 13) { player.oxygenTimer = 0; player.oxygenProcess = 0; player.oxygenMode = false; player.oxygenFrame = 1; } } }
                    }
                }
            }

            if (player1.isActive && player1.health > 0)
            {
                // A left stick inside the 0.2 dead zone zeroes moveSpeed. Outside it, and when not
                // breathing, oxygen drops by 1 every oxygenUsageSpeed calls: with 30, that is one
                // point per 30 calls of stick input.
                if (padState1.ThumbSticks.Left.X < 0.2f && padState1.ThumbSticks.Left.X > -0.2f && padState1.ThumbSticks.Left.Y < 0.2f && padState1.ThumbSticks.Left.Y > -0.2f)
                    player1.moveSpeed = 0;
                else
                { if (!player1.oxygenMode) { player1.oxygenUsagetimer++; if (player1.oxygenUsagetimer >= player1.oxygenUsageSpeed) { player1.oxygenUsagetimer = 0; if (player1.oxygen > 0) player1.oxygen -= 1; } } }
                // Movement and turning happen only outside breathing and with oxygen left. Pulling
                // the stick down (negative Y) increases Z and pushing it up decreases Z.
                if (!player1.oxygenMode && player1.oxygen > 0)
                {
                    if (padState1.ThumbSticks.Left.Y < -0.2f) { player1.position.Z += player1.upDownSpeed; player1.moveSpeed = player1.upDownSpeed; }
                    if (padState1.ThumbSticks.Left.Y > 0.2f) { player1.position.Z -= player1.upDownSpeed; player1.moveSpeed = player1.upDownSpeed; }
                    // Pushing toward the facing side moves at walkSpeed with positive moveSpeed,
                    // and pushing away moves at reverseSpeed with negative moveSpeed; direction 2
                    // mirrors this in X. The X branch runs after the Z one, so on diagonals
                    // moveSpeed keeps the X value.
                    if (player1.direction == 1)
                    { if (padState1.ThumbSticks.Left.X > 0.2f) { player1.position.X += player1.walkSpeed; player1.moveSpeed = player1.walkSpeed; } if (padState1.ThumbSticks.Left.X < -0.2f) { player1.position.X -= player1.reverseSpeed; player1.moveSpeed = -player1.reverseSpeed; } }
                    else if (player1.direction == 2)
                    { if (padState1.ThumbSticks.Left.X > 0.2f) { player1.position.X += player1.reverseSpeed; player1.moveSpeed = -player1.reverseSpeed; } if (padState1.ThumbSticks.Left.X < -0.2f) { player1.position.X -= player1.walkSpeed; player1.moveSpeed = player1.walkSpeed; } }
                    // The right stick's X sets facing: past +0.2 gives direction 1 and past -0.2
                    // gives direction 2. Inside the dead zone the facing is kept.
                    if (padState1.ThumbSticks.Right.X > 0.2f) player1.direction = 1;
                    if (padState1.ThumbSticks.Right.X < -0.2f) player1.direction = 2;
                }
            }

            // Players 2–4 move and turn under the same rules with their own pads.
            if (player2.isActive && player2.health > 0)
            {
                if (padState2.ThumbSticks.Left.X < 0.2f && padState2.ThumbSticks.Left.X > -0.2f && padState2.ThumbSticks.Left.Y < 0.2f && padState2.ThumbSticks.Left.Y > -0.2f)
                    player2.moveSpeed = 0;
                else
                { if (!player2.oxygenMode) { player2.oxygenUsagetimer++; if (player2.oxygenUsagetimer >= player2.oxygenUsageSpeed) { player2.oxygenUsagetimer = 0; if (player2.oxygen > 0) player2.oxygen -= 1; } } }
                if (!player2.oxygenMode && player2.oxygen > 0)
                {
                    if (padState2.ThumbSticks.Left.Y < -0.2f) { player2.position.Z += player2.upDownSpeed; player2.moveSpeed = player2.upDownSpeed; }
                    if (padState2.ThumbSticks.Left.Y > 0.2f) { player2.position.Z -= player2.upDownSpeed; player2.moveSpeed = player2.upDownSpeed; }
                    if (player2.direction == 1)
                    { if (padState2.ThumbSticks.Left.X > 0.2f) { player2.position.X += player2.walkSpeed; player2.moveSpeed = player2.walkSpeed; } if (padState2.ThumbSticks.Left.X < -0.2f) { player2.position.X -= player2.reverseSpeed; player2.moveSpeed = -player2.reverseSpeed; } }
                    else if (player2.direction == 2)
                    { if (padState2.ThumbSticks.Left.X > 0.2f) { player2.position.X += player2.reverseSpeed; player2.moveSpeed = -player2.reverseSpeed; } if (padState2.ThumbSticks.Left.X < -0.2f) { player2.position.X -= player2.walkSpeed; player2.moveSpeed = player2.walkSpeed; } }
                    if (padState2.ThumbSticks.Right.X > 0.2f) player2.direction = 1;
                    if (padState2.ThumbSticks.Right.X < -0.2f) player2.direction = 2;
                }
            }

            if (player3.isActive && player3.health > 0)
            {
                if (padState3.ThumbSticks.Left.X < 0.2f && padState3.ThumbSticks.Left.X > -0.2f && padState3.ThumbSticks.Left.Y < 0.2f && padState3.ThumbSticks.Left.Y > -0.2f)
                    player3.moveSpeed = 0;
                else
                { if (!player3.oxygenMode) { player3.oxygenUsagetimer++; if (player3.oxygenUsagetimer >= player3.oxygenUsageSpeed) { player3.oxygenUsagetimer = 0; if (player3.oxygen > 0) player3.oxygen -= 1; } } }
                if (!player3.oxygenMode && player3.oxygen > 0)
                {
                    if (padState3.ThumbSticks.Left.Y < -0.2f) { player3.position.Z += player3.upDownSpeed; player3.moveSpeed = player3.upDownSpeed; }
                    if (padState3.ThumbSticks.Left.Y > 0.2f) { player3.position.Z -= player3.upDownSpeed; player3.moveSpeed = player3.upDownSpeed; }
                    if (player3.direction == 1)
                    { if (padState3.ThumbSticks.Left.X > 0.2f) { player3.position.X += player3.walkSpeed; player3.moveSpeed = player3.walkSpeed; } if (padState3.ThumbSticks.Left.X < -0.2f) { player3.position.X -= player3.reverseSpeed; player3.moveSpeed = -player3.reverseSpeed; } }
                    else if (player3.direction == 2)
                    { if (padState3.ThumbSticks.Left.X > 0.2f) { player3.position.X += player3.reverseSpeed; player3.moveSpeed = -player3.reverseSpeed; } if (padState3.ThumbSticks.Left.X < -0.2f) { player3.position.X -= player3.walkSpeed; player3.moveSpeed = player3.walkSpeed; } }
                    if (padState3.ThumbSticks.Right.X > 0.2f) player3.direction = 1;
                    if (padState3.ThumbSticks.Right.X < -0.2f) player3.direction = 2;
                }
            }

            if (player4.isActive && player4.health > 0)
            {
                if (padState4.ThumbSticks.Left.X < 0.2f && padState4.ThumbSticks.Left.X > -0.2f && padState4.ThumbSticks.Left.Y < 0.2f && padState4.ThumbSticks.Left.Y > -0.2f)
                    player4.moveSpeed = 0;
                else
                { if (!player4.oxygenMode) { player4.oxygenUsagetimer++; if (player4.oxygenUsagetimer >= player4.oxygenUsageSpeed) { player4.oxygenUsagetimer = 0; if (player4.oxygen > 0) player4.oxygen -= 1; } } }
                if (!player4.oxygenMode && player4.oxygen > 0)
                {
                    if (padState4.ThumbSticks.Left.Y < -0.2f) { player4.position.Z += player4.upDownSpeed; player4.moveSpeed = player4.upDownSpeed; }
                    if (padState4.ThumbSticks.Left.Y > 0.2f) { player4.position.Z -= player4.upDownSpeed; player4.moveSpeed = player4.upDownSpeed; }
                    if (player4.direction == 1)
                    { if (padState4.ThumbSticks.Left.X > 0.2f) { player4.position.X += player4.walkSpeed; player4.moveSpeed = player4.walkSpeed; } if (padState4.ThumbSticks.Left.X < -0.2f) { player4.position.X -= player4.reverseSpeed; player4.moveSpeed = -player4.reverseSpeed; } }
                    else if (player4.direction == 2)
                    { if (padState4.ThumbSticks.Left.X > 0.2f) { player4.position.X += player4.reverseSpeed; player4.moveSpeed = -player4.reverseSpeed; } if (padState4.ThumbSticks.Left.X < -0.2f) { player4.position.X -= player4.walkSpeed; player4.moveSpeed = player4.walkSpeed; } }
                    if (padState4.ThumbSticks.Right.X > 0.2f) player4.direction = 1;
                    if (padState4.ThumbSticks.Right.X < -0.2f) player4.direction = 2;
                }
            }

            // --- Gun rotation - right stick ---
            if (player1.isActive) player1.gunRotation += padState1.ThumbSticks.Right.Y * 0.1f;
            // This raw right-stick Y term, from the pad states passed in, is added for every
            // active player, even dead or breathing ones, on top of the eased aim above.
            if (player2.isActive) player2.gunRotation += padState2.ThumbSticks.Right.Y * 0.1f;
            if (player3.isActive) player3.gunRotation += padState3.ThumbSticks.Right.Y * 0.1f;
            if (player4.isActive) player4.gunRotation += padState4.ThumbSticks.Right.Y * 0.1f;

            // --- All entity updates ---
            updateSpawnPoints();
            // The zombie kinds, objects, projectiles and effects update after all player input, so
            // they see this call's player positions.
            updateDogZombies();
            updateGranZombies();
            updateJoggerZombies();
            updateSkateboardZombies();
            updateWheelChairZombies();
            updateGlobalZombies();
            updateObjects();

            updateBullets();
            updateTrails();
            updatePickups();
            updateBlood();
            updateDust();
            updateZombieBodyParts();
            updateZombieBullets();
            updateExplosions();

            // Saved last so the B edge test compares this call's pads with the previous call's;
            // storing them earlier would make every press look like a hold.
            lastPadState1 = padState1; lastPadState2 = padState2; lastPadState3 = padState3; lastPadState4 = padState4;
        }
    }
}
