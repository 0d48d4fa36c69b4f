/*
 * Checks that the bloom pass sits between the game's drawing and the screen. One test reads the
 * back buffer after a plain sign-in frame. The other draws a white rectangle on black twice, first
 * with the bloom hidden and then with it visible, and compares a pixel just outside the rectangle.
 * Both read the whole 1280 by 720 back buffer through BackBuffer and index a pixel as row times
 * 1280 plus column.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Geriatrix3D.Tests
{
    public class BloomTests
    {
        /// <summary>
        /// Copies the whole back buffer into a new array of 1280 times 720 colours, one per pixel.
        /// </summary>
        static Color[] BackBuffer(Game1 game)
        {
            var pixels = new Color[1280 * 720];
            game.GraphicsDevice.GetBackBufferData(pixels);
            return pixels;
        }

        [Fact]
        public void TheGamesFrameReachesTheBackBufferThroughTheBloom()
        {
            GameRun.With(1, run =>
            {
                run.ToSignIn();
                Assert.True(run.Get<BloomComponent>("bloom").Visible);
                run.Frame();
                Color[] pixels = BackBuffer(run.Game);
                // The title page placeholder, grey, fills the top of the sign-in screen.
                Assert.True(pixels[100 * 1280 + 640].R > 50);
            });
        }

        [Fact]
        public void ABrightRectangleGetsAGlowAroundItThatItHasNotWithoutTheBloom()
        {
            GameRun.With(1, run =>
            {
                BloomComponent bloom = run.Get<BloomComponent>("bloom");
                GraphicsDevice device = run.Game.GraphicsDevice;
                var white = new Texture2D(device, 1, 1);
                white.SetData(new[] { Color.White });
                var sprites = new SpriteBatch(device);
                // This is row 360, column 594: inside the rectangle's rows 300 to 419 but left of
                // its first column, 600.
                int outside = 360 * 1280 + 600 - 6; // six pixels left of the lit rectangle

                int[] red = new int[2];
                // Index 0 of red holds the pass without the bloom and index 1 the pass with it.
                foreach (bool visible in new[] { false, true })
                {
                    bloom.Visible = visible;
                    // BeginDraw runs before the sprite drawing and Draw after it, and Draw runs
                    // only on the visible pass; in both passes the rectangle's centre must still
                    // come out pure white.
                    bloom.BeginDraw();
                    device.Clear(Color.Black);
                    sprites.Begin();
                    sprites.Draw(white, new Rectangle(600, 300, 80, 120), Color.White);
                    sprites.End();
                    if (visible) bloom.Draw(new GameTime());
                    Color[] pixels = BackBuffer(run.Game);
                    Assert.Equal(Color.White, pixels[360 * 1280 + 640]);
                    red[visible ? 1 : 0] = pixels[outside].R;
                }
                Assert.Equal(0, red[0]);
                Assert.True(red[1] > 10, "glow " + red[1]);
            });
        }
    }
}
