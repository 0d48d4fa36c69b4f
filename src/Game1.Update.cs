/*
 * Runs once per frame and routes input to one of three modes kept in manager: a pause screen, live
 * play, or a chain of menu screens chosen by manager.menuScreen. Each of the four slots reads the
 * pad it is bound to through controllingPlayer1 to 4 once at the top. A press counts only when the
 * button is down now and was up in the matching lastPadState field, and those fields are
 * overwritten at the end of the frame. Live play hands the pad, keyboard and mouse states to
 * updateMainGame or updateIntersectionGame, and player1.winCondition switches it into the victory
 * or defeat screens. Menu screens move between each other by writing manager.menuScreen and
 * manager.menuItem, and the New Game and Story screens reset players and lists before clearing
 * manager.menu to start play.
 */
#region Using Statements
using System.IO.Compression;
using System.Collections.Generic;
using System.Timers;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace Geriatrix3D
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The order of the blocks matters because later blocks read flags that earlier blocks may
        /// have changed in the same frame. A B press on the pause screen sets manager.menu, so the
        /// menu branch below runs in that same frame. A winCondition that changes to 1 or 2 during
        /// the game update calls is handled by the game-over blocks before the frame ends.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Each state comes from whichever PlayerIndex its slot is bound to. Sign-in may rebind
            // controllingPlayer1 to 4 later in this frame, but these snapshots keep the old pads
            // until the next frame.
            GamePadState player1CurrentPadState = GamePad.GetState(controllingPlayer1);
            GamePadState player2CurrentPadState = GamePad.GetState(controllingPlayer2);
            GamePadState player3CurrentPadState = GamePad.GetState(controllingPlayer3);
            GamePadState player4CurrentPadState = GamePad.GetState(controllingPlayer4);

            // The keyboard state is only passed through to the two gameplay updates; this method
            // tests no keys itself.
            KeyboardState DEVELOPER_keyState = Keyboard.GetState();

            // The mouse state reaches updateMainGame only; updateIntersectionGame is never given
            // it.
            MouseState currentMouseState = Mouse.GetState();

            //Pause Check.
            if (manager.gamePaused == true)
            {
                // Only the first active slot, checked in order 1 to 4, controls the pause screen
                // because of the else-if chain. For example, with slots 1 and 2 active, pad 2's A
                // and B presses are ignored here.
                if (player1.isActive == true)
                {
                    // initiateUnpause runs on a fresh A press. The B check below is a separate if,
                    // so it is still tested in the same frame.
                    if (player1CurrentPadState.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A)) 
                        initiateUnpause();

                    // B leaves for the sign-in screen (menuScreen 1) with menuItem 2 and clears
                    // gamePaused. Because manager.menu is now true, the gameplay branch below is
                    // skipped and the menu branch runs in this same frame.
                    if (player1CurrentPadState.IsButtonDown(Buttons.B) && lastPadState1.IsButtonUp(Buttons.B))
                    {
                        // The menu song restarts only when music is enabled. FXak47[1] is the
                        // confirm sound that many menu selections below also play.
                        if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                        FXak47[1].Play();
                        manager.menu = true;
                        manager.menuScreen = 1;
                        manager.menuItem = 2;
                        manager.gamePaused = false;
                    }
                }
                else if (player2.isActive == true)
                {
                    // Same handling as slot 1, reached only when player1 is inactive.
                    if (player2CurrentPadState.IsButtonDown(Buttons.A) && lastPadState2.IsButtonUp(Buttons.A)) 
                        initiateUnpause();

                    if (player2CurrentPadState.IsButtonDown(Buttons.B) && lastPadState2.IsButtonUp(Buttons.B))
                    {
                        if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                        FXak47[1].Play();
                        manager.menu = true;
                        manager.menuScreen = 1;
                        manager.menuItem = 2;
                        manager.gamePaused = false;
                    }
                }
                else if (player3.isActive == true)
                {
                    // Same handling, reached only when slots 1 and 2 are both inactive.
                    if (player3CurrentPadState.IsButtonDown(Buttons.A) && lastPadState3.IsButtonUp(Buttons.A)) 
                        initiateUnpause();

                    if (player3CurrentPadState.IsButtonDown(Buttons.B) && lastPadState3.IsButtonUp(Buttons.B))
                    {
                        if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                        FXak47[1].Play();
                        manager.menu = true;
                        manager.menuScreen = 1;
                        manager.menuItem = 2;
                        manager.gamePaused = false;
                    }
                }
                else if (player4.isActive == true)
                {
                    // Same handling, reached only when slots 1 to 3 are all inactive.
                    if (player4CurrentPadState.IsButtonDown(Buttons.A) && lastPadState4.IsButtonUp(Buttons.A)) 
                        initiateUnpause();

                    if (player4CurrentPadState.IsButtonDown(Buttons.B) && lastPadState4.IsButtonUp(Buttons.B))
                    {
                        if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                        FXak47[1].Play();
                        manager.menu = true;
                        manager.menuScreen = 1;
                        manager.menuItem = 2;
                        manager.gamePaused = false;
                    }
                }
            }
               
            // Gameplay branch. It runs only when neither the menu flag nor the pause flag is set
            // at this point, including any change the pause block above made in this frame.
            if (manager.menu == false && manager.gamePaused == false) {

                // The frustum is rebuilt from the camera's view times projection before either
                // game update runs. It therefore reflects the camera as it stands at the start of
                // this frame's update.
                viewFrustrum.Matrix = fpsCam.viewMatrix * fpsCam.projectionMatrix;

                #region If Not In Game Over Status.
                // player1.winCondition holds the game state for every player: 0 is play, 1 victory
                // and 2 defeat, per the comments below. The other slots' winCondition fields are
                // not read in this method.
                if (player1.winCondition == 0)
                {
                    //Pause Check.
                    if (player1.isActive == true)
                    {
                        // Any active player can pause with a fresh Start press, unlike unpausing,
                        // which only the first active slot can do. Two players pressing Start in
                        // the same frame call initiatePause twice.
                        if (player1CurrentPadState.IsButtonDown(Buttons.Start) && lastPadState1.IsButtonUp(Buttons.Start)) 
                            initiatePause();
                    }

                    if (player2.isActive == true)
                    {
                        if (player2CurrentPadState.IsButtonDown(Buttons.Start) && lastPadState2.IsButtonUp(Buttons.Start)) 
                            initiatePause();
                    }

                    if (player3.isActive == true)
                    {
                        if (player3CurrentPadState.IsButtonDown(Buttons.Start) && lastPadState3.IsButtonUp(Buttons.Start)) 
                            initiatePause();
                    }

                    if (player4.isActive == true)
                    {
                        if (player4CurrentPadState.IsButtonDown(Buttons.Start) && lastPadState4.IsButtonUp(Buttons.Start)) 
                            initiatePause();
                    }

                    // mainGame picks the mode: true runs updateMainGame with the mouse state,
                    // false runs updateIntersectionGame. The two ifs are separate, so if
                    // updateMainGame clears mainGame, the intersection update also runs in this
                    // frame.
                    if (manager.mainGame == true) {

                        //Main Game Update.
                        updateMainGame(player1CurrentPadState, player2CurrentPadState, player3CurrentPadState, player4CurrentPadState, DEVELOPER_keyState, currentMouseState); 
                    }

                    if (manager.mainGame == false) {

                        //Intersection Game Update.
                        updateIntersectionGame(player1CurrentPadState, player2CurrentPadState, player3CurrentPadState, player4CurrentPadState, DEVELOPER_keyState);
                    }
                }
                #endregion

                #region If In Game Over Status.
                // Victory screen. Each frame the curtain alpha drops by 2 and is clamped at 0:
                // from 255 it steps 253, 251 down to 3, then 1, then 0, about 128 frames in all.
                // The clamp keeps the byte from wrapping back to 255. This if is separate from the
                // play block, so a winCondition of 1 set during the game update is handled in the
                // same frame.
                if (player1.winCondition == 1) //Game Over Victory.
                {
                    //Darken Screen.
                    if (manager.curtainColor.A > 2) manager.curtainColor.A -= 2;
                    else manager.curtainColor.A = 0;

                    //Turn Off Sound Effects That Needs Turning Off.
                    foreach (Zombie z in myZombieList)
                    {
                        // Only type 1 zombies have their FXskateboardInstance checked and stopped.
                        // The loop runs every frame while the game-over state lasts, so a sound
                        // that starts later is stopped as well.
                        if (z.type == 1)
                        {
                            if (z.FXskateboardInstance.State == SoundState.Playing)
                            {
                                z.FXskateboardInstance.Stop();
                            }
                        }
                    }

                    // A fresh A press from any active player returns to the sign-in screen.
                    // Setting winCondition back to 0 stops the game-over blocks, gameInProgress is
                    // cleared, and the menu opens on screen 1 with item 1.
                    if (player1.isActive == true)
                    {
                        if (player1CurrentPadState.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A))
                        {
                            player1.winCondition = 0;

                            if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                            manager.gameInProgress = false;

                            manager.menu = true;
                            manager.menuItem = 1;
                            manager.menuScreen = 1;
                        }
                    }

                    // Slot 2 resets player1.winCondition rather than its own, because player1's
                    // field carries the shared game state. If several players press A in one
                    // frame, the same assignments simply repeat.
                    if (player2.isActive == true)
                    {
                        if (player2CurrentPadState.IsButtonDown(Buttons.A) && lastPadState2.IsButtonUp(Buttons.A))
                        {
                            player1.winCondition = 0;

                            if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                            manager.gameInProgress = false;

                            manager.menu = true;
                            manager.menuItem = 1;
                            manager.menuScreen = 1;
                        }
                    }

                    // Same return-to-menu handling for slot 3.
                    if (player3.isActive == true)
                    {
                        if (player3CurrentPadState.IsButtonDown(Buttons.A) && lastPadState3.IsButtonUp(Buttons.A))
                        {
                            player1.winCondition = 0;

                            if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                            manager.gameInProgress = false;

                            manager.menu = true;
                            manager.menuItem = 1;
                            manager.menuScreen = 1;
                        }
                    }

                    // Same return-to-menu handling for slot 4.
                    if (player4.isActive == true)
                    {
                        if (player4CurrentPadState.IsButtonDown(Buttons.A) && lastPadState4.IsButtonUp(Buttons.A))
                        {
                            player1.winCondition = 0;

                            if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                            manager.gameInProgress = false;

                            manager.menu = true;
                            manager.menuItem = 1;
                            manager.menuScreen = 1;
                        }
                    }
                }

                // Defeat screen. It does the same work as the victory screen but stops the sounds
                // before the fade. That order has no effect on the result, since the two steps
                // touch different state.
                if (player1.winCondition == 2) //Game Over Defeat.
                {
                    //Turn Off Sound Effects That Needs Turning Off.
                    foreach (Zombie z in myZombieList)
                    {
                        if (z.type == 1)
                        {
                            if (z.FXskateboardInstance.State == SoundState.Playing)
                            {
                                z.FXskateboardInstance.Stop();
                            }
                        }
                    }

                    //Darken Screen.
                    if (manager.curtainColor.A > 2) manager.curtainColor.A -= 2;
                    else manager.curtainColor.A = 0;

                    // Each active slot's fresh A press returns to sign-in, exactly as on the
                    // victory screen.
                    if (player1.isActive == true)
                    {
                        if (player1CurrentPadState.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A))
                        {
                            player1.winCondition = 0;

                            if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                            manager.gameInProgress = false;

                            manager.menu = true;
                            manager.menuItem = 1;
                            manager.menuScreen = 1;
                        }
                    }

                    if (player2.isActive == true)
                    {
                        if (player2CurrentPadState.IsButtonDown(Buttons.A) && lastPadState2.IsButtonUp(Buttons.A))
                        {
                            player1.winCondition = 0;

                            if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                            manager.gameInProgress = false;

                            manager.menu = true;
                            manager.menuItem = 1;
                            manager.menuScreen = 1;
                        }
                    }

                    if (player3.isActive == true)
                    {
                        if (player3CurrentPadState.IsButtonDown(Buttons.A) && lastPadState3.IsButtonUp(Buttons.A))
                        {
                            player1.winCondition = 0;

                            if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                            manager.gameInProgress = false;

                            manager.menu = true;
                            manager.menuItem = 1;
                            manager.menuScreen = 1;
                        }
                    }

                    if (player4.isActive == true)
                    {
                        if (player4CurrentPadState.IsButtonDown(Buttons.A) && lastPadState4.IsButtonUp(Buttons.A))
                        {
                            player1.winCondition = 0;

                            if (manager.musicOn == true) MediaPlayer.Play(SONGretroBeat);
                            manager.gameInProgress = false;

                            manager.menu = true;
                            manager.menuItem = 1;
                            manager.menuScreen = 1;
                        }
                    }
                }
                #endregion
            }
            else if (manager.menu == true)
            {
                #region Main Menu.
                #region Intro Logo Menu.
                // Screen 0 plays the intro video. introTimer counts frames here, so a Start or A
                // held during the first 60 frames does nothing.
                if (manager.menuScreen == 0) {
                    //Make Video Play But Not Be On Top Of The Real Menu Until Appropriate Time.
                    manager.introTimer++;
                    if (manager.introTimer > 60) { 
                        //Press Start To Skip.
                        for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++) {
                            // These checks read every pad directly and test whether the button is
                            // held, not freshly pressed. A button held from before frame 60
                            // therefore stops the video on the first frame allowed.
                            if (GamePad.GetState(i).Buttons.Start == ButtonState.Pressed) {
                                videoPlayer.Stop();
                            }

                            if (GamePad.GetState(i).Buttons.A == ButtonState.Pressed) {
                                videoPlayer.Stop();
                            }
                        }
                    }

                    //End Video, Go To Menu.
                    if (videoPlayer.State == MediaState.Stopped) {
                        //Start Song.
                        MediaPlayer.Play(SONGretroBeat);
                        // A stopped video, whether it ended or was skipped, starts the menu song
                        // on repeat and moves to sign-in. This path starts the song without
                        // checking manager.musicOn.
                        MediaPlayer.IsRepeating = true;

                        //Initiate Transition To Menu.
                        manager.introTimer = 0;
                        // introTimer is zeroed so the sign-in screen's own 30-frame delay counts
                        // from the start.
                        manager.menuScreen = 1;
                    }
                }
                #endregion

                #region Sign In Menu.
                else if (manager.menuScreen == 1) {
                    // introTimer counts frames on this screen, and input is ignored until it
                    // passes 30.
                    manager.introTimer++;
                    if (manager.introTimer > 30) {
                        // Slot 1 joins with whichever pad holds Start. The loop has no break, so
                        // if several pads hold Start in one frame, the highest index among them
                        // becomes controllingPlayer1. playersJoined counts the joined slots from 0
                        // to 4, and each branch below fills the next slot.
                        if (manager.playersJoined == 0) {
                            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++) {
                                if (GamePad.GetState(i).Buttons.Start == ButtonState.Pressed) {
                                    // Start is tested as held, so the same pad keeps matching in
                                    // later frames. The branches for later slots reject it by
                                    // comparing with the pads already bound.
                                    controllingPlayer1 = i;
                                    manager.playersJoined = 1;
                                    // Next(1, 11) returns 1 to 10, so index 0 of FXgrandpaMutter
                                    // is never picked by this call.
                                    FXgrandpaMutter[randomizer.Next(1, 11)].Play();
                                    manager.vibe1 = i;
                                    createVibration(1, 10, 1.0f, 0.0f);
                                }
                            }
                        }
                        else if (manager.playersJoined == 1) {
                            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++) {
                                if (GamePad.GetState(i).Buttons.Start == ButtonState.Pressed) {
                                    controllingPlayer2 = i;
                                    // If the pad holding Start already belongs to slot 1,
                                    // playersJoined stays 1 and the scan moves on. Example: pads
                                    // One and Two both hold Start and One is slot 1. One is
                                    // rejected, Two becomes slot 2, and break stops the scan.
                                    if (controllingPlayer2 == controllingPlayer1) manager.playersJoined = 1;
                                    else {
                                        manager.playersJoined = 2;
                                        FXgrandpaMutter[randomizer.Next(1, 11)].Play();
                                        manager.vibe2 = i;
                                        createVibration(2, 10, 1.0f, 0.0f);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (manager.playersJoined == 2) {
                            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++) {
                                if (GamePad.GetState(i).Buttons.Start == ButtonState.Pressed) {
                                    controllingPlayer3 = i;
                                    // Slot 3 accepts only a pad bound to neither slot 1 nor slot
                                    // 2. The scan runs from One to Four and stops at the first new
                                    // pad.
                                    if (controllingPlayer3 == controllingPlayer1 || controllingPlayer3 == controllingPlayer2) manager.playersJoined = 2;
                                    else {
                                        manager.playersJoined = 3;
                                        FXgrandpaMutter[randomizer.Next(1, 11)].Play();
                                        manager.vibe3 = i;
                                        createVibration(3, 10, 1.0f, 0.0f);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (manager.playersJoined == 3) {
                            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++) {
                                if (GamePad.GetState(i).Buttons.Start == ButtonState.Pressed) {
                                    controllingPlayer4 = i;
                                    // Slot 4 accepts only a pad not already bound to slots 1 to 3.
                                    // A rejected pad leaves controllingPlayer4 pointing at it
                                    // until a new pad joins.
                                    if (controllingPlayer4 == controllingPlayer1 || controllingPlayer4 == controllingPlayer2 || controllingPlayer4 == controllingPlayer3) 
                                        manager.playersJoined = 3;
                                    else {
                                        manager.playersJoined = 4;
                                        FXgrandpaMutter[randomizer.Next(1, 11)].Play();
                                        manager.vibe4 = i;
                                        createVibration(4, 10, 1.0f, 0.0f);
                                        break;
                                    }
                                }
                            }
                        }

                        // A fresh B on any joined slot's pad clears playersJoined to 0, which
                        // drops every player at once, not only the last. The controllingPlayer
                        // fields keep their old pads until they are bound again.
                        if (manager.playersJoined > 0) {
                            if (player1CurrentPadState.IsButtonDown(Buttons.B) && lastPadState1.IsButtonUp(Buttons.B)) {
                                FXak47[1].Play();
                                manager.playersJoined = 0;
                            }
                        }

                        if (manager.playersJoined > 1) {
                            if (player2CurrentPadState.IsButtonDown(Buttons.B) && lastPadState2.IsButtonUp(Buttons.B)) {
                                FXak47[1].Play();
                                manager.playersJoined = 0;
                            }
                        }

                        if (manager.playersJoined > 2) {
                            if (player3CurrentPadState.IsButtonDown(Buttons.B) && lastPadState3.IsButtonUp(Buttons.B)) {
                                FXak47[1].Play();
                                manager.playersJoined = 0;
                            }
                        }

                        if (manager.playersJoined > 3) {
                            if (player4CurrentPadState.IsButtonDown(Buttons.B) && lastPadState4.IsButtonUp(Buttons.B)) {
                                FXak47[1].Play();
                                manager.playersJoined = 0;
                            }
                        }

                        // A fresh A on slot 1's pad starts a session. New Player objects replace
                        // all four slots, and the player lists are emptied before
                        // initializePlayers is told which slots to set up, so entries from an
                        // earlier session are removed first.
                        if (manager.playersJoined > 0) {
                            if (player1CurrentPadState.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A)) {
                                player1 = new Player();
                                player2 = new Player();
                                player3 = new Player();
                                player4 = new Player();
                                myPlayerList.Clear();

                                myIntersectionPlayerList.Clear();
                                myIntersectionPlayerDeleteList.Clear();

                                // The flags passed to initializePlayers and the isActive values
                                // follow playersJoined. For example, with 3 joined, slots 1 to 3
                                // are set up and active and slot 4 is inactive. isActive is
                                // assigned after the call, so these values replace anything
                                // initializePlayers set.
                                if (manager.playersJoined == 1) {
                                    //Initiate 1st Wave Of Players.
                                    initializePlayers(true, false, false, false);

                                    player1.isActive = true;
                                    player2.isActive = false;
                                    player3.isActive = false;
                                    player4.isActive = false;
                                }

                                if (manager.playersJoined == 2) {
                                    //Initiate 1st Wave Of Players.
                                    initializePlayers(true, true, false, false);

                                    player1.isActive = true;
                                    player2.isActive = true;
                                    player3.isActive = false;
                                    player4.isActive = false;
                                }

                                if (manager.playersJoined == 3) {
                                    //Initiate 1st Wave Of Players.
                                    initializePlayers(true, true, true, false);

                                    player1.isActive = true;
                                    player2.isActive = true;
                                    player3.isActive = true;
                                    player4.isActive = false;
                                }

                                if (manager.playersJoined == 4) {
                                    initializePlayers(true, true, true, true);

                                    player1.isActive = true;
                                    player2.isActive = true;
                                    player3.isActive = true;
                                    player4.isActive = true;
                                }

                                // Moving to screen 2 zeroes introTimer, so the main menu ignores
                                // input for its first 10 frames.
                                FXak47reload.Play();
                                FXgrandpaMutter[randomizer.Next(1, 11)].Play();
                                manager.menuScreen = 2;
                                FXak47[1].Play();
                                manager.introTimer = 0;
                            }
                        }
                    }
                }
                #endregion

                #region Main Menu.
                else if (manager.menuScreen == 2) {
                    // The main menu reads slot 1's pad only. B or Back drops everyone back to
                    // sign-in with playersJoined 0. introTimer is not zeroed on that path, so the
                    // sign-in delay continues from its current count.
                    manager.introTimer++;
                    if (manager.introTimer > 10) {
                        if (player1CurrentPadState.IsButtonDown(Buttons.B) && lastPadState1.IsButtonUp(Buttons.B)) {
                            FXak47reload.Play();
                            manager.menuItem = 1;
                            manager.menuScreen = 1;
                            manager.playersJoined = 0;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.Back) && lastPadState1.IsButtonUp(Buttons.Back)) {
                            FXak47reload.Play();
                            manager.menuItem = 1;
                            manager.menuScreen = 1;
                            manager.playersJoined = 0;
                        }

                        // The D-pad steps on fresh presses. The left stick steps once each time Y
                        // crosses 0.2 upward or -0.2 downward. Example: Y going from 0.1 to 0.5
                        // gives one step up, and holding 0.5 gives no more until Y falls below 0.2
                        // again. Up lowers menuItem and down raises it.
                        if (player1CurrentPadState.IsButtonDown(Buttons.DPadDown) && lastPadState1.IsButtonUp(Buttons.DPadDown))
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem += 1;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.DPadUp) && lastPadState1.IsButtonUp(Buttons.DPadUp))
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem -= 1;
                        }

                        if (player1CurrentPadState.ThumbSticks.Left.Y > 0.2f && lastPadState1.ThumbSticks.Left.Y < 0.2f)
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem -= 1;
                        }

                        if (player1CurrentPadState.ThumbSticks.Left.Y < -0.2f && lastPadState1.ThumbSticks.Left.Y > -0.2f)
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem += 1;
                        }

                        // The full game has five items and trial mode adds a sixth, Purchase Game.
                        // In the full game, down from 5 gives 6, which wraps to 1; up from 1 gives
                        // 0, which wraps to 5. In trial mode, 6 is kept and 7 wraps to 1.
                        if (Guide.IsTrialMode == false)
                        {
                            if (manager.menuItem < 1) manager.menuItem = 5;
                            if (manager.menuItem > 5) manager.menuItem = 1;
                        }

                        if (Guide.IsTrialMode == true)
                        {
                            if (manager.menuItem < 1) manager.menuItem = 6;
                            if (manager.menuItem > 6) manager.menuItem = 1;
                        }

                        // Every selection branch except Purchase sets menuItem back to 1. Later
                        // ifs in this chain therefore cannot also match in the same frame, and
                        // item 1's own branch has already run by then.
                        if (player1CurrentPadState.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A))
                        {
                            //New Game.
                            if (manager.menuItem == 1) {
                                manager.introTimer = 0;
                                FXak47[1].Play();
                                manager.menuItem = 1;
                                manager.menuScreen = 3;
                            }

                            //Story.
                            if (manager.menuItem == 2) {
                                manager.introTimer = 0;
                                FXak47[1].Play();
                                manager.menuItem = 1;
                                manager.menuScreen = 4;
                            }

                            //Game Settings.
                            if (manager.menuItem == 3) {
                                manager.introTimer = 0;
                                FXak47[1].Play();
                                manager.menuItem = 1;
                                manager.menuScreen = 5;
                            }

                            //How To Play.
                            if (manager.menuItem == 4) {
                                // Screen 6 is tested by a separate if after this chain, so it also
                                // runs in this frame. The lastPadState1 save at the end of this
                                // block makes the A press count as already seen there, so How To
                                // Play does not close at once.
                                manager.introTimer = 0;
                                FXak47[1].Play();
                                manager.menuItem = 1;
                                manager.menuScreen = 6;
                            }

                            //Credits.
                            if (manager.menuItem == 5) {
                                manager.introTimer = 0;
                                FXak47[1].Play();
                                manager.menuItem = 1;
                                manager.menuScreen = 10;
                            }

                            //Purchase Game.
                            if (manager.menuItem == 6) {
                                // Purchase exists only in trial mode. The marketplace opens when
                                // CanPlayerBuyGame allows slot 1's pad. Otherwise a warning box
                                // with a single OK choice is shown, but only while the Guide is
                                // not already visible, so pressing again while the box is open
                                // shows nothing new.
                                if (CanPlayerBuyGame(controllingPlayer1) == true) {
                                    Guide.ShowMarketplace(controllingPlayer1);
                                }
                                else {
                                    if (Guide.IsVisible == false) {
                                        FXgrandpaMutter[randomizer.Next(1, 11)].Play();
                                        List<string> choices2 = new List<string>();
                                        choices2.Add("OK");
                                        Guide.BeginShowMessageBox("Live Profile Required",
                                             "This Profile Is Not Able To Buy Content From The Marketplace. Please Select 'Buy Game' With A Live Enabled Profile.",
                                             choices2, 0, MessageBoxIcon.Warning, null, null);
                                    }
                                }
                            }
                        }

                        // Saving pad 1's state here means any later block in this frame treats pad
                        // 1's current buttons as already handled. The save at the end of Update
                        // then repeats it for all four slots.
                        lastPadState1 = player1CurrentPadState;
                    }
                }
                #endregion

                #region New Game Menu.
                else if (manager.menuScreen == 3) {
                    // The New Game confirmation screen waits 30 frames, then offers two items:
                    // confirm and back.
                    manager.introTimer++;
                    if (manager.introTimer > 30) {
                        if (player1CurrentPadState.IsButtonDown(Buttons.DPadDown) && lastPadState1.IsButtonUp(Buttons.DPadDown))
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem += 1;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.DPadUp) && lastPadState1.IsButtonUp(Buttons.DPadUp))
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem -= 1;
                        }

                        if (player1CurrentPadState.ThumbSticks.Left.Y > 0.2f && lastPadState1.ThumbSticks.Left.Y < 0.2f)
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem -= 1;
                        }

                        if (player1CurrentPadState.ThumbSticks.Left.Y < -0.2f && lastPadState1.ThumbSticks.Left.Y > -0.2f)
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem += 1;
                        }

                        // With two items, 0 wraps to 2 and 3 wraps to 1.
                        if (manager.menuItem < 1) manager.menuItem = 2;
                        if (manager.menuItem > 2) manager.menuItem = 1;

                        // B or Back returns to the main menu with the cursor on item 1, New Game.
                        // introTimer is left above 30, so the main menu's 10-frame delay has
                        // already passed when it is next shown.
                        if (player1CurrentPadState.IsButtonDown(Buttons.B) && lastPadState1.IsButtonUp(Buttons.B))
                        {
                            FXak47reload.Play();
                            manager.menuItem = 1;
                            manager.menuScreen = 2;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.Back) && lastPadState1.IsButtonUp(Buttons.Back))
                        {
                            FXak47reload.Play();
                            manager.menuItem = 1;
                            manager.menuScreen = 2;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A))
                        {
                            //Yep.
                            if (manager.menuItem == 1) {
                                // Only players in myPlayerList get oxygen, health and isOutOfLives
                                // reset. Lives and isActive are not touched here, except
                                // player1.lives further down.
                                foreach (Player p in myPlayerList) {
                                    p.oxygen = 100;
                                    p.health = 100;
                                    p.isOutOfLives = false;
                                }

                                // gameStart set to 0 here works together with curtainColor and
                                // titleColor going to 255 below; together they set up the opening
                                // of a new round.
                                manager.gameStart = 0; //This Assures That The Player Doesn't Move Or Shoot.

                                // Start positions are set only for joined slots: slot 1 at
                                // (0,0,50), slot 2 at (10,0,30), slot 3 at (-10,0,30) and slot 4
                                // at (10,0,50). The camera starts 10 units above slot 1's spot.
                                if (manager.playersJoined >= 1) player1.position = new Vector3(0, 0, 50);
                                if (manager.playersJoined >= 2) player2.position = new Vector3(10, 0, 30);
                                if (manager.playersJoined >= 3) player3.position = new Vector3(-10, 0, 30);
                                if (manager.playersJoined >= 4) player4.position = new Vector3(10, 0, 50);

                                if (manager.musicOn == true) MediaPlayer.Play(SONGstreets);
                                fpsCam.cameraPosition = new Vector3(0, 10, 50);

                                #region Lists Clear Of All Contents.
                                // Every entity list and its matching delete list is emptied, so no
                                // blood, bullets, zombies, spawn points or intersection objects
                                // carry over into the new game. myObjectList is cleared without a
                                // matching delete list.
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
                                #endregion

                                // Curtain and title alpha return to 255 so their fades start again
                                // from full. The game-over blocks later lower curtainColor.A by 2
                                // per frame.
                                manager.curtainColor.A = 255;
                                manager.titleColor.A = 255;

                                // Spawn points are created after the lists above are cleared, so
                                // the new ones are kept.
                                createEnemySpawnPoints(1);
                                
                                // Only player1 has lives and winCondition set here. A winCondition
                                // of 0 keeps the game-over blocks from running on the first frames
                                // of play.
                                player1.lives = 2;
                                player1.winCondition = 0;

                                // Clearing manager.menu hands the next frame to the gameplay
                                // branch. mainGame is set so updateMainGame runs rather than the
                                // intersection game, and menuScreen is left at 2.
                                manager.introTimer = 0;
                                FXak47[1].Play();
                                manager.menu = false;
                                manager.menuItem = 1;
                                manager.menuScreen = 2;
                                manager.gameInProgress = true;
                                manager.mainGame = true;
                            }

                            //Back.
                            if (manager.menuItem == 2) {
                                // Back returns to the main menu with New Game highlighted.
                                manager.introTimer = 0;
                                FXak47reload.Play();
                                manager.menuItem = 1;
                                manager.menuScreen = 2;
                            }
                        }

                        lastPadState1 = player1CurrentPadState;
                    }
                }
                #endregion

                #region Story Menu.
                else if (manager.menuScreen == 4) {
                    // The Story confirmation screen uses the same two-item layout as New Game.
                    // Leaving it returns to the main menu with the cursor on item 2, Story.
                    manager.introTimer++;
                    if (manager.introTimer > 30) {
                        if (player1CurrentPadState.IsButtonDown(Buttons.DPadDown) && lastPadState1.IsButtonUp(Buttons.DPadDown))
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem += 1;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.DPadUp) && lastPadState1.IsButtonUp(Buttons.DPadUp))
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem -= 1;
                        }

                        if (player1CurrentPadState.ThumbSticks.Left.Y > 0.2f && lastPadState1.ThumbSticks.Left.Y < 0.2f)
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem -= 1;
                        }

                        if (player1CurrentPadState.ThumbSticks.Left.Y < -0.2f && lastPadState1.ThumbSticks.Left.Y > -0.2f)
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem += 1;
                        }

                        if (manager.menuItem < 1) manager.menuItem = 2;
                        if (manager.menuItem > 2) manager.menuItem = 1;

                        if (player1CurrentPadState.IsButtonDown(Buttons.B) && lastPadState1.IsButtonUp(Buttons.B))
                        {
                            FXak47reload.Play();
                            manager.menuItem = 2;
                            manager.menuScreen = 2;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.Back) && lastPadState1.IsButtonUp(Buttons.Back))
                        {
                            FXak47reload.Play();
                            manager.menuItem = 2;
                            manager.menuScreen = 2;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A))
                        {
                            //Yep.
                            if (manager.menuItem == 1) {
                                // Unlike New Game, every player in myPlayerList is made active
                                // with 2 lives and full health and oxygen. Only the zombie and
                                // spawn-point lists are emptied here.
                                manager.gameStart = 0; //This Assures That The Player Doesn't Move Or Shoot.

                                FXak47[1].Play();
                                if (manager.playersJoined >= 1) player1.position = new Vector3(0, 0, 50);
                                if (manager.playersJoined >= 2) player2.position = new Vector3(10, 0, 30);
                                if (manager.playersJoined >= 3) player3.position = new Vector3(-10, 0, 30);
                                if (manager.playersJoined >= 4) player4.position = new Vector3(10, 0, 50);

                                foreach (Player p in myPlayerList)
                                {
                                    p.isOutOfLives = false;
                                    p.isActive = true;
                                    p.lives = 2;
                                    p.health = 100;
                                    p.oxygen = 100;
                                }
                                
                                player1.winCondition = 0;

                                manager.introTimer = 0;
                                manager.gameInProgress = true;
                                manager.mainGame = true;
                                manager.menu = false;
                                manager.menuItem = 1;
                                manager.menuScreen = 2;

                                manager.curtainColor.A = 255;
                                manager.titleColor.A = 255;

                                // These lists are cleared before InitiateLoad runs, so anything
                                // that call adds to them is kept. The other entity lists keep
                                // whatever they already hold.
                                myZombieList.Clear();
                                myZombieDeleteList.Clear();
                                mySpawnPointList.Clear();
                                mySpawnPointDeleteList.Clear();

                                InitiateLoad();
                            }

                            //Back.
                            if (manager.menuItem == 2) {
                                // Back returns to the main menu with Story still highlighted.
                                FXak47reload.Play();
                                manager.menuItem = 2;
                                manager.menuScreen = 2;
                            }
                        }

                        lastPadState1 = player1CurrentPadState;
                    }
                }
                #endregion

                #region Game Options.
                else if (manager.menuScreen == 5) {
                    // The options screen has three items: sound, music and back. B, Back and item
                    // 3 all return to the main menu with the cursor on item 3.
                    manager.introTimer++;
                    if (manager.introTimer > 30) {
                        if (player1CurrentPadState.IsButtonDown(Buttons.DPadDown) && lastPadState1.IsButtonUp(Buttons.DPadDown))
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem += 1;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.DPadUp) && lastPadState1.IsButtonUp(Buttons.DPadUp))
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem -= 1;
                        }

                        if (player1CurrentPadState.ThumbSticks.Left.Y > 0.2f && lastPadState1.ThumbSticks.Left.Y < 0.2f)
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem -= 1;
                        }

                        if (player1CurrentPadState.ThumbSticks.Left.Y < -0.2f && lastPadState1.ThumbSticks.Left.Y > -0.2f)
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem += 1;
                        }

                        if (manager.menuItem < 1) manager.menuItem = 3;
                        if (manager.menuItem > 3) manager.menuItem = 1;

                        if (player1CurrentPadState.IsButtonDown(Buttons.B) && lastPadState1.IsButtonUp(Buttons.B))
                        {
                            manager.introTimer = 0;
                            FXak47reload.Play();
                            manager.menuItem = 3;
                            manager.menuScreen = 2;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.Back) && lastPadState1.IsButtonUp(Buttons.Back))
                        {
                            manager.introTimer = 0;
                            FXak47reload.Play();
                            manager.menuItem = 3;
                            manager.menuScreen = 2;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A))
                        {
                            //Sound Effect Stuff.
                            if (manager.menuItem == 1) {
                                // Turning sound off sets SoundEffect.MasterVolume to 0, and
                                // turning it on sets it to 0.8, which scales every SoundEffect at
                                // once. manager.sound then holds the matching On or Off text.
                                FXak47[1].Play();
                                if (manager.soundOn == true)
                                {
                                    manager.soundOn = false;
                                    SoundEffect.MasterVolume = 0.0f;
                                }
                                else
                                {
                                    manager.soundOn = true;
                                    SoundEffect.MasterVolume = 0.8f;
                                }

                                if (manager.soundOn == true) manager.sound = "On";
                                if (manager.soundOn == false) manager.sound = "Off";
                            }

                            //Music Stuff.
                            if (manager.menuItem == 2) {
                                // The music toggle either stops MediaPlayer or restarts
                                // SONGretroBeat, and manager.music holds the matching text. Other
                                // song starts in this method check musicOn first.
                                FXak47[1].Play();
                                if (manager.musicOn == true)
                                {
                                    manager.musicOn = false;
                                    MediaPlayer.Stop();
                                }
                                else
                                {
                                    manager.musicOn = true;
                                    MediaPlayer.Play(SONGretroBeat);
                                }

                                if (manager.musicOn == true) manager.music = "On";
                                if (manager.musicOn == false) manager.music = "Off";
                            }

                            //Back To Main Menu.
                            if (manager.menuItem == 3)
                            {
                                manager.introTimer = 0;
                                FXak47reload.Play();
                                manager.menuItem = 3;
                                manager.menuScreen = 2;
                            }
                        }

                        lastPadState1 = player1CurrentPadState;
                    }
                }
                #endregion

                #region Credits Menu.
                else if (manager.menuScreen == 10) {
                    // The credits screen has two items: back and exit. Leaving it returns to the
                    // main menu with the cursor on item 5, Credits.
                    manager.introTimer++;
                    if (manager.introTimer > 30) {
                        if (player1CurrentPadState.IsButtonDown(Buttons.DPadDown) && lastPadState1.IsButtonUp(Buttons.DPadDown))
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem += 1;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.DPadUp) && lastPadState1.IsButtonUp(Buttons.DPadUp))
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem -= 1;
                        }

                        if (player1CurrentPadState.ThumbSticks.Left.Y > 0.2f && lastPadState1.ThumbSticks.Left.Y < 0.2f)
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem -= 1;
                        }

                        if (player1CurrentPadState.ThumbSticks.Left.Y < -0.2f && lastPadState1.ThumbSticks.Left.Y > -0.2f)
                        {
                            FXpistolEmpty.Play();
                            manager.menuItem += 1;
                        }

                        if (manager.menuItem < 1) manager.menuItem = 2;
                        if (manager.menuItem > 2) manager.menuItem = 1;

                        if (player1CurrentPadState.IsButtonDown(Buttons.B) && lastPadState1.IsButtonUp(Buttons.B))
                        {
                            FXak47reload.Play();
                            manager.menuItem = 5;
                            manager.menuScreen = 2;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.Back) && lastPadState1.IsButtonUp(Buttons.Back))
                        {
                            FXak47reload.Play();
                            manager.menuItem = 5;
                            manager.menuScreen = 2;
                        }

                        if (player1CurrentPadState.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A))
                        {
                            //Back To Main Menu.
                            if (manager.menuItem == 1)
                            {
                                FXak47reload.Play();
                                manager.menuItem = 5;
                                manager.menuScreen = 2;
                            }

                            //Exit Game.
                            if (manager.menuItem == 2) {
                                // Exit Game starts the confirm sound, then calls this.Exit.
                                FXak47[1].Play();
                                this.Exit();
                            }
                        }

                        lastPadState1 = player1CurrentPadState;
                    }
                }
                #endregion
                #endregion

                #region How To Play Menu.
                // How To Play is tested by its own if, outside the chain above, so it also runs in
                // the frame the main menu switches to it. It has no introTimer delay, and any
                // fresh B, Back or A returns to the main menu with item 4 highlighted.
                if (manager.menuScreen == 6) {
                    if (player1CurrentPadState.IsButtonDown(Buttons.B) && lastPadState1.IsButtonUp(Buttons.B)) {
                        manager.introTimer = 0;
                        FXak47reload.Play();
                        manager.menuItem = 4;
                        manager.menuScreen = 2;
                    }

                    if (player1CurrentPadState.IsButtonDown(Buttons.Back) && lastPadState1.IsButtonUp(Buttons.Back)) {
                        manager.introTimer = 0;
                        FXak47reload.Play();
                        manager.menuItem = 4;
                        manager.menuScreen = 2;
                    }

                    if (player1CurrentPadState.IsButtonDown(Buttons.A) && lastPadState1.IsButtonUp(Buttons.A)) {
                        manager.introTimer = 0;
                        FXak47reload.Play();
                        manager.menuItem = 4;
                        manager.menuScreen = 2;
                    }

                    lastPadState1 = player1CurrentPadState;
                }
                #endregion
            }

            #region Vibration
            // Vibration is updated every frame in every mode, after any createVibration calls made
            // above in this frame.
            updateVibration();
            #endregion

            // Every edge check compares against these saved states, so they must be written after
            // all the checks. Without them, a held button would count as a new press on every
            // frame.
            lastPadState1 = player1CurrentPadState;
            lastPadState2 = player2CurrentPadState;
            lastPadState3 = player3CurrentPadState;
            lastPadState4 = player4CurrentPadState;

            // base.Update runs last, so the framework updates any registered game components after
            // this frame's game state has changed.
            base.Update(gameTime);
        }
    }
}
