/*
 * Checks the start of a run: LoadContent finishing, the intro on screen 0 ending by itself or
 * being skipped with A, and Start joining player one on the sign-in screen.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Geriatrix3D.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartsLoadsItsContentPlaysTheIntroAndStartJoinsPlayerOne()
        {
            GameRun.With(1, run =>
            {
                // LoadContent ran to its end: its last step starts the intro.
                Assert.Equal(0, run.Manager.menuScreen);
                Assert.NotNull(run.Get<SoundEffect[]>("FXzombieStartle")[5]);

                // The intro ends by itself once its few seconds have passed.
                run.Until(() => run.Manager.menuScreen == 1, 2000);
                run.Frame(31);
                run.Press(1, "Start");
                Assert.Equal(1, run.Manager.playersJoined);
            });
        }

        [Fact]
        public void IntroIsSkippedByAFromAnyPadOnlyAfterSixtyFramesAndTheMenuSongStarts()
        {
            GameRun.With(2, run =>
            {
                // An A from pad 2 in the first frames is ignored; once introTimer passes 60, the
                // same press skips to sign-in and makes SONGretroBeat the active song.
                run.Press(2, "A");
                run.Frame(10);
                Assert.Equal(0, run.Manager.menuScreen);

                run.Until(() => run.Manager.introTimer > 60);
                run.Press(2, "A");
                Assert.Equal(1, run.Manager.menuScreen);
                Assert.Same(run.Get<Song>("SONGretroBeat"), MediaPlayer.Queue.ActiveSong);
            });
        }
    }
}
