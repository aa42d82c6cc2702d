using Microsoft.Xna.Framework;

namespace Managers
{
    /// <summary>
    /// Base of every screen the ScreenManager holds. A screen checks IsActive itself in Update, and
    /// is drawn only while DrawScreen is set.
    /// </summary>
    public class Screen
    {
        private bool isActive;
        private bool drawScreen;
        private Screen previousScreen;

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public bool DrawScreen
        {
            get { return drawScreen; }
            set { drawScreen = value; }
        }

        /// <summary>
        /// The screen to return to through GoPrevious.
        /// </summary>
        public Screen PreviousScreen
        {
            get { return previousScreen; }
            set { previousScreen = value; }
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        /// <summary>
        /// Removes this screen and makes the previous one active and drawn again.
        /// </summary>
        public void GoPrevious()
        {
            ScreenManager.RemoveScreen(this);
            previousScreen.IsActive = true;
            previousScreen.DrawScreen = true;
        }
    }
}
