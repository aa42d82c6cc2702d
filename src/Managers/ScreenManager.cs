using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Managers
{
    /// <summary>
    /// Holds the screens, oldest first, and the shared graphics, input and game that they use.
    /// </summary>
    public static class ScreenManager
    {
        public static GraphicsDevice graphManager;
        public static InputManager inputManager;
        public static Game game;
        public static SpriteBatch spriteBatch;

        /// <summary>
        /// Read by MainMenu.MenuCancel before it removes itself.
        /// </summary>
        public static bool AllowRemovals = true;

        private static List<Screen> screens = new List<Screen>();

        public static void Initialize(GraphicsDevice graphicsDevice, InputManager input, Game theGame)
        {
            graphManager = graphicsDevice;
            inputManager = input;
            game = theGame;
            spriteBatch = new SpriteBatch(graphicsDevice);
            screens.Clear();
        }

        public static void AddScreen(Screen screen)
        {
            screens.Add(screen);
        }

        public static void RemoveScreen(Screen screen)
        {
            screens.Remove(screen);
        }

        public static void Update(GameTime gameTime)
        {
            // Screens add and remove screens while they update, so a copy is walked.
            foreach (Screen screen in screens.ToArray())
                screen.Update(gameTime);
        }

        public static void Draw(GameTime gameTime)
        {
            graphManager.Clear(Color.Black);

            // Oldest first, so a screen added later lies on top.
            foreach (Screen screen in screens.ToArray())
                if (screen.DrawScreen)
                    screen.Draw(gameTime);
        }
    }
}
