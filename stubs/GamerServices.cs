// Stand-in for Microsoft.Xna.Framework.GamerServices: the Xbox LIVE sign-in, purchase and Guide overlay service of
// XNA 4.0, which MonoGame does not have. It is a plain stand-in, not a rebuilt service: nobody is ever signed in (so
// nobody can buy), the game is unpaid (IsTrialMode is true; only a test's own call may change that), the keyboard
// answers with the default text it was given, and the message box and the other Guide screens print their title and
// text to the console. Asynchronous calls complete on a later frame, when GamerServicesComponent.Update runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public enum GamerPrivilegeSetting { Blocked, Everyone, FriendsOnly }

    public enum GamerPresenceMode { None, Score, NewHighScore }

    public class GamerPrivileges
    {
        public GamerPrivilegeSetting AllowCommunication { get { return GamerPrivilegeSetting.Blocked; } }
        public bool AllowPurchaseContent { get { return false; } }
    }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
        public int PresenceValue { get; set; }
    }

    public class SignedInGamer : Gamer
    {
        public string Gamertag { get; private set; }
        public bool IsSignedInToLive { get { return false; } }
        public GamerPrivileges Privileges { get; private set; }
        public GamerPresence Presence { get; private set; }
    }

    // Nobody signs in here: the collection is always empty and every controller has no gamer.
    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

        public SignedInGamer this[PlayerIndex index] { get { return null; } }

        public IEnumerator<SignedInGamer> GetEnumerator() { return gamers.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    // The answer of a Guide screen, completed by GamerServicesComponent.Update on a later frame.
    internal class GuideResult : IAsyncResult
    {
        readonly AsyncCallback callback;
        readonly ManualResetEvent waitHandle = new ManualResetEvent(false);

        public GuideResult(AsyncCallback callback, object state, object answer)
        {
            this.callback = callback;
            AsyncState = state;
            Answer = answer;
        }

        public object Answer { get; private set; }
        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get; private set; }

        public void Complete()
        {
            IsCompleted = true;
            waitHandle.Set();
            if (callback != null)
                callback(this);
        }
    }

    public static class Guide
    {
        static readonly Queue<GuideResult> pending = new Queue<GuideResult>();

        // The unpaid game. Nothing in the game sets this: only a test's own call does.
        public static bool IsTrialMode { get; set; } = true;

        // A Guide screen is up while one of its answers is still waiting for the next frame.
        public static bool IsVisible { get { return pending.Count > 0; } }

        // Queues an answer for the next frame; StorageDevice's selector answers this way too.
        internal static GuideResult Enqueue(AsyncCallback callback, object state, object answer)
        {
            GuideResult result = new GuideResult(callback, state, answer);
            pending.Enqueue(result);
            return result;
        }

        // Completes what was asked before this frame, as GamerServicesComponent does once a frame.
        internal static void Update()
        {
            for (int count = pending.Count; count > 0; count--)
                pending.Dequeue().Complete();
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description,
            string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine("Guide keyboard: " + title + ": " + description);
            return Enqueue(callback, state, defaultText);
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return (string)((GuideResult)result).Answer;
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("Guide message box: " + title + ": " + text);
            return Enqueue(callback, state, null);
        }

        public static void ShowComposeMessage(PlayerIndex player, string text, IEnumerable<Gamer> recipients)
        {
            Console.WriteLine("Guide compose message: " + text);
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("Guide sign in: nobody can sign in here.");
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Guide marketplace: nothing can be bought here.");
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            Guide.Update();
            base.Update(gameTime);
        }
    }
}
