// Stand-in for Xbox LIVE's gamer services (sign-in and marketplace), which these machines cannot
// reach. It signs in the local profile, named after the machine's user, sells nothing and always
// answers that the game is unpaid: a trial.
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public static class Guide
    {
        private static bool simulateTrialMode;

        public static bool SimulateTrialMode
        {
            get { return simulateTrialMode; }
            set { simulateTrialMode = value; }
        }

        /// <summary>
        /// Unpaid, whatever is bought or simulated.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return true; }
        }

        /// <summary>
        /// No guide overlay ever opens.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Nothing is sold, so the game stays in trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>
        /// Signs the local profile in.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            SignedInGamer gamer = new SignedInGamer();
            gamer.Gamertag = Environment.UserName;
            Gamer.SignedInGamers.gamer = gamer;
        }
    }

    public class Gamer
    {
        private static SignedInGamerCollection signedInGamers = new SignedInGamerCollection();
        private string gamertag;

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        public string Gamertag
        {
            get { return gamertag; }
            internal set { gamertag = value; }
        }
    }

    public class SignedInGamer : Gamer
    {
    }

    /// <summary>
    /// The one local profile stands on every pad once signed in.
    /// </summary>
    public class SignedInGamerCollection
    {
        internal SignedInGamer gamer;

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamer; }
        }
    }
}
