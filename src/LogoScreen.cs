using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Managers;

namespace Euchre
{
    /// <summary>
    /// The logo screen. Not much else to say.
    /// </summary>
    class LogoScreen : Screen
    {
        /// <summary>
        /// True of the logo is on a final fade for transition to next screen.
        /// </summary>
        bool Fading;

        /// <summary>
        /// Current opacity of the logo. 100 = visible, 0 = transparent
        /// </summary>
        float OpacityPercent = 100;

        //Logo image
        Texture2D Logo;
        float showmilliseconds = 10;

        /// <summary>
        /// Current milliseconds to show the image.
        /// 
        /// Modifying this holds weird implications. It should be modified and left alone after start of the screen, as it will
        /// cause the total time to display to vary according to changes made.
        /// </summary>
        public float ShowMilliseconds
        {
            // The remaining time shrinks with opacity, so the fade speeds up as it goes. A value
            // of 5000 ends the fade in about 2500 ms.
            get { return (showmilliseconds / 100f) * OpacityPercent; }
            set 
            {
                showmilliseconds = value;
                // Without a set value the logo never fades and the screen stays up.
                Fading = true; //Start the fade.
            }
        }

        /// <summary>
        /// Initializes the screen. Loads the logo.
        /// </summary>
        public void Initialize()
        {
            ContentManager Content = ScreenManager.game.Content;

            Logo = Content.Load<Texture2D>("ScreenImages/Logo");
        }

        /// <summary>
        /// Updates the screen. Just a countdown.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            //Position for song notifications
            Rectangle titlesafe = ScreenManager.graphManager.Viewport.TitleSafeArea;
            // The song notice sits 50 pixels above the bottom of the title-safe area while the
            // logo shows.
            MusicManager.NotifyPosition = new Vector2(640, titlesafe.Bottom - 50);

            if(!Fading)//No fade, no need to do more
                return;

            //Continue to fade
            OpacityPercent -= (100 / ShowMilliseconds) * (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            //Once we are done fading, remove this screen and place the start menu for the transition.
            if(OpacityPercent <= 0)
            {
                // The logo removes itself and hands off to the start screen once fully
                // transparent.
                ScreenManager.RemoveScreen(this);

                StartScreen screen = new StartScreen();
                screen.Initialize();
                screen.DrawScreen = true;
                screen.IsActive = true;
                ScreenManager.AddScreen(screen);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            Game game = ScreenManager.game;
            SpriteBatch spriteBatch = ScreenManager.spriteBatch;

            //No clear.

            int width, height;
            width = game.GraphicsDevice.Viewport.Width;
            height = game.GraphicsDevice.Viewport.Height;
            
            spriteBatch.Begin();

            //Please never forget the super special new-style opacity fun draw
            spriteBatch.Draw(Logo, new Rectangle(0, 0, width, height),
                Color.FromNonPremultiplied(255, 255, 255, (int)(255 * OpacityPercent / 100)));

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
