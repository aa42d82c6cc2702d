using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Managers;

namespace Euchre
{
    /// <summary>
    /// Basic starting screen. Has a constantly flashing Press Start beside the button to make for a much more pronounced button.
    /// </summary>
    class StartScreen : Screen
    {
        /// <summary>
        /// Direction the text is going.
        /// </summary>
        int TextDirection;

        /// <summary>
        /// Opacity of the screen.
        /// </summary>
        float OpacityPercent = 100;

        /// <summary>
        /// Color of the text. 
        /// </summary>
        float TextColor = 255;

        /// <summary>
        /// How many milliseconds it takes for the text to go from red to yellow.
        /// </summary>
        float TextTiming = 1000;

        /// <summary>
        /// The text font
        /// </summary>
        SpriteFont fnt;

        /// <summary>
        /// Total milliseconds for the fade out.
        /// </summary>
        float showmilliseconds = 3000;

        /// <summary>
        /// Milliseconds to show the screen.
        /// 
        /// When the screen starts, this value will be used to calculate OpacityPercent so that it fades in a constant manner, fading in and out of titlescreen to fadescreen all at the same rate.
        /// </summary>
        public float ShowMilliseconds
        {
            get { return (showmilliseconds / 100f) * OpacityPercent; }
            set 
            {
                showmilliseconds = value;
                Fading = true; //Start the fade.
            }
        }

        bool Fading = false;


        //Selecting Device bool
        bool selectingDevice = false;


        /// <summary>
        /// Initializes the screen. Loads the font.
        /// </summary>
        public void Initialize()
        {
            ContentManager Content = ScreenManager.game.Content;

            fnt = Content.Load<SpriteFont>("Fonts/Cretino72");
        }

        /// <summary>
        /// Updates everything. Makes the text fade in and out. Worthless song things. Messy Input recognition for the Start button.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            //Position for song notifications
            Rectangle titlesafe = ScreenManager.graphManager.Viewport.TitleSafeArea;
            // On this screen the song notice sits 25 pixels below the top of the title-safe area.
            MusicManager.NotifyPosition = new Vector2(640, titlesafe.Top + 25);

            //Update the player while selecting a device
            if(selectingDevice)
                Player.Update();

            //Fade in/out
            if(TextDirection == 0)
            {
                // Only the green channel changes. It goes from 255 (yellow) to 0 (red) in
                // TextTiming ms and then reverses.
                TextColor -= (255 / TextTiming) * (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                if(TextColor <= 0)
                {
                    TextColor = 0;
                    TextDirection = 1;
                }
            }
            else
            {
                TextColor += (255 / TextTiming) * (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                if(TextColor >= 255)
                {
                    TextColor = 255;
                    TextDirection = 0;
                }
            }

            //Trigger going to main menu
            if(!Fading)
            {
                // Every pad is checked each frame. If two press Start in the same frame, the
                // higher index is kept as CurrentPlayer.
                for(PlayerIndex i = 0; i <= PlayerIndex.Three; i++)//Check each device for a Start button being pressed- Makes the game more chill who you have to plug your controller in on
                {
                    if(ScreenManager.inputManager.GPPressed(i, Buttons.Start))//Start button pressed
                    {
                        ScreenManager.inputManager.CurrentPlayer = i;//Player now plays on this device

                        Player.Initialize();

                        Fading = true;//Starting switch
                    }
                }  
            }
            else//Currently fading
            {
                // Like the logo fade, this speeds up as opacity drops. The default of 3000 ends
                // the fade in about 1500 ms.
                OpacityPercent -= (100 / ShowMilliseconds) * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                // Opacity is held at 0 so the screen waits, fully faded, until Player.IsReady.
                if(OpacityPercent < 0)
                    OpacityPercent = 0;

                if (OpacityPercent <= 0 && Player.IsReady)//Player could potentially be checking while the screen has faded. Nope, only fade when player's ready.
                {
                    // The player's data is loaded before the menu is built, so the menu sees the
                    // loaded state.
                    Player.Load();

                    ScreenManager.RemoveScreen(this);
                    //Add menu and activate
                    MainMenu menu = new MainMenu();
                    menu.DrawScreen = true;
                    menu.IsActive = true;
                    // The menu's fonts and colors are set before CenterTitle and SetUpItems, which
                    // measure the title and copy the colors.
                    menu.TitleFontName = "Fonts/Cretino72";
                    menu.ItemFontName = "Fonts/Cretino24";
                    menu.BGColor = Color.Green;

                    menu.Name = "MainMenu";
                    menu.Title = "Euchre 360";

                    menu.TitleColor = Color.Yellow;
                    menu.NonSelectColor = Color.Beige;
                    menu.SelectColor1 = Color.Red;
                    menu.SelectColor2 = Color.Blue;

                    menu.CenterTitle(50);

                    menu.SetUpItems();

                    ScreenManager.AddScreen(menu);

                    // In trial mode the notice is drawn over the main menu, and the menu stays
                    // inactive until the notice returns to it through PreviousScreen.
                    if (Guide.IsTrialMode)
                    {
                        //Add window that the player must first see.
                        TrialMenu trial = new TrialMenu();
                        trial.SetUpItems();
                        trial.PreviousScreen = menu;
                        trial.IsActive = true;
                        trial.DrawScreen = true;
                        menu.IsActive = false;
                        ScreenManager.AddScreen(trial);
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            Game game = ScreenManager.game;
            SpriteBatch spriteBatch = ScreenManager.spriteBatch;

            game.GraphicsDevice.Clear(Color.BlanchedAlmond);

            spriteBatch.Begin();

            //Draw text
            int width, height;
            width = game.GraphicsDevice.Viewport.Width;
            height = game.GraphicsDevice.Viewport.Height;

            //Text position section
            Vector2 pos, size;
            size = fnt.MeasureString("Press Start");
            // The text is centered on the middle of the screen at Y 600.
            pos = new Vector2(game.GraphicsDevice.Viewport.Width / 2, 600);//Baseline

            //center
            size /= 2;
            pos -= size;


            spriteBatch.DrawString(fnt, "Press Start", pos,
                Color.FromNonPremultiplied(255, (int)TextColor, 0, 255));

            //Button
            pos.X -= PictureManager.GetPicture("Start").Width + 3;
            pos.Y += (size.Y - PictureManager.GetPicture("Start").Height / 2);
            spriteBatch.Draw(PictureManager.GetPicture("Start"), pos, Color.White);

            //Title
            pos.X = game.GraphicsDevice.Viewport.Width / 2;
            pos.Y = game.GraphicsDevice.Viewport.TitleSafeArea.Top + 50;
            pos.X -= fnt.MeasureString("Euchre 360").X / 2;
            spriteBatch.DrawString(fnt, "Euchre 360", pos, Color.Green);
            


            //Fading
            if(Fading)
            {
                Color fadecolor = Color.Black;
                // Black alpha rises as opacity falls. For example, an opacity of 40% gives an
                // alpha of 153.
                float alpha = (100 - OpacityPercent) * 255f / 100;

                if(alpha < 0)
                    alpha = 0;
                if(alpha > 255)
                    alpha = 255;
                fadecolor.A = (byte)alpha;

                width = ScreenManager.graphManager.Viewport.Width;
                height = ScreenManager.graphManager.Viewport.Height;
                spriteBatch.Draw(PictureManager.GetPicture("Fade"), new Rectangle(0, 0, width, height), fadecolor);
            }
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
