using Microsoft.Xna.Framework;

namespace Euchre
{
    /// <summary>
    /// The cards of one trick, indexed by seat 0 to 3.
    /// </summary>
    class Trick
    {
        /// <summary>
        /// Each seat's place beside the centre of the table: below, left, above, right.
        /// </summary>
        static Vector2[] places = { new Vector2(640, 420), new Vector2(570, 360),
                                    new Vector2(640, 300), new Vector2(710, 360) };

        Card[] cards = new Card[4];
        int cardsPlayed = 0;
        Card.CardSuit trump;
        Card.CardSuit led;

        public Card.CardSuit Trump
        {
            get { return trump; }
            set { trump = value; }
        }

        public Card.CardSuit Led
        {
            get { return led; }
            set { led = value; }
        }

        /// <summary>
        /// Turns played so far, sit-outs included.
        /// </summary>
        public int CardsPlayed
        {
            get { return cardsPlayed; }
        }

        public void SetCard(int seat, Card card)
        {
            cards[seat] = card;
            card.Front();
            card.SetDestination(places[seat], 0, 500);
            cardsPlayed++;
        }

        /// <summary>
        /// The benched partner's turn, played without a card.
        /// </summary>
        public void SitOut()
        {
            cardsPlayed++;
        }

        public Card CardAtIndex(int seat)
        {
            return cards[seat];
        }

        /// <summary>
        /// The seat whose card takes the trick so far. Only trump, the left bower included, and
        /// cards that follow the led suit can win.
        /// </summary>
        public int WinningIndex()
        {
            int winner = -1;
            int highest = 0;
            for (int seat = 0; seat < 4; seat++)
            {
                if (cards[seat] == null)
                    continue;
                int value = cards[seat].CardValue(trump);
                // Trump values start at 25, above any card of another suit.
                bool canWin = value >= 25 || cards[seat].Suit == led;
                if (canWin && value > highest)
                {
                    highest = value;
                    winner = seat;
                }
            }
            return winner;
        }

        /// <summary>
        /// Gives every card back to the deck and empties the trick for the next one.
        /// </summary>
        public void ReturnToDeck(EuchreDeck deck)
        {
            for (int seat = 0; seat < 4; seat++)
            {
                if (cards[seat] != null)
                    deck.AddCard(cards[seat]);
                cards[seat] = null;
            }
            cardsPlayed = 0;
        }

        public void Update(GameTime gameTime)
        {
            foreach (Card card in cards)
                if (card != null)
                    card.Update(gameTime);
        }

        public void Draw()
        {
            foreach (Card card in cards)
                if (card != null)
                    card.Draw();
        }
    }
}
