using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Managers
{
    /// <summary>
    /// Run by Program.Main in a Release build when the game throws: shows the exception's message
    /// and stack trace until Back is pressed.
    /// </summary>
    public class CrashDebugGame : Game
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private SpriteFont font;
        private InputManager input = new InputManager();
        private Exception exception;

        public CrashDebugGame(Exception e)
        {
            exception = e;
            // The crashed game's GL context waits to be deleted by the next device, and deleting it
            // after its window is gone crashes DesktopGL (MonoGame issue 7353): it is left alone.
            FieldInfo disposeContexts = typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static);
            if (disposeContexts != null)
                ((List<IntPtr>)disposeContexts.GetValue(null)).Clear();
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Content.Load<SpriteFont>("Fonts/Cretino24");
        }

        protected override void Update(GameTime gameTime)
        {
            // Read through an InputManager so that the keyboard stand-in works here too.
            input.Update();
            if (input.GPPressed(Buttons.Back))
                Exit();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();
            spriteBatch.DrawString(font, "**** CRASH LOG ****", new Vector2(100, 50), Color.White);
            spriteBatch.DrawString(font, "Press Back to exit", new Vector2(100, 80), Color.White);
            spriteBatch.DrawString(font, "Exception: " + exception.Message, new Vector2(100, 130), Color.White);
            spriteBatch.DrawString(font, "Stack Trace:\n" + exception.StackTrace, new Vector2(100, 180), Color.White);
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
