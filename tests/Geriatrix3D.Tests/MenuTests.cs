/*
 * Walks the sign-in and main menu screens with the pads of a GameRun: joining and clearing
 * players, moving the cursor, and each main menu item in turn. Every test starts from ToSignIn or
 * ToMainMenu and reads the state back from run.Manager. Here menuScreen 1 is sign-in and 2 is the
 * main menu, and the items run 1 new game, 2 continue, 3 options, 4 how to play, 5 quit and 6 buy
 * game. The Frame calls before presses let each newly shown screen pass its wait before the next
 * button is pressed.
 */
using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Geriatrix3D.Tests
{
    public class MenuTests
    {
        [Fact]
        public void PadsJoinInOrderBClearsTheJoinsAndAOpensTheMainMenuWithThePlayersActive()
        {
            GameRun.With(3, run =>
            {
                run.ToSignIn();
                run.Press(2, "Start");
                run.Press(1, "Start");
                Assert.Equal(2, run.Manager.playersJoined);
                run.Press(2, "Start"); // already joined
                Assert.Equal(2, run.Manager.playersJoined);

                // B from any joined pad, here pad 2, clears every join, not only its own.
                run.Press(2, "B");
                Assert.Equal(0, run.Manager.playersJoined);

                // Pads 1 and 3 join, yet players 1 and 2 become active and player 3 does not, so
                // the active players follow how many pads joined, not which ones.
                run.Press(1, "Start");
                run.Press(3, "Start");
                run.Press(1, "A");
                Assert.Equal(2, run.Manager.menuScreen);
                Assert.True(run.Player1.isActive);
                Assert.True(run.Get<Player>("player2").isActive);
                Assert.False(run.Get<Player>("player3").isActive);
            });
        }

        [Fact]
        public void AJoinMakesTheJoiningPadRumble()
        {
            GameRun.With(2, run =>
            {
                run.ToSignIn();
                run.Press(2, "Start");
                // The first index of Rumble is the pad counted from zero, so only pad 2, the one
                // that joined, rumbles.
                Assert.Equal(1f, VirtualPads.Rumble[1, 0]);
                Assert.Equal(0f, VirtualPads.Rumble[0, 0]);
            });
        }

        [Fact]
        public void MainMenuCursorMovesAndWrapsOverSixItemsInTrialAndBOrBackReturnsToSignIn()
        {
            GameRun.With(1, run =>
            {
                run.ToMainMenu();
                // The cursor starts on item 1 and wraps both ways over items 1 to 6; the stick
                // also moves it, with Y -1 going down and Y 1 going up.
                Assert.Equal(1, run.Manager.menuItem);
                run.Press(1, "DPadUp");
                Assert.Equal(6, run.Manager.menuItem); // BUY GAME
                run.Press(1, "DPadDown");
                Assert.Equal(1, run.Manager.menuItem);
                run.Press(1, "LeftY", -1);
                Assert.Equal(2, run.Manager.menuItem);
                run.Press(1, "LeftY", 1);
                Assert.Equal(1, run.Manager.menuItem);

                run.Press(1, "B");
                Assert.Equal(1, run.Manager.menuScreen);
                Assert.Equal(0, run.Manager.playersJoined);

                // The main menu has to be reached again because B cleared the joins; Back then
                // returns to sign-in the same way B did.
                run.ToMainMenu();
                run.Press(1, "Back");
                Assert.Equal(1, run.Manager.menuScreen);
            });
        }

        [Fact]
        public void BuyGameWithoutALiveProfileShowsLiveProfileRequiredAndTheMenuStays()
        {
            GameRun.With(1, run =>
            {
                run.ToMainMenu();
                run.Press(1, "DPadUp");
                // The message is looked for in the text GameRun.Output returns for the A press,
                // while the menu must stay on screen 2, item 6.
                Assert.Contains("Live Profile Required", GameRun.Output(() => run.Press(1, "A")));
                Assert.Equal(2, run.Manager.menuScreen);
                Assert.Equal(6, run.Manager.menuItem);
            });
        }

        [Fact]
        public void NewGameWarnsThenMainMenuGoesBackAndStartANewGameStartsLevelOne()
        {
            GameRun.With(1, run =>
            {
                run.ToMainMenu();
                // Item 1 opens the warning at screen 3, where the second choice goes back to the
                // main menu and the first, after the wait, starts level one.
                run.Press(1, "A");
                Assert.Equal(3, run.Manager.menuScreen);
                run.Frame(31);
                run.Press(1, "DPadDown");
                run.Press(1, "A");
                Assert.Equal(2, run.Manager.menuScreen);

                run.Frame(11);
                run.Press(1, "A");
                run.Frame(31);
                run.Press(1, "A");
                Assert.False(run.Manager.menu);
                Assert.True(run.Manager.mainGame);
                Assert.Equal(1, run.Player1.currentLevel);
                Assert.NotEmpty(run.Get<System.Collections.Generic.List<SpawnPoint>>("mySpawnPointList"));
            });
        }

        [Fact]
        public void OptionsTurnSoundEffectsAndMusicOffAndOn()
        {
            GameRun.With(1, run =>
            {
                run.ToMainMenu();
                run.Press(1, "DPadDown");
                run.Press(1, "DPadDown");
                run.Press(1, "A");
                // Item 3 opens options at screen 5, where each A toggles the row under the cursor.
                Assert.Equal(5, run.Manager.menuScreen);
                run.Frame(31);

                run.Press(1, "A");
                // Sound off sets the master volume to 0, and sound on sets it to 0.8.
                Assert.Equal(0f, SoundEffect.MasterVolume);
                Assert.Equal("Off", run.Manager.sound);
                run.Press(1, "A");
                Assert.Equal(0.8f, SoundEffect.MasterVolume);
                Assert.Equal("On", run.Manager.sound);

                run.Press(1, "DPadDown");
                run.Press(1, "A");
                Assert.Equal("Off", run.Manager.music);
                Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
                run.Press(1, "A");
                Assert.Equal("On", run.Manager.music);
                // Turning the music back on must make SONGretroBeat the active song again and
                // leave it playing.
                Assert.Same(run.Get<Song>("SONGretroBeat"), MediaPlayer.Queue.ActiveSong);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
            });
        }

        [Fact]
        public void HowToPlayShowsItsPageAndABOrBackReturns()
        {
            GameRun.With(1, run =>
            {
                run.ToMainMenu();
                for (int i = 0; i < 3; i++) run.Press(1, "DPadDown");
                // Three moves down reach item 4. Each of A, B and Back must leave page 6 for the
                // main menu with the cursor still on item 4, and the 11 frames before each A let
                // the main menu take input again.
                foreach (string button in new[] { "A", "B", "Back" })
                {
                    run.Frame(11);
                    run.Press(1, "A");
                    Assert.Equal(6, run.Manager.menuScreen);
                    run.Press(1, button);
                    Assert.Equal(2, run.Manager.menuScreen);
                    Assert.Equal(4, run.Manager.menuItem);
                }
            });
        }

        [Fact]
        public void QuitGameAsksFirstThenMainMenuGoesBackAndQuitGameEndsTheGame()
        {
            GameRun.With(1, run =>
            {
                bool exiting = false;
                // The game's end is seen only through the Exiting event.
                run.Game.Exiting += (sender, args) => exiting = true;
                run.ToMainMenu();
                // Two moves up from item 1 wrap to 6 and then land on 5, quit, whose question is
                // screen 10.
                run.Press(1, "DPadUp");
                run.Press(1, "DPadUp");
                run.Press(1, "A");
                Assert.Equal(10, run.Manager.menuScreen);
                run.Frame(31);
                run.Press(1, "A");
                Assert.Equal(2, run.Manager.menuScreen);

                run.Frame(11);
                run.Press(1, "A");
                run.Frame(31);
                // On the question the second choice quits, and Exiting must be raised within two
                // more frames.
                run.Press(1, "DPadDown");
                run.Press(1, "A");
                run.Frame(2);
                Assert.True(exiting);
            });
        }
    }
}
