using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Managers;

namespace Euchre
{
    /// <summary>
    /// The gamer signed in on the controller that pressed Start, and that gamer's saved options and
    /// statistics.
    /// </summary>
    static class Player
    {
        private static PlayerIndex index;
        private static SignedInGamer gamer;
        private static string name = "";
        private static bool changed;

        /// <summary>
        /// True in the update in which Name or GamerPic changed.
        /// </summary>
        public static bool Changed
        {
            get { return changed; }
        }

        public static bool IsReady
        {
            get { return gamer != null; }
        }

        public static string Name
        {
            get { return name; }
        }

        /// <summary>
        /// The gamer services stand-in has no pictures, so this stays null.
        /// </summary>
        public static Texture2D GamerPic
        {
            get { return null; }
        }

        public static bool CanPurchase
        {
            get { return gamer != null; }
        }

        public static void Initialize()
        {
            Initialize(true);
        }

        /// <summary>
        /// Takes the current controller, and opens the sign-in where nobody is signed in on it and
        /// showSignIn is set.
        /// </summary>
        public static void Initialize(bool showSignIn)
        {
            index = ScreenManager.inputManager.CurrentPlayer;
            if (Gamer.SignedInGamers[index] == null && showSignIn)
                Guide.ShowSignIn(1, false);
            Update();
        }

        public static void Update()
        {
            gamer = Gamer.SignedInGamers[index];
            string newName = (gamer == null) ? "" : gamer.Gamertag;

            changed = (newName != name);
            name = newName;
        }

        public static void Uninitialize()
        {
            gamer = null;
            name = "";
        }

        /// <summary>
        /// The gamer's save file, in a folder of the user's application data.
        /// </summary>
        private static string SavePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
                    "Euchre", name + ".sav");
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
            using (StreamWriter sw = new StreamWriter(SavePath))
                GameOptions.Write(sw);
        }

        /// <summary>
        /// Keeps the current options where the gamer has no save file yet.
        /// </summary>
        public static void Load()
        {
            if (!File.Exists(SavePath))
                return;
            using (StreamReader sr = new StreamReader(SavePath))
                GameOptions.Read(sr);
        }
    }
}
