/*
 * Holds one seat's cards in Euchre and makes that seat's card decisions and on-screen layout.
 * Cards live in a five-slot array whose first numInHand entries are in use. AddCard appends,
 * GetCard removes a card and shifts the rest down, and Sort, GetCard and PickUp re-lay the cards
 * around handCenter through SetCardPositions. Bid, SelectTrump, PickUp and the lead and play
 * methods rank cards by Card.CardValue under trump, and HandValue sums those values to judge a
 * whole hand against Alone and Make scaled by the AI level. Update counts down a timed saying, and
 * Draw shows the picture, name, saying and cards.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Euchre
{
    class PlayerHand
    {
        public enum BidType { Human, Pass, OrderUp, Loner}
        public enum AIType { Human, Safe, Normal, Wild}
        public enum Orientation { Horizontal, Vertical}
        public const int Alone = 117;   // Estimate this hand has a 75% chance of winning 5 of 5.
        public const int Make = 85;     // Estimate this hand has a 58% chance of winning 3 of 5.

        // Member variables
        Card[] cards = new Card[5];
        /// <summary>
        /// Count of used slots in cards. Slots from numInHand upward are unused, and GetCard sets
        /// the freed last slot to null.
        /// </summary>
        int numInHand = 0;
        /// <summary>
        /// Index of the highlighted card. GetCard pulls it back to numInHand - 1, which becomes -1
        /// once the hand empties, and AddCard turns -1 back into 0.
        /// </summary>
        int selectedCard = 0;
        /// <summary>
        /// Per-card spacing indexed by (int)GameOptions.Size, with one entry for each of the three
        /// sizes the options menu cycles through. Horizontal spacing widens with size, while
        /// vertical spacing is 15 pixels for every size.
        /// </summary>
        static Vector2[] HorizOffsets = new Vector2[3] 
                        {   new Vector2(20, 0),
                            new Vector2(27, 0),
                            new Vector2(35, 0)};
        static Vector2[] VertOffsets = new Vector2[3] 
                        {   new Vector2(0, 15),
                            new Vector2(0, 15),
                            new Vector2(0, 15)};
        bool sittingOut = false;
        /// <summary>
        /// Starts at Wild. For the Human level, Bid returns Human and SelectTrump returns None.
        /// </summary>
        AIType AI = AIType.Wild;
        Orientation direction = Orientation.Horizontal;
        Vector2 handCenter;
        string name = "";
        bool drawSelected = false;
        Vector2 picPosition = Vector2.Zero;
        Texture2D gamerPic = null;
        string saying = "";
        bool displaySaying = false;
        /// <summary>
        /// Milliseconds left for the current saying. Update subtracts elapsed time and hides the
        /// saying once this reaches zero or below.
        /// </summary>
        int sayingTime = 0;
        SpriteFont fnt = null;
        /// <summary>
        /// A value of 0 draws the saying to the right of the picture; any other value right-aligns
        /// it to the left of the picture.
        /// </summary>
        int txtDirection = 0;

        public Card.CardSuit SelectedSuit
        {
            get { return cards[selectedCard].Suit; }
        }

        public int SelectedCard
        {
            get { return selectedCard; }
        }

        public int TextDirection
        {
            // C# remainder keeps the sign, so this stores 0 or 1 for non-negative input and -1 for
            // odd negative input, which Draw treats like 1.
            set { txtDirection = value % 2; }
        }

        public SpriteFont Font
        {
            set { fnt = value; }
        }

        // Properties
        public Vector2 PicturePosition
        {
            get { return picPosition; }
            set { picPosition = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int NumCards
        {
            get { return numInHand; }
        }

        public Vector2 HandPosition
        {
            get { return handCenter; }
            set { handCenter = value; }
        }

        public Vector2 NextCardPos
        {
            // Gives where the next dealt card would land, computed as if the hand were full (see
            // GetCardIndexPosition).
            get { return GetCardIndexPosition(numInHand); }
        }

        public bool SittingOut
        {
            get { return sittingOut; }
            set { sittingOut = value; }
        }

        public PlayerHand.Orientation Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        public bool DrawSelected
        {
            set { drawSelected = value; }
        }

        public PlayerHand.AIType PlayerAI
        {
            get { return AI; }
            set { AI = value; }
        }

        public bool SelectedIsLeft(Card.CardSuit trump)
        {
            // A CardValue of 31 is the value this class checks for the left bower, here and in
            // CanFollowSuit and PickUp.
            return (cards[selectedCard].CardValue(trump) == 31);
        }

        public bool CanFollowSuit(Card.CardSuit led, Card.CardSuit trump)
        {
            // A card of the led suit that scores 31 does not count toward that suit. Any card
            // scoring 31 does count when trump itself was led.
            for (int num = 0; num < numInHand; num++)
            {
                if (cards[num].Suit == led && cards[num].CardValue(trump) != 31)
                    return true;
                if (led == trump && cards[num].CardValue(trump) == 31)
                    return true;
            }
            return false;
        }

        public void LoadPic()
        {
            // Pictures are cached in PictureManager under the player's name. On a miss, the image
            // is loaded from "Pics/" plus that name and looked up again.
            gamerPic = Managers.PictureManager.GetPicture(name);
            if (gamerPic == null)
            {
                Managers.PictureManager.AddPicture("Pics/" + name, name);
                gamerPic = Managers.PictureManager.GetPicture(name);
            }
        }

        public void GrabPic()
        {
            gamerPic = Player.GamerPic;
        }

        public void Say(string SayWhat, int HowLong)
        {
            saying = SayWhat;
            sayingTime = HowLong;
            displaySaying = true;
        }

        public void SelectNext()
        {
            // Wraps from the last card to the first. numInHand must be above zero, since the
            // modulo divides by it.
            selectedCard = (selectedCard + 1) % numInHand;
        }

        public void SelectPrev()
        {
            selectedCard--;
            // Adds numInHand until the index is back in range, so stepping back from the first
            // card lands on the last.
            while (selectedCard < 0)
                selectedCard += numInHand;
        }

        public void Sort()
        {
            Card temp;
            // Pairwise exchange sort: each slot is compared with every later slot and swapped when
            // the later card belongs first. Cards are ordered by suit value, then by rank within a
            // suit. An Ace in the earlier slot is always swapped with a later card of the same
            // suit.
            for (int index = 0; index < numInHand; index++)
            {
                for (int index2 = index + 1; index2 < numInHand; index2++)
                {
                    bool swap = false;
                    if (cards[index].Suit > cards[index2].Suit)
                        swap = true;
                    if (cards[index].Suit == cards[index2].Suit)
                        if (cards[index].Rank == Card.CardRank.Ace)
                            swap = true;
                        else if (cards[index].Rank > cards[index2].Rank)
                            swap = true;
                    if (swap)
                    {
                        temp = cards[index];
                        cards[index] = cards[index2];
                        cards[index2] = temp;
                    }
                }
            }
            // Positions are reset after reordering so the drawn order matches the array.
            SetCardPositions();
        }

        public void Update(GameTime gameTime)
        {
            // For the human seat, name and picture are refreshed from Player whenever
            // Player.Changed is set.
            if (AI == AIType.Human && Player.Changed)
            {
                name = Player.Name;
                gamerPic = Player.GamerPic;
            }
            for (int index = 0; index < numInHand; index++)
                cards[index].Update(gameTime);
            if (displaySaying)
            {
                // ElapsedGameTime.Milliseconds is only the milliseconds component of the frame
                // time, which equals the whole frame length for frames under one second.
                sayingTime -= gameTime.ElapsedGameTime.Milliseconds;
                if (sayingTime <= 0)
                    displaySaying = false;
            }
        }

        public void Draw(bool isTurn)
        {
            Vector2 pos;

            // Use the picture position as the base position, then draw the picture.
            pos = picPosition;
            // With a picture, the name is centered under it, 2 pixels below its bottom edge.
            // Without one, the name is centered horizontally on picPosition. The name is black on
            // this seat's turn and yellow otherwise.
            if (gamerPic != null)
            {
                Managers.ScreenManager.spriteBatch.Draw(gamerPic, picPosition, Color.White);
                pos.X += gamerPic.Width / 2;
                pos.Y += gamerPic.Height + 2;
            }
            // Then use it to draw the gamertag centered under the picture.
            Vector2 size;
            size = fnt.MeasureString(name);
            pos.X -= size.X / 2;
            if (isTurn)
                Managers.ScreenManager.spriteBatch.DrawString(fnt, name, pos, Color.Black);
            else
                Managers.ScreenManager.spriteBatch.DrawString(fnt, name, pos, Color.Yellow);

            // If the player is speaking, draw what they are saying in red beside their picture.
            if (displaySaying)
            {
                if (txtDirection == 0)
                {
                    // The saying is centered vertically 16 pixels below picPosition. On the right
                    // it starts 34 pixels past picPosition.X; on the left, its measured width is
                    // subtracted so it ends 2 pixels before picPosition.X.
                    pos = picPosition + new Vector2(34, 16);
                    size = fnt.MeasureString(saying);
                    pos.Y -= size.Y / 2;
                }
                else
                {
                    pos = picPosition + new Vector2(-2, 16);
                    size = fnt.MeasureString(saying);
                    pos.Y -= size.Y / 2;
                    pos.X -= size.X;
                }
                Managers.ScreenManager.spriteBatch.DrawString(fnt, saying, pos, Color.Red);
            }
            
            // Last, draw the cards of the player's hand.
            // Only offset the selected card.
            for (int n = 0; n < numInHand; n++)
            {
                // The selected card is raised 15 pixels only for this draw and lowered again
                // straight after. Its stored position therefore stays where SetCardPositions put
                // it.
                Vector2 offset = new Vector2(0, -15);
                if (selectedCard == n && drawSelected)
                    cards[n].Position += offset;
                cards[n].Draw();
                if (selectedCard == n && drawSelected)
                    cards[selectedCard].Position -= offset;
            }
        }

        public bool AddCard(Card C)
        {
            // An emptied hand leaves selectedCard at -1 (see GetCard), so the first card added
            // restores a valid selection.
            if (selectedCard == -1)
                selectedCard = 0;
            // A full hand of five refuses the card and returns false. An accepted card is stored
            // but not positioned here.
            if (numInHand == 5)
                return false;                      
            cards[numInHand++] = C;
            return true;
        }

        public Card GetCard(int index)
        {
            // Removes the card at index and closes the gap by shifting later slots down and
            // nulling slot 4. An index at or past numInHand returns null with no change. Example:
            // taking index 1 from A, B, C leaves A, C with numInHand 2.
            if (index >= numInHand)
                return null;
            Card temp = cards[index];
            for (int num = index; num < 5; num++)
            {
                if (num == 4)
                    cards[num] = null;
                else
                    cards[num] = cards[num + 1];
            }
            numInHand--;
            SetCardPositions();
            // Keeps the selection on a real card. When the last card is taken, this yields -1.
            if (selectedCard > numInHand - 1)
                selectedCard = numInHand - 1;
            return temp;
        }

        public void Flip()
        {
            for (int n = 0; n < numInHand; n++)
                cards[n].Flip();
        }

        // Based on the hand value, which is taken as the best possible outcome
        // with this trump, determine what to do.
        public BidType Bid(Card.CardSuit Trump)
        {
            int ownValue;
            // HandValue is the sum of CardValue under this trump. Normal goes alone at 117 and
            // orders up at 85, Safe at 132 and 100, and Wild at 102 and 70. Any other level,
            // including Human, returns Human.
            ownValue = HandValue(Trump);
            switch (AI)
            {
                // Normal AI playes with a good chance at winning.
                case AIType.Normal:
                    if (ownValue >= PlayerHand.Alone)       // 0.75 * 5/5 = 0.75
                        return BidType.Loner;
                    if (ownValue >= PlayerHand.Make)        // 0.58 * 3/5 = 0.34
                        return BidType.OrderUp;
                    return BidType.Pass;
                // Safe AI will only call for a strong hand.
                case AIType.Safe:
                    if (ownValue >= PlayerHand.Alone + 15)  // 0.91 * 5/5 = 0.91
                        return BidType.Loner;
                    if (ownValue >= PlayerHand.Make + 15)   // 0.76 * 4/5 = 0.60
                        return BidType.OrderUp;
                    return BidType.Pass;

                // Wild AI will take a chance at making.
                case AIType.Wild:
                    if (ownValue >= PlayerHand.Alone - 15)  // 0.45 * 4/5 = 0.36
                        return BidType.Loner;
                    if (ownValue >= PlayerHand.Make - 15)   // 0.34 * 3/5 = 0.20
                        return BidType.OrderUp;
                    return BidType.Pass;

                default:
                    return BidType.Human;
            }
        }

        // Try all other suits except the one that is being bid on.
        // If they want to make that one, it will already be known.
        public Card.CardSuit SelectTrump(Card.CardSuit NotTrump)
        {
            // Starting below zero lets any suit valued 0 or more be chosen. Suits run Clubs to
            // Spades, skipping NotTrump, and the strict comparison keeps the earlier suit on equal
            // values.
            int ownValue = -5;
            Card.CardSuit bestSuit = Card.CardSuit.None;

            for (Card.CardSuit loop = Card.CardSuit.Clubs; loop <= Card.CardSuit.Spades; loop++)
            {
                if (loop == NotTrump)
                    continue;
                if (HandValue(loop) > ownValue)
                {
                    ownValue = HandValue(loop);
                    bestSuit = loop;
                }
            }
            // Compare the hand's value to the best made so far.
            // Don't order up unless it makes it.
            switch (AI)
            {
                // The best suit is named only if its value reaches this level's order-up threshold
                // (85, 100 or 70). Otherwise, and for Human in every case, None is returned.
                case AIType.Normal:
                    // There is no alone bid here.
                    if (ownValue >= PlayerHand.Make)
                        return bestSuit;        
                    break;
                case AIType.Safe:
                    // There is no alone bid here.
                    if (ownValue >= PlayerHand.Make + 15)
                        return bestSuit;        
                    break;
                case AIType.Wild:
                    // There is no alone bid here.
                    if (ownValue >= PlayerHand.Make - 15)
                        return bestSuit;        
                    break;
            }
            return Card.CardSuit.None;
        }

        /// <summary>
        /// Runs the same search as SelectTrump with no threshold, so it returns the highest-valued
        /// suit other than NotTrump whatever that value is.
        /// </summary>
        public Card.CardSuit ForceSelect(Card.CardSuit NotTrump)
        {
            int ownValue = -5;
            Card.CardSuit bestSuit = Card.CardSuit.None;

            for (Card.CardSuit loop = Card.CardSuit.Clubs; loop <= Card.CardSuit.Spades; loop++)
            {
                if (loop == NotTrump)
                    continue;
                if (HandValue(loop) > ownValue)
                {
                    ownValue = HandValue(loop);
                    bestSuit = loop;
                }
            }
            return bestSuit;
        }

        public void ReturnAll(EuchreDeck D)
        {
            // Each GetCard(0) shifts the rest down, so repeatedly taking slot 0 empties the hand
            // and leaves selectedCard at -1.
            while (numInHand > 0)
                D.AddCard(GetCard(0));
        }

        public Card PickUp(Card C)
        {
            int[] suits = new int[5];
            Card.CardSuit leastUsed;
            Card toSwitch;
            int lowest, index = -1;

            // Count the cards held in each suit.
            for (leastUsed = Card.CardSuit.Clubs; leastUsed <= Card.CardSuit.Spades; leastUsed++)
                suits[(int)leastUsed] = 0;
            // The card scoring 31 under the turned-up suit is counted under GetBowerSuit of its
            // printed suit instead of the printed suit.
            for (int n = 0; n < numInHand; n++)
                if (cards[n].CardValue(C.Suit) == 31)
                    suits[(int)C.GetBowerSuit(cards[n].Suit)]++;
                else
                    suits[(int)cards[n].Suit]++;

            // Picks the suit with the fewest cards among indices 1 to 4, ignoring empty suits and
            // the turned-up card's suit. Ties keep the first suit found.
            lowest = 10;
            leastUsed = Card.CardSuit.None;
            // Find the least used suit that isn't trump 
            // (can't pick anything up but trump).
            for (int n = 1; n <= 4; n++)
                if (suits[n] < lowest && suits[n] > 0 && n != (int)C.Suit)
                {
                    lowest = suits[n];
                    leastUsed = (Card.CardSuit)n;
                }

            // The discard is the lowest-valued card of that suit; when no suit qualified, nothing
            // matches and slot 0 is replaced. Example: with clubs turned up, holding one heart,
            // two spades and two clubs, the heart is discarded.
            toSwitch = null;
            lowest = 100;
            // Find the lowest card of this suit.
            for (int n = 0; n < numInHand; n++)
                if (cards[n].Suit == leastUsed && cards[n].CardValue(C.Suit) < lowest)
                {
                    lowest = cards[n].CardValue(C.Suit);
                    toSwitch = cards[n];
                    index = n;
                }
            if (index < 0)
            {
                index = 0;
                toSwitch = cards[0];
            }
            // The turned-up card takes the discard's slot, both cards are set face down with Back,
            // the hand is re-laid, and the discard is handed back to the caller.
            cards[index] = C;
            C.Back();
            toSwitch.Back();
            SetCardPositions();
            return toSwitch;
        }

        public Card LeadCard(Card.CardSuit trump)
        {
            // Leads the card with the highest CardValue under trump; on equal values the first one
            // found is kept.
            int highest = 0;
            int index = -1;
            for (int n = 0; n < numInHand; n++)
                if (cards[n].CardValue(trump) > highest)
                {
                    highest = cards[n].CardValue(trump);
                    index = n;
                }
            return GetCard(index);
        }

        public Card LeadCardNotMake(Card.CardSuit trump)
        {
            // Leads the highest card scoring under 12. If every card scores 12 or more, it falls
            // back to LeadCard.
            int highest = 0;
            int index = -1;
            for (int n = 0; n < numInHand; n++)
                if (cards[n].CardValue(trump) < 12 && cards[n].CardValue(trump) > highest)
                {
                    highest = cards[n].CardValue(trump);
                    index = n;
                }
            if (index == -1)
                return LeadCard(trump);
            return GetCard(index);
        }

        /// <summary>
        /// Picks a card for seat Me in trick T. The first loop gathers the cards that follow the
        /// led suit, counting them in win and tracking the highest and lowest. If any follow, it
        /// plays high when that beats the current winner and low otherwise, or low when the partner
        /// at (Me + 2) % 4 is winning. With none, the second switch decides. When CardsPlayed is 0
        /// or above 3, neither switch returns, and the first card is played.
        /// </summary>
        public Card PlayCard(Trick T, int Me)
        {
            Card.CardSuit trump = T.Trump;
            Card.CardSuit led = T.Led;
            Card highest = null;
            int highValue = 0;
            int lowValue = 100;
            int highIndex = -1;
            int lowIndex = -1;
            int win = 0;

            // Find the lowest and highest values that follow suit if any.
            for (int n = 0; n < numInHand; n++)
            {
                // Consider the trump the trump suit.
                if (trump == led)
                {
                    // Check for a left bower in the hand.
                    if (cards[n].Rank == Card.CardRank.Jack && cards[n].Suit == cards[n].GetBowerSuit(trump))
                    {
                        // When trump is led, a jack whose suit equals GetBowerSuit(trump) counts
                        // as following, tallied with the trump-suit cards below.
                        win++;
                        if (cards[n].CardValue(trump) > highValue)
                        {
                            highest = cards[n];
                            highValue = cards[n].CardValue(trump);
                            highIndex = n;
                        }
                        if (cards[n].CardValue(trump) < lowValue)
                        {
                            lowValue = cards[n].CardValue(trump);
                            lowIndex = n;
                        }
                    }
                    else if (cards[n].Suit == trump)
                    {
                        win++;
                        if (cards[n].CardValue(trump) > highValue)
                        {
                            highest = cards[n];
                            highValue = cards[n].CardValue(trump);
                            highIndex = n;
                        }
                        if (cards[n].CardValue(trump) < lowValue)
                        {
                            lowValue = cards[n].CardValue(trump);
                            lowIndex = n;
                        }
                    }
                }
                // Plain follow suit.
                else
                {
                    // For any other led suit, a jack of that suit is left out when the led suit is
                    // GetBowerSuit(trump), so it does not count as following.
                    if (cards[n].Suit == led)
                        if (led != cards[n].GetBowerSuit(trump) || cards[n].Rank != Card.CardRank.Jack)
                        {
                            win++;
                            if (cards[n].CardValue(trump) > highValue)
                            {
                                highest = cards[n];
                                highValue = cards[n].CardValue(trump);
                                highIndex = n;
                            }
                            if (cards[n].CardValue(trump) < lowValue)
                            {
                                lowValue = cards[n].CardValue(trump);
                                lowIndex = n;
                            }
                        }
                }
            }
            // If it can win, play the highest to play there, or the lowest card, if not playing there.
            if (win > 0)
            {                       
                switch (T.CardsPlayed)
                {
                    // I'm the second to play, and I can follow, so play the highest unless it can't win.
                    case 1:
                        // The comparison is strict, so the highest following card is played when
                        // it equals or beats the winning card. Example: against a winning 20, a
                        // highest of 15 sends the lowest following card instead.
                        if (T.CardAtIndex(T.WinningIndex()).CardValue(trump) > highest.CardValue(trump))
                            return GetCard(lowIndex);
                        return GetCard(highIndex);
                    // I'm the third player, and I can win, but depends on who's winning.
                    case 2:
                        // The partner sits two seats away; with Me = 3 the partner is seat 1, and
                        // if that seat is winning, the lowest following card is played.
                        if (T.WinningIndex() == (Me + 2) % 4)
                            // If my partner's winning, I should play my lowest.
                            return GetCard(lowIndex);
                        if (T.CardAtIndex(T.WinningIndex()).CardValue(trump) > highest.CardValue(trump))
                            // If someone else is winning and my highest can't beat them, play my lowest.
                            return GetCard(lowIndex);
                        return GetCard(highIndex);    // This will beat their card.
                    // I'm the last player, and I can win, but depends on who's winning.
                    case 3:
                        if (T.WinningIndex() == (Me + 2) % 4)
                            // If my partner's winning, I should play my lowest.
                            return GetCard(lowIndex);
                        if (T.CardAtIndex(T.WinningIndex()).CardValue(trump) > highest.CardValue(trump))
                            // If someone else is winning and my highest can't beat them, play my lowest.
                            return GetCard(lowIndex);
                        return GetCard(highIndex);    // This will beat their card.
                    }
            }
            switch (T.CardsPlayed)
            {
                // The trick is led, so play the lowest card higher than a jack I can.
                case 1:
                    // Find a value that is higher than a Jack, since I can't win.
                    for (int n = 0; n < numInHand; n++)
                    {
                        // Nothing followed, so lowValue is still 100 from the start. That lets the
                        // fallback loop below find the lowest card overall when no card scores 12
                        // or more.
                        if (cards[n].CardValue(trump) >= 12)
                        {
                            win++;
                            if (cards[n].CardValue(trump) > highValue)
                            {
                                highest = cards[n];
                                highValue = cards[n].CardValue(trump);
                                highIndex = n;
                            }
                            if (cards[n].CardValue(trump) < lowValue)
                            {
                                lowValue = cards[n].CardValue(trump);
                                lowIndex = n;
                            }
                        }
                    }
                    // If there was one higher than a jack, play it.
                    if (win > 0)
                        return GetCard(lowIndex);
                    // Otherwise play lowest value overall.
                    for (int n = 0; n < numInHand; n++)
                        if (cards[n].CardValue(trump) < lowValue)
                        {
                            lowValue = cards[n].CardValue(trump);
                            lowIndex = n;
                        }
                    return GetCard(lowIndex);
                case 2:
                    // If my partner is winning, I should play my lowest value card.
                    if (T.WinningIndex() == (Me + 2) % 4)
                    {
                        // Reset so the search for the lowest card covers every card in hand.
                        lowValue = 500;
                        for (int n = 0; n < numInHand; n++)
                            if (cards[n].CardValue(trump) < lowValue)
                            {
                                lowValue = cards[n].CardValue(trump);
                                lowIndex = n;
                            }
                        return GetCard(lowIndex);
                    }
                    for (int n = 0; n < numInHand; n++)
                    {
                        // Trump here means the trump suit plus the jack whose suit is
                        // GetBowerSuit(trump). With no trump to play, the lowest card overall is
                        // played.
                        if (cards[n].Suit == trump || cards[n].Rank == Card.CardRank.Jack && cards[n].Suit == cards[n].GetBowerSuit(trump))
                        {
                            win++;
                            if (cards[n].CardValue(trump) > highValue)
                            {
                                highest = cards[n];
                                highValue = cards[n].CardValue(trump);
                                highIndex = n;
                            }
                            if (cards[n].CardValue(trump) < lowValue)
                            {
                                lowValue = cards[n].CardValue(trump);
                                lowIndex = n;
                            }
                        }
                    }
                    // If there are some trump cards, play the lowest trump card.
                    if (win > 0)
                        return GetCard(lowIndex);
                    // Otherwise, play the lowest card.
                    for (int n = 0; n < numInHand; n++)
                        if (cards[n].CardValue(trump) < lowValue)
                        {
                            lowValue = cards[n].CardValue(trump);
                            lowIndex = n;
                        }
                    return GetCard(lowIndex);
                case 3:
                    // If my partner is winning, I should play my lowest value card.
                    if (T.WinningIndex() == (Me + 2) % 4)
                    {
                        for (int n = 0; n < numInHand; n++)
                            if (cards[n].CardValue(trump) < lowValue)
                            {
                                lowValue = cards[n].CardValue(trump);
                                lowIndex = n;
                            }
                        return GetCard(lowIndex);
                    }
                    for (int n = 0; n < numInHand; n++)
                    {
                        if (cards[n].Suit == trump || cards[n].Rank == Card.CardRank.Jack && cards[n].Suit == cards[n].GetBowerSuit(trump))
                        {
                            win++;
                            if (cards[n].CardValue(trump) > highValue)
                            {
                                highest = cards[n];
                                highValue = cards[n].CardValue(trump);
                                highIndex = n;
                            }
                            if (cards[n].CardValue(trump) < lowValue)
                            {
                                lowValue = cards[n].CardValue(trump);
                                lowIndex = n;
                            }
                        }
                    }
                    // If there are trump cards, play the lowest.
                    if (win > 0)
                        return GetCard(lowIndex);
                    // otherwise, play the lowest card.
                    for (int n = 0; n < numInHand; n++)
                        if (cards[n].CardValue(trump) < lowValue)
                        {
                            lowValue = cards[n].CardValue(trump);
                            lowIndex = n;
                        }
                    return GetCard(lowIndex);
            }
            // For good measure, and for the compiler, if all else fails, play the first card.
            return GetCard(0);
        }

        // Private methods
        private void SetCardPositions()
        {
            Vector2 offset;

            // Cards are spread along the offset, centered on handCenter, with rotation reset to 0.
            // Example: horizontal at size 0, (20, 0), with five cards starts at handCenter minus
            // (50, 0), giving x offsets -50, -30, -10, 10 and 30.
            offset = Vector2.Zero;
            switch (direction)
            {
                case Orientation.Horizontal:
                    offset = HorizOffsets[(int)GameOptions.Size];
                    break;
                case Orientation.Vertical:
                    offset = VertOffsets[(int)GameOptions.Size];
                    break;
            }

            Vector2 handStart;
            handStart = handCenter;
            handStart -= (offset * numInHand) / 2;
            for (int n = 0; n < numInHand; n++)
            {
                cards[n].Position = handStart + (offset * n);
                cards[n].CardRotation = 0;
            }
        }

        private Vector2 GetCardIndexPosition(int index)
        {
            Vector2 offset;

            offset = Vector2.Zero;
            switch (direction)
            {
                case Orientation.Horizontal:
                    offset = HorizOffsets[(int)GameOptions.Size];
                    break;
                case Orientation.Vertical:
                    offset = VertOffsets[(int)GameOptions.Size];
                    break;
            }

            // Uses 2.5 offsets, half a full hand, instead of numInHand / 2. Example: horizontal at
            // size 0, index 4 gives handCenter plus (30, 0), the spot SetCardPositions gives the
            // fifth card of a full hand.
            Vector2 handStart;
            handStart = handCenter;
            handStart -= offset * 2.5f;     // We know we're getting one, this is where it would go.
            return handStart + (offset * index);
        }

        private int HandValue(Card.CardSuit Trump)
        {
            // Adds CardValue under the given trump for each held card; Bid, SelectTrump and
            // ForceSelect compare this total.
            int ownValue = 0;
            for (int n = 0; n < numInHand; n++)
                ownValue += cards[n].CardValue(Trump);
            return ownValue;
        }
    }
}
