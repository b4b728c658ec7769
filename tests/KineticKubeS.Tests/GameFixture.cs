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
    public class GameFixture : IDisposable
    {
        public readonly Game1 Game;
        public readonly Controller Controller;
        public readonly string SaveFolder;
        public readonly List<Splash.State> SplashStates = new List<Splash.State>();
        public readonly GameState.GeneralState AfterStart;

        public GameFixture()
        {
            SaveFolder = Path.Combine(Path.GetTempPath(), "kinetic-kube-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("KINETIC_KUBE_SAVE_DIR", SaveFolder);

            Game = new Game1();
            Game.RunOneFrame();
            Controller = new Controller(Game);

            for (int frame = 0; frame < 3000; frame++)
            {
                if (SplashStates.Count == 0 || SplashStates[SplashStates.Count - 1] != Game.splash.state)
                    SplashStates.Add(Game.splash.state);
                if (Game.splash.state == Splash.State.three && Game.splash.three.leftLaserRect.X == 0)
                    break;
                Game.RunOneFrame();
            }

            Controller.Hold(Buttons.Start, true);
            Game.RunOneFrame();
            Controller.Hold(Buttons.Start, false);
            AfterStart = Game.gameState.generalState;
            Frames(3);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        // Back on the main menu, as B from a pre-game screen leaves it.
        public void ToMainMenu()
        {
            Guide.IsTrialMode = true;
            Game.theTheater.pauseGame = false;
            Game.gameState.generalState = GameState.GeneralState.mainMenu;
            Game.mainMenu.set();
            Frames(2);
        }

        // One frame of a screen, driven the way Game1.Update drives it: player i's pad holds the buttons now, and
        // held nothing the frame before.
        public void Press(Action<Game1> update, params Buttons[] buttons)
        {
            PressOn(0, update, buttons);
        }

        public void PressOn(int player, Action<Game1> update, params Buttons[] buttons)
        {
            Game.oldPad[player] = Idle();
            Game.pad[player] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
            update(Game);
            Game.oldPad[player] = Game.pad[player];
        }

        // Frames of a screen with no button held, until done says so; false if it never did.
        public bool Until(Action<Game1> update, Func<Game1, bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done(Game))
                    return true;
                for (int player = 0; player < 4; player++)
                    Game.pad[player] = Game.oldPad[player] = Idle();
                update(Game);
            }
            return done(Game);
        }

        public static GamePadState Idle()
        {
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, new Buttons[0]);
        }

        public void Dispose()
        {
            Guide.IsTrialMode = true;
            Game.Dispose();
            if (Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
        }
    }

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

        static readonly Dictionary<Buttons, int> sdlButtons = new Dictionary<Buttons, int>
        {
            { Buttons.A, 0 }, { Buttons.B, 1 }, { Buttons.X, 2 }, { Buttons.Y, 3 }, { Buttons.Back, 4 }, { Buttons.Start, 6 },
            { Buttons.DPadUp, 11 }, { Buttons.DPadDown, 12 }, { Buttons.DPadLeft, 13 }, { Buttons.DPadRight, 14 },
        };

        readonly object platform;
        readonly MethodInfo pumpEvents;
        readonly SetVirtualButton setButton;
        readonly IntPtr joystick;

        public Controller(Game game)
        {
            IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
            platform = typeof(Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.Instance | BindingFlags.NonPublic);
            setButton = Marshal.GetDelegateForFunctionPointer<SetVirtualButton>(NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualButton"));

            // type 1 is SDL_JOYSTICK_TYPE_GAMECONTROLLER: 6 axes, 15 buttons in SDL's game controller order
            int device = Marshal.GetDelegateForFunctionPointer<AttachVirtual>(NativeLibrary.GetExport(sdl, "SDL_JoystickAttachVirtual"))(1, 6, 15, 0);
            joystick = Marshal.GetDelegateForFunctionPointer<JoystickOpen>(NativeLibrary.GetExport(sdl, "SDL_JoystickOpen"))(device);
            pumpEvents.Invoke(platform, null);
        }

        public void Hold(Buttons button, bool down)
        {
            setButton(joystick, sdlButtons[button], (byte)(down ? 1 : 0));
            pumpEvents.Invoke(platform, null);
        }
    }
}
