using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Geriatrix3D
{
    /// <summary>
    /// Post-process glow. BeginDraw sends the frame into an off-screen target; Draw, run by
    /// base.Draw after the whole frame, takes the parts brighter than the threshold, blurs them
    /// and lays them over the scene on the back buffer. Built from SpriteBatch and blend states
    /// alone, since no shader can be compiled for it.
    /// </summary>
    public class BloomComponent : DrawableGameComponent
    {
        /// <summary>
        /// Which image Draw puts on screen; only the combined one is shown here.
        /// </summary>
        public enum IntermediateBuffer { FinalResult }

        public BloomSettings Settings = BloomSettings.PresetSettings[0];
        public IntermediateBuffer ShowBuffer = IntermediateBuffer.FinalResult;

        SpriteBatch spriteBatch;
        Texture2D white;
        RenderTarget2D sceneRenderTarget;
        // The bright parts and their blur, at half the screen's size.
        RenderTarget2D renderTarget1, renderTarget2;

        // Destination minus source: takes the threshold off every pixel, stopping at black.
        readonly BlendState subtract = new BlendState
        {
            ColorBlendFunction = BlendFunction.ReverseSubtract,
            ColorSourceBlend = Blend.One,
            ColorDestinationBlend = Blend.One,
            AlphaSourceBlend = Blend.Zero,
            AlphaDestinationBlend = Blend.One,
        };

        // Destination plus source, for the weighted sums of the blur and the combine.
        readonly BlendState add = new BlendState
        {
            ColorSourceBlend = Blend.One,
            ColorDestinationBlend = Blend.One,
            AlphaSourceBlend = Blend.One,
            AlphaDestinationBlend = Blend.One,
        };

        public BloomComponent(Game game) : base(game) { }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            white = new Texture2D(GraphicsDevice, 1, 1);
            white.SetData(new[] { Color.White });

            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            // The scene keeps a depth buffer: models draw with depth and the sprite passes read it.
            sceneRenderTarget = new RenderTarget2D(GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight,
                false, pp.BackBufferFormat, pp.DepthStencilFormat);
            renderTarget1 = new RenderTarget2D(GraphicsDevice, pp.BackBufferWidth / 2, pp.BackBufferHeight / 2,
                false, pp.BackBufferFormat, DepthFormat.None);
            renderTarget2 = new RenderTarget2D(GraphicsDevice, pp.BackBufferWidth / 2, pp.BackBufferHeight / 2,
                false, pp.BackBufferFormat, DepthFormat.None);
        }

        /// <summary>
        /// Call before anything of the frame is drawn.
        /// </summary>
        public void BeginDraw()
        {
            if (Visible) GraphicsDevice.SetRenderTarget(sceneRenderTarget);
        }

        public override void Draw(GameTime gameTime)
        {
            // Bright parts: the scene at half size, less the threshold.
            GraphicsDevice.SetRenderTarget(renderTarget1);
            GraphicsDevice.Clear(Color.Black);
            DrawFullScreen(sceneRenderTarget, add, 1);
            DrawFullScreen(white, subtract, Settings.BloomThreshold);

            Blur(renderTarget1, renderTarget2, Vector2.UnitX);
            Blur(renderTarget2, renderTarget1, Vector2.UnitY);

            // The scene and the glow, each times its intensity; the glow is stretched back over
            // the 0 to 1 range that the threshold cut down.
            GraphicsDevice.SetRenderTarget(null);
            GraphicsDevice.Clear(Color.Black);
            DrawFullScreen(sceneRenderTarget, add, Settings.BaseIntensity);
            DrawFullScreen(renderTarget1, add, Settings.BloomIntensity / (1 - Math.Min(Settings.BloomThreshold, 0.99f)));
        }

        /// <summary>
        /// A Gaussian blur of source into target along direction: copies at offsets of whole pixels
        /// added up with their weights.
        /// </summary>
        void Blur(Texture2D source, RenderTarget2D target, Vector2 direction)
        {
            GraphicsDevice.SetRenderTarget(target);
            GraphicsDevice.Clear(Color.Black);

            float sigma = Math.Max(Settings.BlurAmount, 0.1f);
            int radius = (int)Math.Ceiling(sigma * 2);
            float total = 0;
            for (int i = -radius; i <= radius; i++) total += Gaussian(i, sigma);

            spriteBatch.Begin(SpriteSortMode.Immediate, add);
            for (int i = -radius; i <= radius; i++)
                spriteBatch.Draw(source, direction * i, new Color(new Vector4(Gaussian(i, sigma) / total)));
            spriteBatch.End();
        }

        static float Gaussian(float x, float sigma)
        {
            return (float)Math.Exp(-(x * x) / (2 * sigma * sigma));
        }

        /// <summary>
        /// Adds texture over the whole target, times intensity; above 1 it is drawn again.
        /// </summary>
        void DrawFullScreen(Texture2D texture, BlendState blendState, float intensity)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, blendState);
            for (float left = intensity; left > 0; left -= 1)
                spriteBatch.Draw(texture, GraphicsDevice.Viewport.Bounds, new Color(new Vector4(Math.Min(left, 1))));
            spriteBatch.End();
        }
    }
}
