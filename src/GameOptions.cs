/*
 * Holds the game's settings (per-seat AI types, deck style and size, the StickDealer flag) and
 * lifetime play statistics in static fields. It saves and loads them as a text stream with one
 * value per line. Initialize sets defaults for the settings only, and ClearStatistics zeroes only
 * the counters. Read overwrites both from a stream produced by Write, so the two methods must keep
 * exactly the same field order.
 */
using System;
using System.IO;
using System.Globalization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Euchre
{
    static class GameOptions
    {
        /// <summary>
        /// Written as the first line of every save. Read compares the stored value only against
        /// 0.1, to decide whether a deck size line follows.
        /// </summary>
        private static float CurrentVersion = 0.2f;
        /// <summary>
        /// One entry per seat, indexed 0 to 3; Initialize makes seat 0 Human and the other three
        /// Normal.
        /// </summary>
        private static PlayerHand.AIType[] AIs = new PlayerHand.AIType[4];
        private static bool stickDealer;
        public enum Decks
        {
            Classic,
            Microsoft,
            SVG,
            Windows
        };
        private static Decks deckType;
        public enum DeckSize
        {
            Small,
            Medium,
            Large
        };
        private static DeckSize deckSize;

        private static int numGames = 0;
        private static int numEuchred = 0;
        private static int numEuchres = 0;
        private static int numCalled = 0;
        private static int numPersonalCalls = 0;
        private static int numEuchredPersonalCall = 0;
        private static int totalPointsScored = 0;
        private static int numGamesWon = 0;
        private static int numTimesAlone = 0;
        private static int numAloneTookAll = 0;

        public static bool StickDealer
        {
            get { return stickDealer; }
            set { stickDealer = value; }
        }

        public static Decks DeckType
        {
            get { return deckType; }
            set { deckType = value; }
        }

        /// <summary>
        /// Gives the enum member's name; for example, Decks.SVG yields "SVG".
        /// </summary>
        public static String DeckName
        {
            get { return deckType.ToString(); }
        }

        public static DeckSize Size
        {
            get { return deckSize; }
            set { deckSize = value; }
        }

        public static int NumGames
        {
            get { return numGames; }
            set { numGames = value; }
        }

        public static int NumEuchred
        {
            get { return numEuchred; }
            set { numEuchred = value; }
        }

        public static int NumEuchres
        {
            get { return numEuchres; }
            set { numEuchres = value; }
        }

        public static int NumCalled
        {
            get { return numCalled; }
            set { numCalled = value; }
        }

        public static int NumPersonalCalls
        {
            get { return numPersonalCalls; }
            set { numPersonalCalls = value; }
        }

        public static int NumEuchredPersonalCall
        {
            get { return numEuchredPersonalCall; }
            set { numEuchredPersonalCall = value; }
        }

        public static int TotalPointsScored
        {
            get { return totalPointsScored; }
            set { totalPointsScored = value; }
        }

        public static int NumGamesWon
        {
            get { return numGamesWon; }
            set { numGamesWon = value; }
        }

        public static int NumTimesAlone
        {
            get { return numTimesAlone; }
            set { numTimesAlone = value; }
        }

        public static int NumAloneTookAll
        {
            get { return numAloneTookAll; }
            set { numAloneTookAll = value; }
        }

        public static void ClearStatistics()
        {
            numGames = 0;
            numEuchred = 0;
            numEuchres = 0;
            numCalled = 0;
            numPersonalCalls = 0;
            numEuchredPersonalCall = 0;
            totalPointsScored = 0;
            numGamesWon = 0;
            numTimesAlone = 0;
            numAloneTookAll = 0;
        }

        /// <summary>
        /// An index outside 0 to 3 throws IndexOutOfRangeException, and the type itself is not
        /// validated.
        /// </summary>
        public static void SetAIType(int index, PlayerHand.AIType type)
        {
            AIs[index] = type;
        }

        public static PlayerHand.AIType AIType(int index)
        {
            return AIs[index];
        }

        public static void Initialize()
        {
            AIs[0] = PlayerHand.AIType.Human;
            for (int i = 1; i < 4; i++)
                AIs[i] = PlayerHand.AIType.Normal;
            deckType = Decks.Classic;
            deckSize = DeckSize.Large;
            stickDealer = false;
        }

        public static void Write(StreamWriter sw)
        {
            // InvariantCulture writes the version as "0.2" whatever the user's locale, so Read can
            // parse it back with the same culture.
            sw.WriteLine(CurrentVersion.ToString(CultureInfo.InvariantCulture));
            // Enums are stored as their integer values, so reordering the members of AIType, Decks
            // or DeckSize changes what existing saves load as.
            for (int i = 0; i < 4; i++)
                sw.WriteLine((int)AIs[i]);
            sw.WriteLine((int)deckType);
            sw.WriteLine(stickDealer);
            sw.WriteLine(numGames);
            sw.WriteLine(numEuchred);
            sw.WriteLine(numEuchres);
            sw.WriteLine(numCalled);
            sw.WriteLine(numPersonalCalls);
            sw.WriteLine(numEuchredPersonalCall);
            sw.WriteLine(totalPointsScored);
            sw.WriteLine(numGamesWon);
            sw.WriteLine(numTimesAlone);
            sw.WriteLine(numAloneTookAll);
            // Deck size goes last, after the statistics, which is what lets Read stop early on 0.1
            // files that end before it.
            sw.WriteLine((int)deckSize);
        }

        public static void Read(StreamReader sr)
        {
            float version;
            // Each value occupies one line. A missing line makes ReadLine return null and the
            // Parse call throw, and malformed text throws FormatException. In either case the
            // fields already read stay overwritten and the rest keep their old values.
            version = float.Parse(sr.ReadLine(), CultureInfo.InvariantCulture);
            for (int i = 0; i < 4; i++)
                AIs[i] = (PlayerHand.AIType)Int32.Parse(sr.ReadLine());
            deckType = (Decks)Int32.Parse(sr.ReadLine());
            // WriteLine(bool) writes True or False, and Boolean.Parse accepts both.
            stickDealer = Boolean.Parse(sr.ReadLine());


            numGames = Int32.Parse(sr.ReadLine());
            numEuchred = Int32.Parse(sr.ReadLine());
            numEuchres = Int32.Parse(sr.ReadLine());
            numCalled = Int32.Parse(sr.ReadLine());
            numPersonalCalls = Int32.Parse(sr.ReadLine());
            numEuchredPersonalCall = Int32.Parse(sr.ReadLine());
            totalPointsScored = Int32.Parse(sr.ReadLine());
            numGamesWon = Int32.Parse(sr.ReadLine());
            numTimesAlone = Int32.Parse(sr.ReadLine());
            numAloneTookAll = Int32.Parse(sr.ReadLine());

            // A version line of "0.1" parses to exactly 0.1f, so the equality test holds for it.
            // Such files have no deck size line, and deckSize keeps its current value. Any other
            // version, for example 0.2, reads one more line.
            if (version == 0.1f)
                return;
            deckSize = (DeckSize)Int32.Parse(sr.ReadLine());

        }
    }
}
