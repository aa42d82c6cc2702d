/*
 * Sets up a 1280x720 game window, starts a set of static managers, loads pictures, sounds and
 * songs under short key names, and opens the game on a logo screen. Once that first screen is
 * added, ScreenManager decides what happens next. Each frame, input is read first, then the
 * screens and the music manager update, then draw in that same order. The managers are shared
 * static state, so screens reach the game, input and content through them rather than through this
 * class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Managers;

namespace Euchre
{
    public class EuchreGame : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        EuchreDeck deck;
        InputManager inputManager;

        public EuchreGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            // Screens query the Guide, such as its trial-mode check, which depends on this gamer
            // services component being registered.
            Components.Add(new GamerServicesComponent(this));

            deck = new EuchreDeck();

            PictureManager.Initialize(this);
            SoundManager.Initialize(this);

            GameOptions.Initialize();

            inputManager = new InputManager();//I'm pretty sure this one is universal. Instead of passing a GPI for each player everywhere, just pass them the InputManager.
            // Screens read the one InputManager created above through ScreenManager.inputManager,
            // so it has to exist before this call.
            ScreenManager.Initialize(graphics.GraphicsDevice, inputManager, this);

            MusicManager.Initialize(Content);

            // In XNA, base.Initialize calls LoadContent, so every picture and sound below is
            // registered before the logo screen is added and first drawn.
            base.Initialize();

            LogoScreen logoscreen = new LogoScreen();
            logoscreen.IsActive = true;
            logoscreen.DrawScreen = true;
            // The setter also starts the fade right away. LogoScreen's getter scales this value by
            // the remaining opacity, so the fade speeds up as it goes: 5000 here empties the
            // opacity in about 2.5 seconds before the start screen replaces it.
            logoscreen.ShowMilliseconds = 5000;
            logoscreen.Initialize();
            ScreenManager.AddScreen(logoscreen);
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            //Preload Turn signal
            PictureManager.AddPicture("ScreenImages/Turn", "Turn");
            //SelectionGarbage
            PictureManager.AddPicture("ScreenImages/CardSelect", "CardSelect");

            // Screens fetch pictures by the second argument, as StartScreen does with
            // GetPicture("Start").
            PictureManager.AddPicture("ScreenImages/Clubs", "Clubs");
            PictureManager.AddPicture("ScreenImages/Hearts", "Hearts");
            PictureManager.AddPicture("ScreenImages/Spades", "Spades");
            PictureManager.AddPicture("ScreenImages/Diamonds", "Diamonds");
            PictureManager.AddPicture("ScreenImages/Trump", "Trump");

            //Fade picture
            PictureManager.AddPicture("ScreenImages/Fade", "Fade");
            //MainMenu Background
            PictureManager.AddPicture("ScreenImages/StartMenuBkg", "MenuBack");
            //Trial mode texture
            PictureManager.AddPicture("ScreenImages/TrialMode", "TrialScreen");
            //Instructions pic
            PictureManager.AddPicture("ScreenImages/Instructions", "Instructions");

            //Preload insremental pics for efficiency later
            PictureManager.AddPicture("ControllerButtons/Start", "Start");
            PictureManager.AddPicture("ControllerButtons/A", "A");
            PictureManager.AddPicture("ControllerButtons/B", "B");
            PictureManager.AddPicture("ControllerButtons/X", "X");
            PictureManager.AddPicture("ControllerButtons/Y", "Y");
            PictureManager.AddPicture("ControllerButtons/d-pad", "DPad");
            PictureManager.AddPicture("ControllerButtons/LStick", "LStick");


            //Add sounds
            SoundManager.AddSound("Sound/Deal", "Deal");
            SoundManager.AddSound("Sound/Click", "Click");
            SoundManager.AddSound("Sound/Buzz", "Buzz");

            // Runs before any AddSong call.
            MusicManager.LoadContent();
            MusicManager.AddSong("Music/MTA", "MTA", "Kevin MacLeod");
            MusicManager.AddSong("Music/At Rest", "At Rest", "Kevin MacLeod");
            MusicManager.AddSong("Music/Autumn Day", "Autumn Day", "Kevin MacLeod");
            MusicManager.AddSong("Music/Not As It Seems", "Not As It Seems", "Kevin MacLeod");
            MusicManager.AddSong("Music/Procession of the King", "Procession of the King", "Kevin MacLeod");
            MusicManager.AddSong("Music/The Other Side of the Door", "The Other Side of the Door", "Kevin MacLeod");
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            // Input is refreshed before anything reads it, so every GPPressed check this frame
            // compares against the newest gamepad state.
            inputManager.Update();//Update our input/GPI data
            
            // Pressing the right stick stops whatever MediaPlayer is playing, on whichever screen
            // is active.
            if(inputManager.GPPressed(Buttons.RightStick))
            {
                MediaPlayer.Stop();//SONNNNG
            }

            // Screens update before the music manager because LogoScreen and StartScreen set
            // MusicManager.NotifyPosition in their Update.
            ScreenManager.Update(gameTime);//Update screens accordingly
            MusicManager.Update(gameTime);//Update songs accordingly

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Menu screens clear the device when they draw, so the music manager draws afterwards
            // to keep its song notice on top.
            ScreenManager.Draw(gameTime);
            MusicManager.Draw();

            base.Draw(gameTime);
        }
    }
}
