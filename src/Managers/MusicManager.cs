using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Managers
{
    /// <summary>
    /// Plays the songs one after another, wrapping round, and shows a "title - artist" notice
    /// whenever one starts.
    /// </summary>
    public static class MusicManager
    {
        /// <summary>
        /// How long the notice of a new song shows.
        /// </summary>
        private const float NoticeMilliseconds = 4000;

        private static ContentManager content;
        private static SpriteFont font;
        private static List<Song> songs = new List<Song>();
        private static List<string> notices = new List<string>();
        private static int currentSong = -1;
        private static float noticeTime;

        /// <summary>
        /// The centre of the notice; the logo and start screens move it.
        /// </summary>
        public static Vector2 NotifyPosition = new Vector2(640, 50);

        public static void Initialize(ContentManager contentManager)
        {
            content = contentManager;
            songs.Clear();
            notices.Clear();
            currentSong = -1;
        }

        public static void LoadContent()
        {
            font = content.Load<SpriteFont>("Fonts/Cretino24");
        }

        public static void AddSong(string asset, string title, string artist)
        {
            songs.Add(content.Load<Song>(asset));
            notices.Add(title + " - " + artist);
        }

        /// <summary>
        /// Starts the next song whenever none plays: at start, when one has ended, or after the
        /// right stick stopped it.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            noticeTime -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (songs.Count == 0 || MediaPlayer.State != MediaState.Stopped)
                return;

            currentSong = (currentSong + 1) % songs.Count;
            MediaPlayer.Play(songs[currentSong]);
            noticeTime = NoticeMilliseconds;
        }

        /// <summary>
        /// Drawn after the screens, in a batch of its own.
        /// </summary>
        public static void Draw()
        {
            if (noticeTime <= 0 || currentSong < 0)
                return;

            string notice = notices[currentSong];
            SpriteBatch spriteBatch = ScreenManager.spriteBatch;
            spriteBatch.Begin();
            spriteBatch.DrawString(font, notice, NotifyPosition - font.MeasureString(notice) / 2, Color.White);
            spriteBatch.End();
        }
    }
}
