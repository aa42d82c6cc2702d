using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Managers;

namespace Euchre
{
    /// <summary>
    /// One playing card: its value in the game, where it lies on the table, and its animations.
    /// </summary>
    class Card
    {
        /// <summary>
        /// None is no trump yet. The names are the pictures drawn for trump.
        /// </summary>
        public enum CardSuit { None, Clubs, Diamonds, Hearts, Spades }
        public enum CardRank { Two = 2, Three, Four, Five, Six, Seven, Eight, Nine, Ten, Jack, Queen, King, Ace }

        /// <summary>
        /// Size of one cell of a deck picture: a column a rank from Two, a row a suit from Clubs,
        /// and the back in a fifth row.
        /// </summary>
        const int CellWidth = 71;
        const int CellHeight = 96;
        const float FlipMilliseconds = 300;
        /// <summary>
        /// Indexed by (int)GameOptions.Size: Small, Medium, Large.
        /// </summary>
        static float[] Scales = { 0.6f, 0.8f, 1.0f };

        CardSuit suit;
        CardRank rank;
        string deckName = "Classic";
        bool faceUp = false;
        float flipTime = 0;

        Vector2 position;
        float rotation;
        Vector2 destination;
        float destRotation;
        float moveTime = 0;

        public CardSuit Suit
        {
            get { return suit; }
            set { suit = value; }
        }

        public CardRank Rank
        {
            get { return rank; }
            set { rank = value; }
        }

        public string DeckName
        {
            get { return deckName; }
            set { deckName = value; }
        }

        /// <summary>
        /// The card's centre. Setting it places the card at once; a move in progress goes on from
        /// there.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// In degrees.
        /// </summary>
        public int CardRotation
        {
            get { return (int)rotation; }
            set { rotation = value; }
        }

        public void Front()
        {
            faceUp = true;
            flipTime = 0;
        }

        public void Back()
        {
            faceUp = false;
            flipTime = 0;
        }

        /// <summary>
        /// Turns the card over: it narrows to its edge and widens again showing its other side.
        /// </summary>
        public void Flip()
        {
            faceUp = !faceUp;
            flipTime = FlipMilliseconds;
        }

        /// <summary>
        /// The right bower 32, the left bower 31, other trump its rank + 16, any other card its
        /// rank.
        /// </summary>
        public int CardValue(CardSuit trump)
        {
            if (rank == CardRank.Jack && suit == trump)
                return 32;
            if (rank == CardRank.Jack && suit == GetBowerSuit(trump))
                return 31;
            if (suit == trump)
                return (int)rank + 16;
            return (int)rank;
        }

        /// <summary>
        /// The other suit of the same colour.
        /// </summary>
        public CardSuit GetBowerSuit(CardSuit suit)
        {
            switch (suit)
            {
                case CardSuit.Clubs: return CardSuit.Spades;
                case CardSuit.Spades: return CardSuit.Clubs;
                case CardSuit.Diamonds: return CardSuit.Hearts;
                case CardSuit.Hearts: return CardSuit.Diamonds;
            }
            return CardSuit.None;
        }

        /// <summary>
        /// Moves the card from where it is to position, turning it to rotation, over that many
        /// milliseconds of game time.
        /// </summary>
        public void SetDestination(Vector2 position, int rotation, int milliseconds)
        {
            destination = position;
            destRotation = rotation;
            moveTime = milliseconds;
            if (milliseconds <= 0)
            {
                this.position = position;
                this.rotation = rotation;
            }
        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (flipTime > 0)
                flipTime -= elapsed;

            if (moveTime > 0)
            {
                // Covers this frame's share of what is left, so a card placed elsewhere mid-move
                // still arrives on time.
                float share = Math.Min(1, elapsed / moveTime);
                position += (destination - position) * share;
                rotation += (destRotation - rotation) * share;
                moveTime -= elapsed;
            }
        }

        public void Draw()
        {
            Texture2D deck = PictureManager.GetPicture(deckName);
            if (deck == null)
            {
                PictureManager.AddPicture("Cards/" + deckName, deckName);
                deck = PictureManager.GetPicture(deckName);
            }

            // The first half of a flip still shows the side the card is leaving.
            bool showFace = faceUp;
            float width = 1;
            if (flipTime > 0)
            {
                width = Math.Abs(2 * flipTime / FlipMilliseconds - 1);
                if (flipTime > FlipMilliseconds / 2)
                    showFace = !faceUp;
            }

            Rectangle source;
            if (showFace)
                source = new Rectangle(((int)rank - 2) * CellWidth, ((int)suit - 1) * CellHeight, CellWidth, CellHeight);
            else
                source = new Rectangle(0, 4 * CellHeight, CellWidth, CellHeight);

            float scale = Scales[(int)GameOptions.Size];
            ScreenManager.spriteBatch.Draw(deck, position, source, Color.White, MathHelper.ToRadians(rotation),
                new Vector2(CellWidth / 2f, CellHeight / 2f), new Vector2(scale * width, scale), SpriteEffects.None, 0);
        }
    }
}
