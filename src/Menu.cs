using System.Collections.Generic;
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
    /// <summary>
    /// Menu screen. Includes a list of MenuItems for canvases and controls for these menuitems.
    /// </summary>
    abstract class Menu : Screen
    {
        //Events a menu does
        public abstract void SetUpItems();
        /// <summary>
        /// Called by Update only when a select button was set and pressed this frame.
        /// </summary>
        public abstract void ItemSelected(MenuItem Selected);
        public abstract void MenuCancel();

        //Game
        protected Game game;

        private SpriteFont fnt;             //Font for normal text
        private string name;                //Name of the Menu
        private string title;               //Menu title
        private Vector2 position;           //Where to draw the menu title
        private Color titleColor;           //Color of the menu title
        private Color nonSelectColor;       //The color everything but the selected menu item is in
        private Color selectColor1;          //The color of the selected menu items
        private Color selectColor2;          //Alternate color for selected menu items
        private Color bGColor;               //Background color
        private Texture2D bGImage;          //Background image
        private SpriteFont titleFnt;        //Font to use for title

        private List<MenuItem> Items;       //All of the menu items in the menu

        private MenuItem selectedItem;      //The item the player is currently hovering over

        /// <summary>
        /// -1 means no button; Update skips the select and cancel checks while these hold -1.
        /// </summary>
        private int selectButton;           //Select Button
        private int cancelButton;           //Cancel Button

        /// <summary>
        /// The GamePad button that is associated with selecting the current menu item.
        /// 
        /// NOTE THAT THIS FUNCTIONS SEPARATELY FROM THE PLAYER BASED SELECT BUTTON.
        /// Most of the time, you will want to use the player UserControls button.
        /// </summary>
        public Buttons SelectButton
        {
            set { selectButton = (int)value; }
        }

        /// <summary>
        /// The GamePad button that is associated with cancelling the menu.
        /// 
        /// NOTE THAT THIS FUNCTIONS SEPARATELY FROM THE PLAYER BASED CANCEL BUTTON.
        /// Most of the time, you will want to use the player UserControls button.
        /// </summary>
        public Buttons CancelButton
        {
            set { cancelButton = (int)value; }
        }

        /// <summary>
        /// The menu item the player is currently hovering over.
        /// </summary>
        public MenuItem SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; }
        }

        /// <summary>
        /// The font to use for the main text in the menu.
        /// </summary>
        public SpriteFont ItemFont
        {
            get { return fnt; }
            set { fnt = value; }
        }

        /// <summary>
        /// The font for the title.
        /// </summary>
        public SpriteFont TitleFnt
        {
            set { titleFnt = value; }
        }

        /// <summary>
        /// The menu's displayed name. A temporary method of identification. Could be useful.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The menu's title.
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// The color of the title, when it is drawn.
        /// </summary>
        public Color TitleColor
        {
            get { return titleColor; }
            set { titleColor = value; }
        }

        /// <summary>
        /// The color everything but the selected menu item is drawn in.
        /// </summary>
        public Color NonSelectColor
        {
            get { return nonSelectColor; }
            set { nonSelectColor = value; }
        }

        /// <summary>
        /// The color the selected menu items are drawn in.
        /// </summary>
        public Color SelectColor1
        {
            get { return selectColor1; }
            set { selectColor1 = value; }
        }

        /// <summary>
        /// The color the selected menu items teeter between and the first color.
        /// </summary>
        public Color SelectColor2
        {
            get { return selectColor2; }
            set { selectColor2 = value; }
        }


        /// <summary>
        /// The color of the screen background. The background image, if set, is drawn over it.
        /// </summary>
        public Color BGColor
        {
            get { return bGColor; }
            set { bGColor = value; }
        }

        /// <summary>
        /// The image to draw for the background image.
        /// </summary>
        public Texture2D BGImage
        {
            get { return bGImage; }
            set { bGImage = value; }
        }

        /// <summary>
        /// A shortcut method to load the title font without having to preload it.
        /// </summary>
        public string TitleFontName
        {
            // Needs game to be set, so it only works after a constructor has run.
            set { titleFnt = game.Content.Load<SpriteFont>(value); }
        }

        /// <summary>
        /// Shortcut method to load the text font without preloading it.
        /// </summary>
        public string ItemFontName
        {
            set { fnt = game.Content.Load<SpriteFont>(value); }
        }

        /// <summary>
        /// Default constructor. Sets items and leaves the select and cancel buttons unset.
        /// </summary>
        public Menu()
        {
            game = ScreenManager.game;

            position = new Vector2(0, 0);
            Items = new List<MenuItem>();

            // Buttons start unset; subclasses assign SelectButton and CancelButton, usually in
            // SetUpItems.
            selectButton = -1;
            cancelButton = -1;
        }

        /// <summary>
        /// Menu constructor. Sets items but also reloads fonts.
        /// 
        /// Default constructor is preffered at the moment for expanded functionality.
        /// </summary>
        /// <param name="TitleFontName"></param>
        /// <param name="ItemFontName"></param>
        public Menu(string TitleFontName, string ItemFontName)
        {
            game = ScreenManager.game;

            position = new Vector2(0, 0);

            fnt = game.Content.Load<SpriteFont>(ItemFontName);
            titleFnt = game.Content.Load<SpriteFont>(TitleFontName);

            Items = new List<MenuItem>();

            selectButton = -1;
            cancelButton = -1;
        }

        /// <summary>
        /// Centers the title in the game window.
        /// </summary>
        /// <param name="Y"></param>
        public void CenterTitle(int Y)
        {
            int X;

            // The title and title font must be set before this is called, since the title is
            // measured. For example, a 400-pixel title on a 1280-wide viewport starts at X = 440.
            X = (int)(game.GraphicsDevice.Viewport.Width / 2 - titleFnt.MeasureString(title).X / 2);

            // Y is relative to the top of the title-safe area.
            position = new Vector2(X, Y + game.GraphicsDevice.Viewport.TitleSafeArea.Top);
        }

        /// <summary>
        /// Adds an item to the menu.
        /// </summary>
        /// <param name="name">The item's identifier name.</param>
        /// <param name="text">The text to display. Set to "" for no text.</param>
        /// <param name="Up">The name of the menu item navigated to using the Up DPad button.</param>
        /// <param name="Down">The name of the menu item navigated to using the Down DPad button.</param>
        /// <param name="Left">The name of the menu item navigated to using the Left DPad button.</param>
        /// <param name="Right">The name of the menu item navigated to using the Right DPad button.</param>
        /// <param name="x">The X position to draw the item.</param>
        /// <param name="y">The Y position to draw the item.</param>
        public void AddItem(string name, string text, string Up, string Down, string Left, string Right, int x, int y)
        {
            // The item copies the menu's current colors, so set the colors before adding items.
            // Changing them afterwards does not affect items already added.
            MenuItem item = new MenuItem(this);

            item.Name = name;
            item.Text = text;
            item.X = x;
            item.Y = y;

            item.Up = Up;
            item.Down = Down;
            item.Left = Left;
            item.Right = Right;

            item.NonSelect = nonSelectColor;
            item.Select1 = selectColor1;
            item.Select2 = selectColor2;

            Items.Add(item);
        }

        /// <summary>
        /// Adds a graphic menu item that has no text. Graphic items only draw a picture, nothing else, and generally are used for buttons, like Select, Start, etc.
        /// NOTE THAT THIS DOES NOT WORK AS SELECT OR CANCEL BUTTONS AND MUST BE NAVIGATED TO BY ANOTHER MENU ITEM.
        /// The player UserControls button that should be pressed is shown on the image.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="pic">The picture to draw.</param>
        /// <param name="Up">The name of the menu item navigated to using the Up DPad button.</param>
        /// <param name="Down">The name of the menu item navigated to using the Down DPad button.</param>
        /// <param name="Left">The name of the menu item navigated to using the Left DPad button.</param>
        /// <param name="Right">The name of the menu item navigated to using the Right DPad button.</param>
        /// <param name="x">The x coordinate of the item.</param>
        /// <param name="y">The y coordinate of the item.</param>
        public void AddGraphicItem(string name, Texture2D pic, string Up, string Down, string Left, string Right, int x, int y)
        {
            // Graphic items get no colors and are placed by ImageX and ImageY instead of X and Y.
            MenuItem item = new MenuItem(this);
            item.Name = name;
            item.Text = "";
            item.Image = pic;
            item.ImageX = x;
            item.ImageY = y;
            item.Up = Up;
            item.Down = Down;
            item.Left = Left;
            item.Right = Right;

            Items.Add(item);
        }

        /// <summary>
        /// Changes the selected item in the menu list. Does not add or remove any items.
        /// THIS IS A VERY IMPORTANT METHOD.
        /// Most importantly, it sets the menu's currently selected item. This is important since most functionality with a menu regards the selected item.
        /// Secondly, it adds the items animation functionality. The color of the text as it is selected is designed to animate when setselected is called on it.
        /// Finally, when setselected is called on another menu item, the item that has been selected becomes deselected and ended its animation.
        /// </summary>
        /// <param name="name"></param>
        public void SetSelected(string name)
        {
            // An empty neighbour name means no move in that direction, and the current selection
            // stays.
            if (name == "")//A menu item is to be named something in all liklihood if there is some printable result
                return;

            foreach (MenuItem item in Items)
            {
                // Names are matched exactly. If two items share a name, both show as selected and
                // the last one becomes SelectedItem.
                if (item.Name == name)
                {
                    item.Selected = true;
                    selectedItem = item;
                }
                else
                {
                    item.Selected = false;
                }
            }
        }

        /// <summary>
        /// Updates keyboard/GamePad input for movement in the menu and any calls to SelectItem or MenuCancel for the respective buttons. Then updates all of the menu items. 
        /// The player is updated as well to update trial mode's status.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Inactive menus, such as one under the trial notice, ignore all input and do not
            // animate.
            if (!IsActive)
                return;


            InputManager ControllerInfo = ScreenManager.inputManager;

            // Needs SelectedItem to be set, through SetSelected in SetUpItems, before the first
            // active update.
            if (ControllerInfo.GPDown())//DPad Down
            {
                SetSelected(selectedItem.Down);
            }

            if (ControllerInfo.GPUp())//DPad Up
            {
                SetSelected(selectedItem.Up);
            }

            if (ControllerInfo.GPLeft())//DPad Left
            {
                SetSelected(selectedItem.Left);
            }

            if (ControllerInfo.GPRight())//DPad Right
            {
                SetSelected(selectedItem.Right);
            }


            // The select check runs after navigation, so a move and a select in the same frame act
            // on the newly selected item.
            if (selectButton != -1 && ControllerInfo.GPPressed((Buttons)selectButton))//Select button set and in use
            {
                ItemSelected(selectedItem);
            }

            if (cancelButton != -1 && ControllerInfo.GPPressed((Buttons)cancelButton))//Cancel button set and in use
            {
                MenuCancel();
            }

            //Trial mode checker
            Player.Update();

            //Every item
            foreach (MenuItem item in Items)
            {
                item.Update(gameTime);
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Clears the screen and draws a background image or color, then draws all of the menu items.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            if (!DrawScreen)
                return;

            // A clear wipes anything drawn earlier this frame, so this menu replaces whatever was
            // under it.
            game.GraphicsDevice.Clear(bGColor);

            ScreenManager.spriteBatch.Begin();

            // The image is stretched over the whole viewport, covering the clear color.
            if (bGImage != null)//Draw a background image assuming it was set.
            {
                ScreenManager.spriteBatch.Draw(bGImage, new Rectangle(0, 0, game.GraphicsDevice.Viewport.Width, game.GraphicsDevice.Viewport.Height), Color.White);
            }

            ScreenManager.spriteBatch.DrawString(titleFnt, title, position, titleColor);

            foreach (MenuItem item in Items)//Draw Items
            {
                item.Draw();
            }

            ScreenManager.spriteBatch.End();
        }

        /// <summary>
        /// Unused drawing method. Please ignore.
        /// </summary>
        /// <param name="gameTime"></param>
        public void DrawNoClear(GameTime gameTime)
        {
            if (!IsActive)
                return;

            ScreenManager.spriteBatch.Begin();

            ScreenManager.spriteBatch.DrawString(titleFnt, title, position, titleColor);

            foreach (MenuItem item in Items)
            {
                item.Draw();
            }

            ScreenManager.spriteBatch.End();
        }
    }
}
