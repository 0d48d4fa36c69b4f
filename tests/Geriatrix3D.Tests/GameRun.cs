using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Geriatrix3D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Geriatrix3D.Tests
{
    /// <summary>
    /// The real Game1, stepped one frame at a time on the one thread that all games share, with
    /// stand-in pads attached (the game sees them as pads One to Four).
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static readonly BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// The Storage stand-in keeps its containers under XDG_DATA_HOME, here a folder of the tests.
        /// </summary>
        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "geriatrix3d-tests-" + Environment.ProcessId);

        /// <summary>
        /// Where the game keeps its saved level.
        /// </summary>
        public static readonly string SaveFile = Path.Combine(DataHome, "Geriatrix", "savegame.sav");

        static GameRun()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs a test's body on the game thread with a new game and pads attached.
        /// </summary>
        public static void With(int pads, Action<GameRun> body)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { using (var run = new GameRun(pads)) body(run); }
                    catch (Exception e) { failure = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (failure != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        public readonly Game1 Game;
        readonly object platform;
        readonly MethodInfo pump;

        GameRun(int pads)
        {
            // MonoGame leaves the sound system marked as started after a game is disposed.
            typeof(SoundEffect).GetField("_systemState", all).SetValue(null, 0);
            Game = new Game1();
            Game.IsFixedTimeStep = false;
            Get<GraphicsDeviceManager>("graphics").IsFullScreen = false;
            platform = typeof(Game).GetField("Platform", all).GetValue(Game);
            pump = platform.GetType().GetMethod("SdlRunLoop", all);
            VirtualPads.Attach(pads);
            for (int pad = 0; pad < 4; pad++) VirtualPads.Rumble[pad, 0] = VirtualPads.Rumble[pad, 1] = 0;
            Frame();
        }

        public Manager Manager { get { return Get<Manager>("manager"); } }
        public Player Player1 { get { return Get<Player>("player1"); } }

        public T Get<T>(string field) { return (T)typeof(Game1).GetField(field, all).GetValue(Game); }
        public void Set(string field, object value) { typeof(Game1).GetField(field, all).SetValue(Game, value); }

        /// <summary>
        /// Pumps SDL's events, so the pads' state reaches the game, then runs one Update and Draw.
        /// </summary>
        public void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                pump.Invoke(platform, null);
                Game.RunOneFrame();
            }
        }

        /// <summary>
        /// Runs frames until the condition holds, failing after the limit.
        /// </summary>
        public void Until(Func<bool> condition, int limit = 600)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < limit, "gave up waiting after " + limit + " frames");
                Frame();
            }
        }

        public void Hold(int pad, string control, float value = 1) { VirtualPads.Set(pad, control, value); }

        /// <summary>
        /// Holds a control down (or a stick at value) for one frame, then lets it go for one.
        /// </summary>
        public void Press(int pad, string control, float value = 1)
        {
            VirtualPads.Set(pad, control, value);
            Frame();
            VirtualPads.Set(pad, control, 0);
            Frame();
        }

        /// <summary>
        /// Skips the intro and waits for the sign-in screen to take input.
        /// </summary>
        public void ToSignIn()
        {
            // The intro may already have ended by itself while the first frames were slow.
            Until(() => Manager.introTimer > 60 || Manager.menuScreen == 1);
            if (Manager.menuScreen == 0) Press(1, "Start");
            Until(() => Manager.menuScreen == 1);
            Frame(31);
        }

        /// <summary>
        /// Joins pads 1 to players in order on the sign-in screen and opens the main menu.
        /// </summary>
        public void ToMainMenu(int players = 1)
        {
            ToSignIn();
            for (int pad = 1; pad <= players; pad++) Press(pad, "Start");
            Press(1, "A");
            Assert.Equal(2, Manager.menuScreen);
            Frame(11);
        }

        /// <summary>
        /// NEW GAME, then START A NEW GAME: the street game at level 1.
        /// </summary>
        public void ToStreet(int players = 1)
        {
            ToMainMenu(players);
            Press(1, "A");
            Frame(31);
            Press(1, "A");
            Assert.False(Manager.menu);
        }

        /// <summary>
        /// What the action writes to standard output, where the Guide stand-in shows its messages.
        /// </summary>
        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { action(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        public List<T> List<T>(string field) { return Get<List<T>>(field); }

        /// <summary>
        /// Walks player one past X 450 into the road crossing.
        /// </summary>
        public void WalkIntoTheCrossing()
        {
            Player1.position.X = 449;
            Hold(1, "LeftX", 1);
            Until(() => !Manager.mainGame, 20);
            Hold(1, "LeftX", 0);
        }

        /// <summary>
        /// Walks into the road crossing, shortens its countdown, and walks the crossing player over
        /// the last stretch to the far side.
        /// </summary>
        public void CrossTheRoad()
        {
            WalkIntoTheCrossing();
            Manager.intersectionCountdownCounter = 0;
            List<IntersectionCar>("myIntersectionCarList").Clear();
            IntersectionPlayer crossing = List<IntersectionPlayer>("myIntersectionPlayerList")[0];
            crossing.position.Y = 110;
            crossing.rotation = -MathHelper.PiOver2;
            Hold(1, "LeftY", 1);
            Until(() => Manager.mainGame || Manager.menu);
            Hold(1, "LeftY", 0);
            Frame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
