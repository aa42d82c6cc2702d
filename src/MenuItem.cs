/*
 * Represents one entry of a Menu: either a text line drawn in the parent's ItemFont or, when the
 * text is empty, an image. While the item is selected, Update moves a percentage back and forth
 * between 0 and 100. Draw blends the text colour from Select1 toward Select2 by that percentage,
 * so the highlight pulses; unselected text uses NonSelect.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Managers;

namespace Euchre
{
    class MenuItem
    {
        private String name; // index name
        private String text; // seen text
        private Texture2D image; // used instead of text
        private int x; // text position
        private int y;
        private int imageX; // image position
        private int imageY;
        private Boolean selected; // this is the selected option
        private String left; // which screen to go to on controller input
        private String right;
        private String up;
        private String down;
        private Color nonSelect; // non-selected is this color
        private Color select1; // these are the selection cycle colors
        private Color select2;
        /// <summary>
        /// Per-channel differences of Select2 minus Select1, which can be negative. Both setters
        /// recompute all three, so they stay consistent whichever colour is set last.
        /// </summary>
        private int redShift;
        private int greenShift; // selected is a cycle of select1 and select 2 in these increments
        private int blueShift;

        /// <summary>
        /// 0 while percent rises toward 100, 1 while it falls toward 0.
        /// </summary>
        private int shiftDirection;

        private float percent;

        /// <summary>
        /// Supplies the font used for text items.
        /// </summary>
        private Menu parent;

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public String Text
        {
            get { return text; }
            set { text = value; }
        }

        public Texture2D Image
        {
            get { return image; }
            set { image = value; }
        }

        public Boolean Selected
        {
            set { selected = value; }
        }

        public int X
        {
            get { return x; }
            set { x = value; }
        }

        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        public int ImageX
        {
            get { return imageX; }
            set { imageX = value; }
        }

        public int ImageY
        {
            get { return imageY; }
            set { imageY = value; }
        }

        public String Left
        {
            get { return left; }
            set { left = value; }
        }

        public String Right
        {
            get { return right; }
            set { right = value; }
        }

        public String Up
        {
            get { return up; }
            set { up = value; }
        }

        public String Down
        {
            get { return down; }
            set { down = value; }
        }

        public Color NonSelect
        {
            set { nonSelect = value; }
        }

        public Color Select1
        {
            set
            {
                select1 = value; redShift = select2.R - select1.R;
                greenShift = select2.G - select1.G; blueShift = select2.B - select1.B;
            }
        }

        public Color Select2
        {
            set
            {
                select2 = value; redShift = select2.R - select1.R;
                greenShift = select2.G - select1.G; blueShift = select2.B - select1.B;
            }
        }

        public MenuItem(Menu Parent)
        {
            parent = Parent;
            // select1 is assigned to the field directly and Select2 through its setter, so the
            // shifts are computed once against both defaults: 255 per channel, from black to
            // white.
            select1 = Color.Black;
            Select2 = Color.White;
        }

        public void Update(GameTime gameTime)
        {
            // Unselected items freeze percent and shiftDirection, so the pulse resumes where it
            // stopped when the item is selected again.
            if (!selected)
                return;
            switch (shiftDirection)
            {
                case 0:
                    {
                        // Adds elapsed milliseconds divided by 10, so a full sweep from 0 to 100
                        // takes one second; a 16.7 ms frame adds about 1.67.
                        percent += (float)gameTime.ElapsedGameTime.TotalMilliseconds * 100.0f / 1000.0f;
                        if (percent >= 100.0f)
                        {
                            // Clamping to 100 before reversing stops a long frame from pushing the
                            // blend past Select2.
                            percent = 100.0f;
                            shiftDirection = 1;
                        }
                        break;
                    }
                case 1:
                    {
                        percent -= (float)gameTime.ElapsedGameTime.TotalMilliseconds * 100.0f / 1000.0f;

                        if (percent <= 0.0f)
                        {
                            percent = 0.0f;
                            shiftDirection = 0;
                        }
                        break;
                    }

            }
        }

        public void Draw()
        {
            SpriteBatch spriteBatch = ScreenManager.spriteBatch;

            Color color = new Color();
            // Empty text selects the image branch, and an item with neither text nor image draws
            // nothing.
            if (text != "")
            {
                if (selected)
                {
                    // With the default black-to-white colours and percent at 50, each channel is 0
                    // + 255 * 50 / 100 = 127.5, which the byte cast truncates to 127.
                    color.R = (byte)(select1.R + redShift * percent / 100.0f);
                    color.G = (byte)(select1.G + greenShift * percent / 100.0f);
                    color.B = (byte)(select1.B + blueShift * percent / 100.0f);
                    // new Color() starts with alpha 0, so alpha must be set here or the selected
                    // text would be fully transparent.
                    color.A = 255;
                }
                else
                    color = nonSelect;

                spriteBatch.DrawString(parent.ItemFont, text, new Vector2(x, y), color);
            }
            else if (image != null)
                spriteBatch.Draw(image, new Vector2(imageX, imageY), Color.White);
        }
    }
}
