using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Managers
{
    /// <summary>
    /// Sound effects loaded once through the game's content and played by name.
    /// </summary>
    public static class SoundManager
    {
        private static Game game;
        private static Dictionary<string, SoundEffect> sounds = new Dictionary<string, SoundEffect>();

        public static void Initialize(Game theGame)
        {
            game = theGame;
            sounds.Clear();
        }

        public static void AddSound(string asset, string name)
        {
            sounds[name] = game.Content.Load<SoundEffect>(asset);
        }

        public static void PlaySound(string name)
        {
            sounds[name].Play();
        }

        /// <summary>
        /// Stops and releases every sound before the game exits.
        /// </summary>
        public static void Shutdown()
        {
            foreach (SoundEffect sound in sounds.Values)
                sound.Dispose();
            sounds.Clear();
        }
    }
}
