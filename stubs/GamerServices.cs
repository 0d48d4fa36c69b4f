// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, marketplace and the
// Guide overlay), which MonoGame lacks and which is not rebuilt here. It always answers unpaid:
// the game runs in trial mode, nobody is signed in, and the Guide's message box and marketplace
// only say on standard output what they would have shown. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { Warning }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        /// <summary>
        /// Kept for the game's own line; trial mode is on whatever it says.
        /// </summary>
        public static bool SimulateTrialMode { get; set; }

        /// <summary>
        /// There is no purchase here, so this stays true; the setter is for the tests alone
        /// (InternalsVisibleTo in the build file), nothing in the game calls it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible { get { return false; } }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Guide] marketplace for " + player + " (not available here)");
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("[Guide] " + title + ": " + text);
            return CompletedResult.Callback(callback, state, null);
        }
    }

    /// <summary>
    /// The result of a call that is over before it returns, carrying what it made; the Storage
    /// stand-in's calls use it too.
    /// </summary>
    sealed class CompletedResult : IAsyncResult
    {
        public CompletedResult(object state, object value) { AsyncState = state; Value = value; }

        /// <summary>
        /// Hands the result to the callback at once and returns it.
        /// </summary>
        public static IAsyncResult Callback(AsyncCallback callback, object state, object value)
        {
            IAsyncResult result = new CompletedResult(state, value);
            if (callback != null) callback(result);
            return result;
        }

        public object Value { get; private set; }
        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return false; } }
    }

    public class Gamer
    {
        /// <summary>
        /// Nobody signs in here: every pad's entry is null.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index] { get { return null; } }
    }
}
