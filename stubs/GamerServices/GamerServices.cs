// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices, which MonoGame does not have:
// only the members the game calls. There is no LIVE here: nobody is signed in, sign-in and the
// marketplace open nothing, and the game stays unpaid (trial). The system keyboard reads one line
// from the game's standard input.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        static Task<string> keyboard;

        public static bool SimulateTrialMode { get; set; }

        /// <summary>Unpaid: only a test's own call sets it.</summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>True while the system keyboard waits for its line.</summary>
        public static bool IsVisible { get { return keyboard != null && !keyboard.IsCompleted; } }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("Sign-in: there is no LIVE here; nobody is signed in.");
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Marketplace: there is no LIVE here; the game stays unpaid.");
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description,
            string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine(title + ": " + description + " (type a line and press Enter)");
            keyboard = Task.Factory.StartNew(s => Console.In.ReadLine() ?? defaultText, state);
            if (callback != null)
                keyboard.ContinueWith(t => callback(t));
            return keyboard;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((Task<string>)result).Result;
        }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        internal readonly Dictionary<PlayerIndex, SignedInGamer> gamers = new Dictionary<PlayerIndex, SignedInGamer>();

        /// <summary>Null for a slot where nobody is signed in.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { SignedInGamer g; return gamers.TryGetValue(index, out g) ? g : null; }
        }
    }

    public class SignedInGamer : Gamer
    {
        public string Gamertag { get; internal set; }
        public bool IsSignedInToLive { get; internal set; }

        public GamerProfile GetProfile() { return new GamerProfile(); }
    }

    public class GamerProfile { }
}
