// Stand-in for Microsoft.Xna.Framework.Media.Video and VideoPlayer: MonoGame DesktopGL has both types, but their
// constructors throw NotImplementedException on this platform. These take their place (same full names, declared in
// the game's own assembly). A video is what the content pipeline measured of it (length and size); the player plays
// it for its length and shows a blank frame of its size. VideoReader reads the .xnb files that MGCB writes for videos.
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video
    {
        internal GraphicsDevice graphicsDevice;
        internal Texture2D frame;

        public TimeSpan Duration { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
    }

    public sealed class VideoPlayer
    {
        Video video;
        readonly Stopwatch clock = new Stopwatch();

        public bool IsMuted { get; set; }

        public MediaState State
        {
            get
            {
                if (video == null || !clock.IsRunning)
                    return MediaState.Stopped;
                if (clock.Elapsed >= video.Duration)
                {
                    clock.Reset();
                    return MediaState.Stopped;
                }
                return MediaState.Playing;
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

        // A blank frame of the video's size.
        public Texture2D GetTexture()
        {
            if (video == null)
                return null;
            if (video.frame == null)
            {
                video.frame = new Texture2D(video.graphicsDevice, video.Width, video.Height);
                Color[] black = new Color[video.Width * video.Height];
                for (int i = 0; i < black.Length; i++)
                    black[i] = Color.Black;
                video.frame.SetData(black);
            }
            return video.frame;
        }
    }

    // Reads what MGCB's VideoWriter writes: file name, length in ms, width, height, frames per second, soundtrack.
    internal sealed class VideoReader : ContentTypeReader<Video>
    {
        [ModuleInitializer]
        internal static void Register()
        {
            ContentTypeReaderManager.AddTypeCreator("Microsoft.Xna.Framework.Content.VideoReader", () => new VideoReader());
        }

        protected override Video Read(ContentReader input, Video existingInstance)
        {
            input.ReadObject<string>();
            Video video = new Video();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadObject<int>());
            video.Width = input.ReadObject<int>();
            video.Height = input.ReadObject<int>();
            input.ReadObject<float>();
            input.ReadObject<int>();
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            video.graphicsDevice = graphics.GraphicsDevice;
            return video;
        }
    }
}
