using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KineticKubeS.Tests
{
    // The one Game1 of the test run (MonoGame keeps one running game per process), started as a player starts it:
    // the splash plays through, then Start on a plugged-in controller picks the main player and opens the main menu.
    // Frames are Game1.Update itself; Step leaves out the drawing, which software rendering makes slow, and
    // Game.RunOneFrame does a whole frame.
    public class GameFixture : IDisposable
    {
        public readonly Game1 Game;
        public readonly Controller[] Controllers = new Controller[4];
        public readonly string SaveFolder;
        public readonly List<Splash.State> SplashStates = new List<Splash.State>();
        public readonly GameState.GeneralState AfterStart;

        /// <summary>
        /// Update is protected, so it is reached by reflection, and Step runs it without Draw.
        /// </summary>
        readonly MethodInfo update = typeof(Game1).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
        TimeSpan totalTime;

        public GameFixture()
        {
            // A new temp folder for each run, set before Game1 exists so the run's saves land
            // there. Dispose deletes it.
            SaveFolder = Path.Combine(Path.GetTempPath(), "kinetic-kube-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("KINETIC_KUBE_SAVE_DIR", SaveFolder);

            Game = new Game1();
            Game.RunOneFrame();
            Controllers[0] = new Controller(Game);

            // Up to 3000 frames of splash, with each change of state recorded once. It stops once
            // splash three's left laser reaches X 0, and Start is pressed there.
            for (int frame = 0; frame < 3000; frame++)
            {
                if (SplashStates.Count == 0 || SplashStates[SplashStates.Count - 1] != Game.splash.state)
                    SplashStates.Add(Game.splash.state);
                if (Game.splash.state == Splash.State.three && Game.splash.three.leftLaserRect.X == 0)
                    break;
                Game.RunOneFrame();
            }

            // The state just after Start, kept for tests to check.
            Press(Buttons.Start);
            AfterStart = Game.gameState.generalState;
            Step(3);
        }

        public void Step(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                // A 60th of a second per frame: 10,000,000 / 60 = 166,666 ticks, so 60 frames add
                // up to 9,999,960 ticks, just short of a second.
                totalTime += TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
                update.Invoke(Game, new object[] { new GameTime(totalTime, TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60)) });
            }
        }

        // Frames until done says so; false if it never did.
        public bool StepUntil(Func<Game1, bool> done, int maxFrames)
        {
            // done is checked before each frame and once more after the last, so a state reached
            // in the final frame still counts.
            for (int i = 0; i < maxFrames && !done(Game); i++)
                Step();
            return done(Game);
        }

        // Frames at about the console's pace, for what runs on the clock (videos), until done; false if it never was.
        public bool StepInRealTime(Func<Game1, bool> done, double maxSeconds)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            // Sleep(16) keeps the pace near 60 frames a second of wall time. The game clock still
            // moves a 60th per Step.
            while (!done(Game) && clock.Elapsed.TotalSeconds < maxSeconds)
            {
                Step();
                System.Threading.Thread.Sleep(16);
            }
            return done(Game);
        }

        // Player one holds a button (or pulls a trigger) for some frames.
        public void HoldFor(Buttons button, int frames)
        {
            Controllers[0].Hold(button, true);
            Step(frames);
            Controllers[0].Hold(button, false);
            // One more frame with the button up, so the release is seen.
            Step();
        }

        // A player who jumps the kube off each platform's far end, until done says so; false if it never did.
        public bool JumpUntil(Func<Game1, bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(Game); i++)
            {
                bool jump = false;
                // A jump only from the floor, over a live platform, with the kube's right edge
                // under 80 px from that platform's right end. Otherwise a plain frame. Press
                // itself takes two frames.
                if (Game.kube.state == KineticKube.State.onFloor)
                    foreach (Buildings.PlatForm platform in Game.buildings.platforms)
                        if (platform.alive && platform.rect.Left <= Game.kube.rect.Right && platform.rect.Right >= Game.kube.rect.Left && platform.rect.Right - Game.kube.rect.Right < 80)
                            jump = true;
                if (jump)
                    Press(Buttons.A);
                else
                    Step();
            }
            return done(Game);
        }

        // Frames until the round is over, the player jumping the kube; then its score stands in the table. The game
        // records the score in the round's last frame, where bombs and shots still in the air may add to it before or
        // after, so the table holds a score that the round had in that frame.
        public void PlayRoundOut(Func<Game1, bool> playing, Func<Game1, int> score, Func<Game1, int[]> table, int maxFrames)
        {
            // Starts at the current score in case the round is already over.
            int lastFrameBegan = score(Game);
            // Taken before each frame while still playing, so at the end it is the score as the
            // last playing frame began.
            Assert.True(JumpUntil(g => { if (playing(g)) lastFrameBegan = score(g); return !playing(g); }, maxFrames));
            Assert.Contains(table(Game), s => s >= lastFrameBegan && s <= score(Game));
        }

        // The ship's player brings down an enemy in flight, once one is there.
        public void BringAnEnemyDown()
        {
            // Enemies in their particle state are already going down and do not count.
            Predicate<Enemy.Enemies> flying = e => e.alive && e.state != Enemy.State.particles;
            Assert.True(JumpUntil(g => Array.Exists(g.enemy.enemies, flying), 6000));
            // The first flying enemy gets zero health, and the game's next frames bring it down.
            Game.enemy.enemies[Array.FindIndex(Game.enemy.enemies, flying)].healthbar.health = 0;
        }

        // A press of player one's controller: held for a frame, then let go.
        public void Press(Buttons button)
        {
            PressOn(0, button);
        }

        public void PressOn(int player, Buttons button)
        {
            // Other players' pads are plugged in on first use, one virtual joystick each.
            if (Controllers[player] == null)
                Controllers[player] = new Controller(Game);
            Controllers[player].Hold(button, true);
            // Down for one frame and up the next, so the game sees each edge in its own frame.
            Step();
            Controllers[player].Hold(button, false);
            Step();
        }

        // What the Guide prints to the console while player one presses a button.
        public string GuideSaysOnPress(Buttons button)
        {
            TextWriter console = Console.Out;
            StringWriter guide = new StringWriter();
            // Console output is swapped only around the press and put back even if the press
            // throws.
            Console.SetOut(guide);
            try
            {
                Press(button);
            }
            finally
            {
                Console.SetOut(console);
            }
            return guide.ToString();
        }

        // Back on the main menu of the unpaid game, as B from a pre-game screen leaves it.
        public void ToMainMenu()
        {
            // Trial mode goes back on each time, so an earlier Unlock does not carry into the next
            // test.
            Guide.IsTrialMode = true;
            Game.trialOn = true;
            Game.theTheater.pauseGame = false;
            Game.gameState.generalState = GameState.GeneralState.mainMenu;
            Game.mainMenu.set();
            Step(2);
        }

        // The game bought: the Guide says so and Game1.Update takes it on its next frame.
        public void Unlock()
        {
            Guide.IsTrialMode = false;
            Step();
        }

        // On the main menu: once its platform has come to rest, each button pressed in turn.
        public void MenuPresses(params Buttons[] presses)
        {
            foreach (Buttons button in presses)
            {
                // Before each press, up to 300 frames for the platform to reach X 102 and stop.
                // The assert fails if it never does.
                Assert.True(StepUntil(g => g.mainMenu.platformRect.X >= 102 && !g.mainMenu.platformStruct.moving, 300));
                Press(button);
            }
        }

        // From the main menu: the D-pad moves, then A on the entry reached.
        public void EnterFromMenu(params Buttons[] moves)
        {
            MenuPresses(moves);
            MenuPresses(Buttons.A);
        }

        public void Dispose()
        {
            // Trial mode is set back before the game goes, then the save folder is removed with
            // everything in it.
            Guide.IsTrialMode = true;
            Game.Dispose();
            if (Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
        }
    }

    /// <summary>
    /// Every class in the "Game" collection shares the one GameFixture. With parallelization off,
    /// they run one after another on the same game.
    /// </summary>
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    // A controller plugged in through SDL's virtual joystick, which MonoGame's GamePad reads as it reads a real one.
    public class Controller
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int AttachVirtual(int type, int axes, int buttons, int hats);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate IntPtr JoystickOpen(int deviceIndex);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetVirtualButton(IntPtr joystick, int button, byte value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetVirtualAxis(IntPtr joystick, int axis, short value);

        /// <summary>
        /// Buttons not listed here, other than the two triggers, throw KeyNotFoundException in
        /// Hold.
        /// </summary>
        static readonly Dictionary<Buttons, int> sdlButtons = new Dictionary<Buttons, int>
        {
            { Buttons.A, 0 }, { Buttons.B, 1 }, { Buttons.X, 2 }, { Buttons.Y, 3 }, { Buttons.Back, 4 }, { Buttons.Start, 6 },
            { Buttons.DPadUp, 11 }, { Buttons.DPadDown, 12 }, { Buttons.DPadLeft, 13 }, { Buttons.DPadRight, 14 },
        };

        readonly object platform;
        readonly MethodInfo pumpEvents;
        readonly SetVirtualButton setButton;
        readonly SetVirtualAxis setAxis;
        readonly IntPtr joystick;

        public Controller(Game game)
        {
            // MonoGame's SDL library handle and the platform's SdlRunLoop are reached by
            // reflection. Hold runs SdlRunLoop so GamePad sees each change.
            IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
            platform = typeof(Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.Instance | BindingFlags.NonPublic);
            setButton = Marshal.GetDelegateForFunctionPointer<SetVirtualButton>(NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualButton"));
            setAxis = Marshal.GetDelegateForFunctionPointer<SetVirtualAxis>(NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualAxis"));

            // type 1 is SDL_JOYSTICK_TYPE_GAMECONTROLLER: 6 axes, 15 buttons in SDL's game controller order
            int device = Marshal.GetDelegateForFunctionPointer<AttachVirtual>(NativeLibrary.GetExport(sdl, "SDL_JoystickAttachVirtual"))(1, 6, 15, 0);
            joystick = Marshal.GetDelegateForFunctionPointer<JoystickOpen>(NativeLibrary.GetExport(sdl, "SDL_JoystickOpen"))(device);
            // Both triggers start released, at their lowest value.
            Hold(Buttons.LeftTrigger, false);
            Hold(Buttons.RightTrigger, false);
        }

        // A button, or a trigger (axes 4 and 5 in SDL's game controller order, released at their lowest value).
        public void Hold(Buttons button, bool down)
        {
            if (button == Buttons.LeftTrigger || button == Buttons.RightTrigger)
                setAxis(joystick, button == Buttons.LeftTrigger ? 4 : 5, down ? short.MaxValue : short.MinValue);
            else
                setButton(joystick, sdlButtons[button], (byte)(down ? 1 : 0));
            // Events are pumped at once, so the next Update reads the new state.
            pumpEvents.Invoke(platform, null);
        }
    }
}
