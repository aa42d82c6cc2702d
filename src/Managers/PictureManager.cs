using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Managers
{
    /// <summary>
    /// Pictures loaded once through the game's content and kept under a short name.
    /// </summary>
    public static class PictureManager
    {
        private static Game game;
        private static Dictionary<string, Texture2D> pictures = new Dictionary<string, Texture2D>();

        public static void Initialize(Game theGame)
        {
            game = theGame;
            pictures.Clear();
        }

        public static void AddPicture(string asset, string name)
        {
            pictures[name] = game.Content.Load<Texture2D>(asset);
        }

        /// <summary>
        /// Null for a name never added; PlayerHand.LoadPic relies on it.
        /// </summary>
        public static Texture2D GetPicture(string name)
        {
            Texture2D picture;
            pictures.TryGetValue(name, out picture);
            return picture;
        }
    }
}
