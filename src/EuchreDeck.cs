using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Euchre
{
    /// <summary>
    /// The game's deck of cards. This wraps the functionality of multiple cards into one deck. Required for shuffling and obtaining cards from the deck.
    /// </summary>
    class EuchreDeck
    {
        //Cards in the deck
        List<Card> cards = new List<Card>(30);
        /// <summary>
        /// Rotation applied to every card added, and pushed to all held cards when Rotation is set.
        /// </summary>
        private int deckRotation = 0;
        /// <summary>
        /// The position of the deck. Setting this property will cause the deck to set all held cards' positions accordingly.
        /// </summary>
        public Vector2 Position
        {
            // Setting Position moves every held card at once, with no animation.
            get { return deckPosition; }
            set
            {
                deckPosition = value;
                SetCardsPos();
            }
        }

        private Vector2 deckPosition = new Vector2(640, 360);

        /// <summary>
        /// The rotation of the deck. Setting this property will cause tthe deck to set all held cards' rotations accordingly.
        /// </summary>
        public int Rotation
        {
            get { return deckRotation; }
            set
            {
                deckRotation = value;
                SetCardsRot();
            }
        }


        /// <summary>
        /// Initializes a new deck with all of the cards needed for a euchre game.
        /// </summary>
        /// <param name="content"></param>
        public void Initialize(ContentManager content)
        {
            // Suits 1-4 and ranks 9-14 give 4 x 6 = 24 cards; Shuffle and the card indexes assume
            // this count.
            for (int i = 1; i < 5; i++)
            {
                for (int j = 9; j < 15; j++)
                {
                    Card card = new Card();
                    card.DeckName = GameOptions.DeckName;
                    card.Suit = (Card.CardSuit)i;
                    card.Rank = (Card.CardRank)j;
                    // New cards start stacked on the deck with its current position and rotation.
                    card.Position = deckPosition;
                    card.CardRotation = deckRotation;
                    cards.Add(card);
                }
            }            
        }


        /// <summary>
        /// Randomly shuffles the deck by switching cards 1000 times.
        /// </summary>
        public void Shuffle()
        {
            // Each pass swaps two random slots, which may be the same slot, so some passes change
            // nothing.
            Shuffle(1000);
        }

        /// <summary>
        /// Shuffles the deck the desired number of times. Should be used only for a more dramatic effect, as 1000 times is enough for a good shuffle.
        /// </summary>
        /// <param name="times"></param>
        public void Shuffle(int times)
        {
            // A new Random per call, seeded from the clock, so calls made very close together can
            // produce the same swap sequence.
            Random r = new Random();
            Card temp;
            int flip1, flip2;

            for (int i = 0; i < times; i++)
            {
                // The upper bound is exclusive, so indexes run 0-23, matching the 24 cards
                // Initialize creates.
                flip1 = r.Next(0, 24);
                flip2 = r.Next(0, 24);

                temp = cards[flip1];
                cards[flip1] = cards[flip2];
                cards[flip2] = temp;
            }
        }

        /// <summary>
        /// Returns the top card on the deck and removes it from the deck contents.
        /// </summary>
        /// <returns></returns>
        public Card GetCard()
        {
            // An empty deck yields null instead of throwing, so callers must check the result.
            if (cards.Count == 0)
                return null;

            // Index 0 is the top of the deck; Draw paints it last so it shows above the rest.
            Card temp = cards[0];
            cards.Remove(temp);
            return temp;
        }

        /// <summary>
        /// Adds a card to the deck with specific postion and rotation applied.
        /// </summary>
        /// <param name="C"></param>
        public void AddCard(Card C)
        {
            // Returned cards go face-down to the bottom (end of the list) and snap to the deck's
            // position and rotation.
            C.Back();
            C.Position = deckPosition;
            C.CardRotation = deckRotation;

            cards.Add(C);
        }

        /// <summary>
        /// Updatesss the deck and animations. Each card is updated individually.
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            foreach (Card C in cards)
            {
                C.Update(gameTime);
            }
        }

        /// <summary>
        /// Draws the deck. Cards are drawn bottom to top.
        /// </summary>
        public void Draw()
        {
            // Drawn from the last index down to 0, so the top card (index 0) is painted over the
            // others.
            for (int i = cards.Count - 1; i >= 0; i--)
            {
                cards[i].Draw();
            }
        }


        /// <summary>
        /// Flips all the cards.
        /// </summary>
        public void FlipAll()
        {
            foreach (Card C in cards)
            {
                C.Flip();
            }
        }

        /// <summary>
        /// Sets all the cards to be face-up. Useless function unless for debugging.
        /// </summary>
        public void FrontAll()
        {
            foreach (Card C in cards)
            {
                C.Front();
            }
        }


        /// <summary>
        /// Sets all cards to face-down.
        /// </summary>
        public void BackAll()
        {
            foreach (Card C in cards)
            {
                C.Back();
            }
        }

        /// <summary>
        /// Performs a small animation, flipping the top card in the deck.
        /// </summary>
        public void FlipTop()
        {
            // Needs at least one card; the list indexer throws on an empty deck.
            cards[0].Flip();
        }

        /// <summary>
        /// Returns the top card in the deck.
        /// </summary>
        /// <returns></returns>
        public Card PeekTop()
        {
            // Same as FlipTop: needs a non-empty deck; the card stays in the deck.
            return cards[0];
        }


        /// <summary>
        /// Resets the cards' poss and rot to match the desk. This may be necessary if cards are added or the deck is moved without an animation.
        /// </summary>
        public void Reset()
        {
            // Use after changing cards directly, since only the Position and Rotation setters
            // resync them.
            SetCardsPos();
            SetCardsRot();
        }

        /// <summary>
        /// Sets the cards' posistions to match the deck.
        /// </summary>
        private void SetCardsPos()
        {
            foreach (Card C in cards)
            {
                C.Position = deckPosition;
            }
        }

        /// <summary>
        /// Sets the cards' rotations to match the deck.
        /// </summary>
        private void SetCardsRot()
        {
            foreach (Card C in cards)
            {
                C.CardRotation = deckRotation;
            }
        }
    }
}
