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
                Assert.NotNull(run.Get<Microsoft.Xna.Framework.Audio.SoundEffect[]>("FXzombieStartle")[5]);

                run.Until(() => run.Manager.menuScreen == 1);
                run.Frame(31);
                run.Press(1, "Start");
                Assert.Equal(1, run.Manager.playersJoined);
            });
        }
    }
}
