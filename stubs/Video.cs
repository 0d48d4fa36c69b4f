// Stand-in for XNA video playback (Microsoft.Xna.Framework.Media.Video and VideoPlayer), which
// MonoGame DesktopGL lacks: its VideoPlayer and Video constructors throw. These types share the
// full names of MonoGame's and win inside the game (CS0436). A video is only its length and
// size, read from the placeholder .xnb by VideoReader; playing it shows a blank frame until
// its duration has passed. Only the members the game calls.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video
    {
        internal GraphicsDevice GraphicsDevice;
        public TimeSpan Duration { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
    }

    public sealed class VideoPlayer
    {
        readonly Stopwatch clock = new Stopwatch();
        Video video;
        Texture2D frame;

        public bool IsLooped { get; set; }

        public MediaState State
        {
            get
            {
                if (clock.IsRunning && clock.Elapsed >= video.Duration)
                {
                    if (IsLooped) clock.Restart();
                    else clock.Reset();
                }
                return clock.IsRunning ? MediaState.Playing : MediaState.Stopped;
            }
        }

        public void Play(Video video)
        {
            this.video = video;
            clock.Restart();
        }

        public void Stop()
        {
            clock.Reset();
        }

        public Texture2D GetTexture()
        {
            if (frame == null || frame.Width != video.Width || frame.Height != video.Height)
                frame = new Texture2D(video.GraphicsDevice, video.Width, video.Height);
            return frame;
        }
    }

    /// <summary>
    /// Reads the placeholder video record: file name, duration in ms, width, height, frames per
    /// second and soundtrack type.
    /// </summary>
    public sealed class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            input.ReadObject<string>();
            Video video = new Video();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadObject<int>());
            video.Width = input.ReadObject<int>();
            video.Height = input.ReadObject<int>();
            input.ReadObject<float>();
            input.ReadObject<int>();
            video.GraphicsDevice = ((IGraphicsDeviceService)input.ContentManager.ServiceProvider
                .GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;
            return video;
        }
    }
}
