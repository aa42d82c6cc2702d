/*
 * Runs a four-seat Euchre table, with seat 0 at the bottom and partners sharing seat % 2 as their
 * team number. Initialize must run first: it lays out positions from the title safe area, loads
 * fonts and pictures, builds the four hands and the score cards, and registers the pause menu.
 * Update advances a two-level state machine once per frame, with gameState naming the phase of a
 * hand and secondState the step within it. millisecondsPassed is one shared timer that the waiting
 * steps read and reset. Phases hand over through shared fields such as dealer, currPlayer, leader,
 * maker, callingTeam, trump and the trick and score counts, and Draw reads those fields to render
 * the table.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Managers;
using Microsoft.Xna.Framework.GamerServices;

namespace Euchre
{
    /// <summary>
    /// Keeps the whole table's state in instance fields; each phase of Update leaves behind the
    /// fields that the next phase reads.
    /// </summary>
    class GameScreen : Screen
    {
        /// <summary>
        /// Name pools for computer seats. Initialize marks each drawn index as taken, so no two
        /// computer seats share a name within one screen.
        /// </summary>
        string[] MaleNames = { "Peter", "Jason", "Alan", "John" };
        string[] FemaleNames = { "Denise", "Keisha", "Liz", "Beth" };

        /// <summary>
        /// Pause menu shown when Start is pressed; Initialize sets its PreviousScreen to this
        /// screen and adds it to the screen manager once.
        /// </summary>
        InGameMenu menu = new InGameMenu();
        /// <summary>
        /// The deck doubles as the discard pile: traded-in cards, finished tricks and the hands of
        /// seats that sit out are added back to it, and Dealing's Setup shuffles it before each new
        /// deal.
        /// </summary>
        EuchreDeck deck = new EuchreDeck();

        SpriteFont TitleFnt;
        SpriteFont TextFnt;

        /// <summary>
        /// Cards on the table for the current trick, stored by seat index; WinningIndex returns the
        /// winning seat, which then leads the next trick.
        /// </summary>
        Trick trick = new Trick();

        /// <summary>
        /// Outer phase of a hand; Dealing is the first enum member, so a new screen starts there.
        /// </summary>
        State gameState;
        /// <summary>
        /// Step within the current phase, where the same member serves every phase: Setup prepares
        /// a phase, None starts a turn, and Waiting and WaitingTwo are timed pauses. A new screen
        /// starts at None, so its first deal skips Dealing's Setup and uses the shuffle done in
        /// Initialize.
        /// </summary>
        SecondState secondState;

        /// <summary>
        /// Indexed by seat: 0 bottom, 1 left, 2 top, 3 right, so a seat's partner is (seat + 2) %
        /// 4.
        /// </summary>
        PlayerHand[] hands = new PlayerHand[4];

        /// <summary>
        /// Milliseconds since the last reset. Timed steps compare it with a threshold and set it to
        /// 0 when they move on, except the sit-out path in Playing, which sets it to 2000 so the
        /// next 1500 ms check passes on the following frame.
        /// </summary>
        float millisecondsPassed;

        /// <summary>
        /// Deck rotation per dealer seat, stepping by 90 so the deck turns with whichever seat
        /// deals.
        /// </summary>
        int[] deckRot = new int[4];

        /// <summary>
        /// Seat whose turn it is; Draw tells each hand whether it is this seat.
        /// </summary>
        int currPlayer;
        /// <summary>
        /// Seat of the dealer; bidding and play start at (dealer + 1) % 4, and the deal moves one
        /// seat on after every hand, thrown-in hands included.
        /// </summary>
        int dealer;
        /// <summary>
        /// Seat leading the current trick, set when play starts and then to each trick's winner.
        /// </summary>
        int leader;
        /// <summary>
        /// Team that made trump, 0 or 1, set as currPlayer % 2 at the moment trump is made.
        /// </summary>
        int callingTeam;

        /// <summary>
        /// Tricks won by each team in the current hand, reset when bidding begins; Scoring compares
        /// the calling team's count with 3 and 5.
        /// </summary>
        int[] numTricks = new int[2];
        /// <summary>
        /// Game points per team; a game ends once either team reaches 10, and both are then reset
        /// to 0.
        /// </summary>
        int[] scores = new int[2];

        /// <summary>
        /// Seat that made trump, -1 until the first call; Scoring uses it only to credit statistics
        /// to seat 0.
        /// </summary>
        int maker = -1;

        bool pass;
        bool order;
        /// <summary>
        /// Set when the maker plays without a partner; Scoring reads it to pick the lone point
        /// values.
        /// </summary>
        bool alone;
        /// <summary>
        /// Set once trump is made; Draw shows the trump suit and the caller's name only while it is
        /// true.
        /// </summary>
        bool called;
        /// <summary>
        /// When true, Draw shows the four button prompts using controlLabels; every step that sets
        /// it to true also assigns controlLabels in the same step.
        /// </summary>
        bool drawControls;

        /// <summary>
        /// Suit made trump for the current hand; Card.CardSuit.None while no suit has been made.
        /// </summary>
        Card.CardSuit trump;

        /// <summary>
        /// Anchor of the trump indicator near the bottom-right of the safe area; the suit picture
        /// and the caller's name are placed relative to it.
        /// </summary>
        Vector2 trumpPos;
        /// <summary>
        /// One corner of the safe area for the deck per dealer seat, set in Initialize.
        /// </summary>
        Vector2[] deckPos = new Vector2[4];
        Vector2[] handPos = new Vector2[4];
        /// <summary>
        /// Picture position per seat, offset from its hand toward the table centre.
        /// </summary>
        Vector2[] handPicPos = new Vector2[4];
        /// <summary>
        /// Button icon positions around a shared centre, in the order A, B, X, Y.
        /// </summary>
        Vector2[] controlPos = new Vector2[4];

        /// <summary>
        /// Name of the player who made trump, drawn above the trump indicator.
        /// </summary>
        string caller = "";

        /// <summary>
        /// The label set shown now; entry i labels controlImages[i], so every set needs exactly
        /// four entries, and an empty string leaves that button without a label.
        /// </summary>
        string[] controlLabels;
        /// <summary>
        /// Label sets in button order A, B, X, Y; each names the buttons its step of Update reacts
        /// to, and the X entry is empty in every set.
        /// </summary>
        string[] bidLabels = { "Pass", "Pick it up", "", "I'm going alone" };
        string[] pickUpLabels = { "Select Card", "", "", "Sort" };
        string[] trumpSelectLabels = { "Pass", "Call Trump", "", "Call it alone" };
        string[] leadLabels = { "Lead", "", "", "" };
        string[] playLabels = { "Play", "", "", "" };
        string[] endLabels = { "Play Again", "Menu", "", "" };

        /// <summary>
        /// Button icons in order A, B, X, Y, loaded in Initialize; this order fixes which label
        /// index belongs to which button.
        /// </summary>
        Texture2D[] controlImages = new Texture2D[4];

        /// <summary>
        /// Score cards per team: index 0 is a Six that stays put and index 1 a Four that moves to
        /// show the score; team 0 uses Clubs and team 1 Hearts.
        /// </summary>
        Card[,] scoreCards = new Card[2, 2];

        /// <summary>
        /// Offset of the Four for each score from 0 to 10, one row per team; Initialize adds a
        /// per-team start point, so afterwards the table holds screen positions. Team 0's offsets
        /// run downward and team 1's leftward; for example team 0 at 3 points sits at (10, 35) from
        /// its start.
        /// </summary>
        Vector2[,] scoreCardPos =
        {
            { new Vector2(0, 0), new Vector2(10, 10), new Vector2(0, 25), new Vector2(10, 35),
              new Vector2(0, 0), new Vector2(10, 10), new Vector2(0, 25), new Vector2(10, 40),
              new Vector2(0, 55), new Vector2(10, 70), new Vector2(0, 90) },
            { new Vector2(0, 0), new Vector2(-10, 10), new Vector2(-25, 0), new Vector2(-35, 10),
              new Vector2(0, 0), new Vector2(-10, 10), new Vector2(-25, 0), new Vector2(-40, 10),
              new Vector2(-55, 0), new Vector2(-70, 10), new Vector2(-90, 0) }
        };

        /// <summary>
        /// Rotation of the Four for each score, matched to scoreCardPos by index; every team 1
        /// value is team 0's plus 90, turning that team's cards sideways.
        /// </summary>
        int[,] scoreCardRot =
        {
            { 0, 45, 0, 45, 0, 45, 0, 45, 0, 45, 0 },
            { 90, 135, 90, 135, 90, 135, 90, 135, 90, 135, 90 }
        };

        enum State { Dealing, Bidding, TrumpSelection, PlayerPickUp, PlayerTrumpSelect, Playing, Scoring, GameEnd }
        enum SecondState { None, Waiting, WaitingTwo, PlayerSelecting,
                            Leading, PlayerLeading, Playing, Setup }

        /// <summary>
        /// Must run once before Update or Draw. It adds the start points to scoreCardPos in place,
        /// so a second call would shift the score slots again.
        /// </summary>
        public void Initialize()
        {
            Guide.SimulateTrialMode = true;

            // Random.Next's upper bound is exclusive, so the first dealer is seat 0 to 3.
            // currPlayer starts at the dealer because Dealing's None step moves one seat before it
            // deals, so the first cards go to the seat after the dealer.
            dealer = new Random().Next(0, 4);
            currPlayer = dealer;

            menu.TitleFontName = "Fonts/Cretino24";
            menu.ItemFontName = "Fonts/Cretino24";
            menu.Title = "";
            menu.TitleColor = Color.White;
            menu.SelectColor1 = Color.LightBlue;
            menu.SelectColor2 = Color.Red;
            menu.NonSelectColor = Color.Yellow;
            menu.SetUpItems();
            menu.PreviousScreen = this;

            ScreenManager.AddScreen(menu);

            // Taken flags for the name pools, one per index of MaleNames and FemaleNames.
            bool[] maleTaken = { false, false, false, false };
            bool[] femaleTaken = { false, false, false, false };

            Random rand = new Random();

            // Seat, deck, trump and control positions all derive from the viewport's title safe
            // area, apart from the fixed 640 and 360 coordinates used for the hands.
            Rectangle safeArea = ScreenManager.graphManager.Viewport.TitleSafeArea;
            trumpPos = new Vector2(safeArea.Right - 230, safeArea.Bottom - 130);

            // Seat 0 at the bottom, 2 at the top, 1 at the left and 3 at the right.
            handPos[0] = new Vector2(640, safeArea.Bottom - 20);
            handPos[2] = new Vector2(640, safeArea.Top + 10);
            handPos[1] = new Vector2(safeArea.Left + 50, 360);
            handPos[3] = new Vector2(safeArea.Right - 50, 360);

            // Each picture is shifted from its hand toward the table centre: up for seat 0, right
            // for seat 1, down for seat 2 and left for seat 3.
            handPicPos[0] = handPos[0] + new Vector2(0, -110);
            handPicPos[1] = handPos[1] + new Vector2(70, 0);
            handPicPos[2] = handPos[2] + new Vector2(0, 65);
            handPicPos[3] = handPos[3] + new Vector2(-130, 0);

            // Deck corners: bottom-left for seat 0, top-left for 1, top-right for 2 and
            // bottom-right for 3.
            deckPos[0] = new Vector2(safeArea.Left + 50, safeArea.Bottom - 63);
            deckPos[1] = new Vector2(safeArea.Left + 63, safeArea.Top + 50);
            deckPos[2] = new Vector2(safeArea.Right - 50, safeArea.Top + 63);
            deckPos[3] = new Vector2(safeArea.Right - 63, safeArea.Bottom - 50);

            deckRot[0] = 0;
            deckRot[1] = 90;
            deckRot[2] = 180;
            deckRot[3] = 270;

            controlImages[0] = PictureManager.GetPicture("A");
            controlImages[1] = PictureManager.GetPicture("B");
            controlImages[2] = PictureManager.GetPicture("X");
            controlImages[3] = PictureManager.GetPicture("Y");

            // The icons form a diamond 30 units around this point: A below, B right, X left and Y
            // above. Draw places each label on the far side of its icon.
            Vector2 controlWriteStart = new Vector2(safeArea.Left + 250, safeArea.Bottom - 130);

            controlPos[0] = controlWriteStart + new Vector2(0, 30);
            controlPos[1] = controlWriteStart + new Vector2(30, 0);
            controlPos[2] = controlWriteStart + new Vector2(-30, 0);
            controlPos[3] = controlWriteStart + new Vector2(0, -30);
            
            // TitleFnt draws the centred title; TextFnt serves the hands, the caller's name and
            // the button labels.
            TitleFnt = ScreenManager.game.Content.Load<SpriteFont>("Fonts/Cretino72");
            TextFnt = ScreenManager.game.Content.Load<SpriteFont>("Fonts/Cretino24");

            // The deck starts at the first dealer's corner and rotation.
            deck.Position = deckPos[currPlayer];
            deck.Rotation = deckRot[currPlayer];

            // The deck loads its card content from the content manager before the first shuffle.
            deck.Initialize(ScreenManager.game.Content);
            deck.Shuffle();

            //LOAD HANDS!

            for (int i = 0; i < 4; ++i)
            {
                hands[i] = new PlayerHand();

                hands[i].HandPosition = handPos[i];
                // Orientation is cast from i % 2, so seats 0 and 2 share the first orientation
                // value and seats 1 and 3 the second; only seat 3 gets TextDirection 1.
                hands[i].Direction = (PlayerHand.Orientation)(i % 2);
                hands[i].Font = TextFnt;
                hands[i].PicturePosition = handPicPos[i];
                // Each seat's AI type comes from GameOptions; a Human seat takes the player's own
                // name and picture, and every other seat draws a name from the pools.
                hands[i].PlayerAI = GameOptions.AIType(i);

                if (i == 3)
                    hands[i].TextDirection = 1;

                if (hands[i].PlayerAI != PlayerHand.AIType.Human)
                {
                    bool valid = false;

                    // Rejection sampling: pick a pool, then an index, and retry while that name is
                    // taken. At most three of the eight names are taken when the last seat draws,
                    // so at least five remain free on every draw.
                    while (!valid)
                    {
                        switch (rand.Next(0, 2))
                        {
                            case 0:
                                int index = rand.Next(0, 4);
                                if (!maleTaken[index])
                                {
                                    valid = true;
                                    hands[i].Name = MaleNames[index];
                                    hands[i].LoadPic();

                                    maleTaken[index] = true;
                                }
                                break;
                            case 1:
                                index = rand.Next(0, 4);

                                if (!femaleTaken[index])
                                {
                                    valid = true;
                                    hands[i].Name = FemaleNames[index];
                                    hands[i].LoadPic();

                                    femaleTaken[index] = true;
                                }
                                break;
                        }
                    }
                }

                else
                {
                    hands[i].Name = Player.Name;
                    hands[i].GrabPic();
                }
            }
            // Team 0's slots start near the bottom-left of the safe area and team 1's near the
            // top-left.
            Vector2 scoreCardStart = new Vector2(safeArea.Left + 150, safeArea.Bottom - 100);
            for (int j = 0; j < 11; ++j)
                scoreCardPos[0, j] += scoreCardStart;

            scoreCardStart = new Vector2(safeArea.Left + 100, safeArea.Top + 150);
            for (int j = 0; j < 11; ++j)
                scoreCardPos[1, j] += scoreCardStart;

            // Score cards are built directly with the Classic deck face rather than dealt: each
            // team gets a Six at index 0 and a Four at index 1.
            for (int i = 0; i < 2; ++i)
                for (int j = 0; j < 2; ++j)
                {
                    scoreCards[i, j] = new Card();
                    scoreCards[i, j].DeckName = "Classic";

                    if (i == 0)
                        scoreCards[i, j].Suit = Card.CardSuit.Clubs;
                    else
                        scoreCards[i, j].Suit = Card.CardSuit.Hearts;

                    if (j == 0)
                        scoreCards[i, j].Rank = Card.CardRank.Six;
                    else
                        scoreCards[i, j].Rank = Card.CardRank.Four;
                }

            // Both cards of each team start at the score-0 position and rotation; UpdateScoreCards
            // later moves only the Four.
            for (int i = 0; i < 2; ++i)
                for(int j = 0; j < 2; ++j)
                {
                    scoreCards[i, j].Position = scoreCardPos[i, 0];
                    scoreCards[i, j].CardRotation = scoreCardRot[i, 0];
                }
        }

        /// <summary>
        /// Runs one step of the current phase per frame, then advances animations. Several branches
        /// return right after a transition, which skips the animation updates at the bottom for
        /// that frame.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // While this screen is inactive nothing advances, not even the timer, because the
            // timer is added below this check.
            if (!IsActive)
                return;

            Player.Update();

            // ElapsedGameTime.Milliseconds is the millisecond part of the frame time; adding it
            // each active frame makes every wait count only time spent on this screen.
            millisecondsPassed += gameTime.ElapsedGameTime.Milliseconds;

            // Start hands control to the menu: this screen goes inactive and the menu is shown and
            // activated. The return keeps the state machine frozen until IsActive is set true
            // again.
            if (ScreenManager.inputManager.GPPressed(Buttons.Start))
            {
                IsActive = false;
                menu.IsActive = true;
                menu.DrawScreen = true;
                return;
            }

            switch (gameState)
            {
                // Dealing runs two passes of packets: on its first visit each seat gets 1 to 4
                // cards, on its second it is topped up to five, with a 500 ms pause between seats.
                case State.Dealing:
                    {
                        hands[0].DrawSelected = false;
                        switch (secondState)
                        {
                            // Example: a seat given 3 cards on the first pass gets 2 on the
                            // second. Dealing stops when the seat about to be served already holds
                            // five; seats are served in order, so by then all four hold five
                            // cards.
                            case SecondState.None:
                                // Clearing called hides the trump indicator during the deal.
                                called = false;
                                currPlayer = (currPlayer + 1) % 4;

                                if (hands[currPlayer].NumCards == 5)
                                {
                                    millisecondsPassed = 0;
                                    secondState = SecondState.Waiting;
                                    break;
                                }

                                int numCardsToDeal;

                                if (hands[currPlayer].NumCards == 0)
                                {
                                    Random rand = new Random();
                                    // Next's upper bound is exclusive, so a first packet is 1 to 4
                                    // cards and never all five.
                                    numCardsToDeal = rand.Next(1, 5);
                                }
                                else
                                    numCardsToDeal = 5 - hands[currPlayer].NumCards;

                                for (int i = 0; i < numCardsToDeal; ++i)
                                {
                                    Card nextCard = deck.GetCard();

                                    // The destination is read from NextCardPos before AddCard puts
                                    // the card in the hand.
                                    nextCard.SetDestination(hands[currPlayer].NextCardPos, 720, 1500);
                                    hands[currPlayer].AddCard(nextCard);
                                }

                                SoundManager.PlaySound("Deal");

                                millisecondsPassed = 0;
                                secondState = SecondState.WaitingTwo;
                                break;
                            // After a one second pause the deck's top card is flipped for bidding,
                            // seat 0's hand is flipped, trick counts are reset and bidding begins
                            // at its Setup step.
                            case SecondState.Waiting:
                                if (millisecondsPassed > 1000)
                                {
                                    millisecondsPassed = 0;
                                    secondState = SecondState.Setup;
                                    gameState = State.Bidding;

                                    trump = Card.CardSuit.None;
                                    called = false;
                                    deck.FlipTop();

                                    hands[0].Flip();

                                    numTricks[0] = numTricks[1] = 0;
                                }
                                break;
                            // A 500 ms pause between packets, then None serves the next seat.
                            case SecondState.WaitingTwo:
                                if (millisecondsPassed > 500)
                                {
                                    millisecondsPassed = 0;
                                    secondState = SecondState.None;
                                }
                                break;
                            // Setup begins a new deal: it shuffles the cards that came back in
                            // the order played, and clears the alone and called flags and the
                            // sit-out marks left from the previous hand. Dealing itself then
                            // starts from the seat after currPlayer.
                            case SecondState.Setup:
                                alone = called = false;
                                currPlayer = dealer;
                                deck.Shuffle();

                                for (int i = 0; i < 4; ++i)
                                    hands[i].SittingOut = false;

                                secondState = SecondState.None;
                                break;
                        }
                        break;
                    }
                // Bidding: from the dealer's left, each seat may order the dealer to pick up the
                // deck's top card, alone or with its partner, or pass. If the dealer also passes,
                // play moves on to TrumpSelection.
                case State.Bidding:
                    {
                        switch (secondState)
                        {
                            // A human seat gets the bid controls and waits in PlayerSelecting; a
                            // computer seat bids at once on the suit of the deck's top card.
                            case SecondState.None:
                                {
                                    if (hands[currPlayer].PlayerAI == PlayerHand.AIType.Human)
                                    {
                                        secondState = SecondState.PlayerSelecting;
                                        pass = alone = order = false;

                                        controlLabels = bidLabels;
                                        drawControls = true;
                                        return;
                                    }

                                    PlayerHand.BidType bid = hands[currPlayer].Bid(deck.PeekTop().Suit);
                                    pass = alone = order = false;

                                    switch (bid)
                                    {
                                        // Going alone benches the maker's partner, (seat + 2) % 4.
                                        // A computer dealer trades at once: PickUp takes the top
                                        // card and returns a discard, which is added to the deck.
                                        case PlayerHand.BidType.Loner:
                                            maker = currPlayer;

                                            called = true;
                                            trump = deck.PeekTop().Suit;

                                            hands[currPlayer].Say("Going alone!", 1500);

                                            hands[(currPlayer + 2) % 4].SittingOut = true;

                                            alone = true;
                                            caller = hands[currPlayer].Name;

                                            // With a human dealer play waits in PlayerPickUp for
                                            // the discard. The Waiting step set after this switch
                                            // is of no consequence there, because PlayerPickUp
                                            // moves to Playing's Setup itself.
                                            if (hands[dealer].PlayerAI != PlayerHand.AIType.Human)
                                            {
                                                deck.AddCard(hands[dealer].PickUp(deck.GetCard()));

                                                secondState = SecondState.Setup;
                                                gameState = State.Playing;

                                                callingTeam = currPlayer % 2;
                                                return;
                                            }
                                            else
                                            {
                                                secondState = SecondState.None;
                                                gameState = State.PlayerPickUp;

                                                hands[dealer].DrawSelected = true;
                                            }

                                            callingTeam = currPlayer % 2;
                                            break;
                                        // Ordering up works like going alone, but the partner
                                        // plays. When the dealer is seat 0, the picked-up card is
                                        // turned face up.
                                        case PlayerHand.BidType.OrderUp:
                                            maker = currPlayer;
                                            called = true;
                                            trump = deck.PeekTop().Suit;

                                            hands[currPlayer].Say("Pick it up!", 1500);
                                            caller = hands[currPlayer].Name;

                                            if (hands[dealer].PlayerAI != PlayerHand.AIType.Human)
                                            {
                                                Card topCard = deck.GetCard();

                                                deck.AddCard(hands[dealer].PickUp(topCard));

                                                if (dealer == 0)
                                                    topCard.Front();

                                                secondState = SecondState.Setup;
                                                gameState = State.Playing;

                                                callingTeam = currPlayer % 2;
                                                return;
                                            }
                                            else
                                            {
                                                secondState = SecondState.None;
                                                gameState = State.PlayerPickUp;

                                                hands[dealer].DrawSelected = true;
                                            }

                                            callingTeam = currPlayer % 2;
                                            break;
                                        // A pass is only announced; the shared pause below then
                                        // moves the turn on.
                                        case PlayerHand.BidType.Pass:
                                            hands[currPlayer].Say("Pass", 1500);
                                            break;
                                    }

                                    // Reached after a pass or when a human dealer must discard.
                                    // Computer bids are paced by Waiting (2000 ms) and WaitingTwo
                                    // (1000 ms) before the next seat acts.
                                    millisecondsPassed = 0;
                                    secondState = SecondState.Waiting;

                                    break;
                                }
                            // Nothing happens until a button is pressed: A passes, B orders the
                            // card up and Y orders it up alone, matching bidLabels.
                            case SecondState.PlayerSelecting:
                                {
                                    Managers.InputManager input = ScreenManager.inputManager;

                                    if (input.GPPressed(Buttons.A))
                                    {
                                        drawControls = false;

                                        hands[currPlayer].Say("Pass", 1500);
                                        millisecondsPassed = 0;

                                        hands[currPlayer].DrawSelected = false;
                                        secondState = SecondState.Waiting;
                                    }

                                    if (input.GPPressed(Buttons.B))
                                    {
                                        drawControls = false;

                                        maker = currPlayer;

                                        called = true;
                                        trump = deck.PeekTop().Suit;

                                        hands[currPlayer].Say("Pick it up!", 1500);
                                        caller = hands[currPlayer].Name;

                                        hands[currPlayer].DrawSelected = false;

                                        if (hands[dealer].PlayerAI != PlayerHand.AIType.Human)
                                        {
                                            Card topCard = deck.GetCard();

                                            deck.AddCard(hands[dealer].PickUp(topCard));

                                            // When the dealer is not seat 0, the card's rotation
                                            // is reset instead of it being turned face up.
                                            if (dealer == 0)
                                                topCard.Front();
                                            else
                                                topCard.CardRotation = 0;

                                            secondState = SecondState.Setup;
                                            gameState = State.Playing;

                                            callingTeam = currPlayer % 2;
                                            return;
                                        }
                                        else
                                        {
                                            secondState = SecondState.None;
                                            gameState = State.PlayerPickUp;

                                            hands[dealer].DrawSelected = true;
                                        }

                                        callingTeam = currPlayer % 2;
                                    }

                                    else if (input.GPPressed(Buttons.Y))
                                    {
                                        // Works like B, but the partner sits out and alone is set
                                        // for Scoring.
                                        drawControls = false;
                                        
                                        maker = currPlayer;

                                        called = true;
                                        trump = deck.PeekTop().Suit;

                                        hands[currPlayer].Say("Going alone!", 1500);

                                        hands[(currPlayer + 2) % 4].SittingOut = true;
                                        hands[currPlayer].DrawSelected = false;

                                        alone = true;
                                        caller = hands[currPlayer].Name;

                                        if (hands[dealer].PlayerAI != PlayerHand.AIType.Human)
                                        {
                                            Card topCard = deck.GetCard();

                                            deck.AddCard(hands[dealer].PickUp(topCard));
                                            topCard.CardRotation = 0;
                                            
                                            if (dealer == 0)
                                                topCard.Front();

                                            secondState = SecondState.Setup;
                                            gameState = State.Playing;
                                        }
                                        else
                                        {
                                            secondState = SecondState.None;
                                            gameState = State.PlayerPickUp;

                                            hands[0].DrawSelected = true;
                                        }

                                        callingTeam = currPlayer % 2;
                                    }
                                    break;
                                }
                            // A two-second pause after a bid, then WaitingTwo.
                            case SecondState.Waiting:
                                if (millisecondsPassed > 2000)
                                {
                                    millisecondsPassed = 0;
                                    pass = alone = order = false;
                                    
                                        secondState = SecondState.WaitingTwo;
                                }
                                break;
                            // After another second the turn passes left. If the seat that just bid
                            // was the dealer, all four have passed, so the deck's top card is
                            // flipped again and trump selection starts left of the dealer.
                            case SecondState.WaitingTwo:
                                if (millisecondsPassed > 1000)
                                {
                                    millisecondsPassed = 0;
                                    secondState = SecondState.None;

                                    if (currPlayer == dealer)
                                    {
                                        gameState = State.TrumpSelection;
                                        deck.FlipTop();

                                        pass = order = alone = false;

                                        currPlayer = (dealer + 1) % 4;
                                        return;
                                    }

                                    currPlayer = (currPlayer + 1) % 4;
                                    
                                }
                                break;
                            // Entered once per hand from Dealing: it clears the bid flags and any
                            // trump and starts bidding left of the dealer.
                            case SecondState.Setup:
                                currPlayer = (dealer + 1) % 4;
                                called = pass = alone = order = false;

                                drawControls = false;
                                trump = Card.CardSuit.None;
                                secondState = SecondState.None;
                                break;
                        }
                        break;
                    }
                // TrumpSelection: once the top card is refused, each seat from the dealer's left
                // may name another suit or pass. With StickDealer on, the dealer is not allowed to
                // pass.
                case State.TrumpSelection:
                    {
                        switch (secondState)
                        {
                            case SecondState.None:
                                {
                                    // A computer dealer under StickDealer uses ForceSelect; every
                                    // other computer seat uses SelectTrump. Both get the refused
                                    // suit, and a result of None is a pass.
                                    if (hands[currPlayer].PlayerAI != PlayerHand.AIType.Human)
                                    {
                                        Card.CardSuit selectedSuit;

                                        if (currPlayer == dealer && GameOptions.StickDealer)
                                            selectedSuit = hands[currPlayer].ForceSelect(deck.PeekTop().Suit);
                                        else
                                            selectedSuit = hands[currPlayer].SelectTrump(deck.PeekTop().Suit);

                                        if (selectedSuit == Card.CardSuit.None)
                                        {
                                            millisecondsPassed = 0;
                                            secondState = SecondState.Waiting;

                                            hands[currPlayer].Say("Pass", 1500);
                                            return;
                                        }

                                        trump = selectedSuit;
                                        called = true;
                                        caller = hands[currPlayer].Name;
                                        maker = currPlayer;
                                        callingTeam = currPlayer % 2;

                                        // The computer decides on going alone by bidding again on
                                        // its chosen suit; a Loner result benches its partner.
                                        if (hands[currPlayer].Bid(trump) == PlayerHand.BidType.Loner)
                                        {
                                            hands[(currPlayer + 2) % 4].SittingOut = true;
                                            hands[currPlayer].Say(trump + " Alone", 1500);
                                            alone = true;
                                        }
                                        else
                                        {
                                            hands[currPlayer].Say(trump.ToString(), 1500);

                                        }

                                        // Making trump here goes straight to Playing's Setup,
                                        // since no card is picked up once the top card has been
                                        // refused.
                                        gameState = State.Playing;
                                        millisecondsPassed = 0;
                                        secondState = SecondState.Setup;
                                    }
                                    else
                                    {
                                        // A human seat gets its hand highlighted and the trump
                                        // controls shown; left and right step through the suits.
                                        hands[currPlayer].DrawSelected = true;

                                        secondState = SecondState.PlayerSelecting;
                                        controlLabels = trumpSelectLabels;

                                        drawControls = true;
                                    }

                                    break;
                                }
                            case SecondState.PlayerSelecting:
                                {
                                    Managers.InputManager input = ScreenManager.inputManager;

                                    // A passes, unless stick-the-dealer applies to this seat, in
                                    // which case it buzzes and nothing changes.
                                    if (input.GPPressed(Buttons.A))
                                    {
                                        if (GameOptions.StickDealer && dealer == currPlayer)
                                        {
                                            SoundManager.PlaySound("Buzz");
                                            return;
                                        }

                                        hands[currPlayer].DrawSelected = false;

                                        hands[currPlayer].Say("Pass", 1500);
                                        hands[currPlayer].DrawSelected = false;

                                        drawControls = false;

                                        millisecondsPassed = 0;
                                        secondState = SecondState.Waiting;
                                        return;
                                    }

                                    // The selected suit must differ from the suit of the deck's
                                    // top card, which was refused in bidding. For example, if that
                                    // card is a heart, Hearts buzzes while Spades makes trump.
                                    if (input.GPPressed(Buttons.B))
                                    {
                                        Card.CardSuit selectedSuit = hands[currPlayer].SelectedSuit;

                                        if (selectedSuit != deck.PeekTop().Suit)
                                        {
                                            trump = selectedSuit;
                                            called = true;

                                            caller = hands[currPlayer].Name;
                                            hands[currPlayer].Say(trump.ToString(), 1500);

                                            hands[currPlayer].DrawSelected = false;
                                            drawControls = false;

                                            maker = currPlayer;
                                            callingTeam = currPlayer % 2;

                                            gameState = State.Playing;
                                            millisecondsPassed = 0;
                                            secondState = SecondState.Setup;
                                            return;
                                        }
                                        else
                                            SoundManager.PlaySound("Buzz");
                                    }

                                    // Y follows the same suit rule as B, and the partner sits out.
                                    if (input.GPPressed(Buttons.Y))
                                    {
                                        Card.CardSuit selectedSuit = hands[currPlayer].SelectedSuit;

                                        if (selectedSuit != deck.PeekTop().Suit)
                                        {
                                            trump = selectedSuit;
                                            called = true;
                                            caller = hands[currPlayer].Name;

                                            hands[currPlayer].Say(trump + " alone!", 1500);

                                            hands[(currPlayer + 2) % 4].SittingOut = true;
                                            hands[currPlayer].DrawSelected = false;

                                            drawControls = false;

                                            maker = currPlayer;
                                            callingTeam = currPlayer % 2;

                                            gameState = State.Playing;
                                            millisecondsPassed = 0;
                                            secondState = SecondState.Setup;
                                            alone = true;
                                            return;
                                        }
                                        else
                                            SoundManager.PlaySound("Buzz");
                                    }

                                    // Left and right step the selected suit; they run unless A, B
                                    // or Y made trump or passed and returned.
                                    if (input.GPLeft())
                                        hands[currPlayer].SelectPrev();
                                    if (input.GPRight())
                                        hands[currPlayer].SelectNext();
                                    break;
                                }
                            // A two-second pause after a choice, then WaitingTwo.
                            case SecondState.Waiting:
                                if (millisecondsPassed > 2000)
                                {
                                    pass = alone = order = false;
                                    millisecondsPassed = 0;
                                    secondState = SecondState.WaitingTwo;
                                }
                                break;
                            // After another second the turn passes left, unless the dealer has
                            // just passed too, which throws the hand in.
                            case SecondState.WaitingTwo:
                                if (millisecondsPassed > 1000)
                                {
                                    millisecondsPassed = 0;
                                    secondState = SecondState.None;

                                    if (currPlayer == dealer)
                                    {
                                        // In a thrown-in hand the deal moves one seat on, all
                                        // cards return to the deck and Dealing restarts at None
                                        // rather than Setup, so the shuffle here is the one the
                                        // new deal uses. currPlayer equals the new dealer, so the
                                        // first packet goes to the seat after it.
                                        dealer = (dealer + 1) % 4;
                                        currPlayer = dealer;

                                        gameState = State.Dealing;
                                        pass = order = alone = false;

                                        hands[0].Flip();

                                        for (int i = 0; i < 4; ++i)
                                            hands[i].ReturnAll(deck);

                                        deck.Shuffle();

                                        // The deck moves to the new dealer's corner and is reset
                                        // before dealing starts.
                                        deck.Position = deckPos[currPlayer];
                                        deck.Rotation = deckRot[currPlayer];
                                        deck.Reset();

                                        return;
                                    }

                                    currPlayer = (currPlayer + 1) % 4;
                                }
                                break;
                        }
                        break;
                    }
                // Playing: a trick is led, then each seat plays in turn with 1.5 s pauses; after
                // four turns the winner leads the next trick.
                case State.Playing:
                    {
                        switch(secondState)
                        {
                            // Hands of seats that sit out go back to the deck, so those seats hold
                            // no cards during play.
                            case SecondState.Setup:
                                for (int i = 0; i < 4; ++i)
                                {
                                    if (hands[i].SittingOut)
                                        hands[i].ReturnAll(deck);
                                }

                                secondState = SecondState.None;
                                break;
                            // The first lead goes to the first seat left of the dealer that is not
                            // sitting out. Only the maker's partner is ever marked, so the loop
                            // skips at most one seat.
                            case SecondState.None:
                                currPlayer = (dealer + 1) % 4;
                                while (hands[currPlayer].SittingOut)
                                    currPlayer = (currPlayer + 1) % 4;

                                leader = currPlayer;

                                secondState = SecondState.Leading;
                                break;
                            // currPlayer equals leader here, because None and the end of a trick
                            // set them together. A computer leader uses LeadCard when its team
                            // made trump and LeadCardNotMake otherwise.
                            case SecondState.Leading:
                                if (hands[currPlayer].PlayerAI != PlayerHand.AIType.Human)
                                {
                                    Card leadCard;

                                    if (leader % 2 == callingTeam)
                                        leadCard = hands[currPlayer].LeadCard(trump);
                                    else
                                        leadCard = hands[currPlayer].LeadCardNotMake(trump);

                                    trick.SetCard(leader, leadCard);
                                    trick.Trump = trump;

                                    // A lead whose CardValue under trump is 31 makes trump the led
                                    // suit whatever its printed suit; any other card leads its own
                                    // suit.
                                    if (leadCard.CardValue(trump) == 31)
                                        trick.Led = trump;
                                    else
                                        trick.Led = leadCard.Suit;

                                    millisecondsPassed = 0;
                                    secondState = SecondState.Waiting;

                                    // Play continues left of the leader after the 1.5 s Waiting
                                    // pause.
                                    currPlayer = (leader + 1) % 4;
                                }
                                else
                                {
                                    // A human leader waits in PlayerLeading with the lead controls
                                    // shown.
                                    secondState = SecondState.PlayerLeading;
                                    drawControls = true;
                                    controlLabels = leadLabels;

                                    hands[currPlayer].DrawSelected = true;
                                }
                                break;
                            // A leads the selected card without a follow check, since the lead
                            // sets the suit.
                            case SecondState.PlayerLeading:
                                {
                                    Managers.InputManager input = ScreenManager.inputManager;

                                    if (input.GPPressed(Buttons.A))
                                    {
                                        Card leadCard = hands[leader].GetCard(hands[leader].SelectedCard);

                                        trick.SetCard(leader, leadCard);
                                        trick.Trump = trump;

                                        if (leadCard.CardValue(trump) == 31)
                                            trick.Led = trump;
                                        else
                                            trick.Led = leadCard.Suit;

                                        millisecondsPassed = 0;
                                        secondState = SecondState.Waiting;
                                        drawControls = false;

                                        currPlayer = (leader + 1) % 4;
                                        hands[leader].DrawSelected = false;
                                    }

                                    if (input.GPLeft())
                                        hands[currPlayer].SelectPrev();
                                    if (input.GPRight())
                                        hands[currPlayer].SelectNext();
                                    break;
                                }
                            // A human following a lead: A plays the selected card if it passes the
                            // follow rule, and left and right move the selection.
                            case SecondState.PlayerSelecting:
                                {
                                    Managers.InputManager input = ScreenManager.inputManager;

                                    if (input.GPPressed(Buttons.A))
                                    {
                                        // The suit must be followed: a card is rejected if the
                                        // hand holds the led suit and the chosen card does not
                                        // follow it. The left bower counts as trump, not as its
                                        // printed suit, so it follows only when trump is led.
                                        if (hands[currPlayer].CanFollowSuit(trick.Led, trump) &&
                                            (hands[currPlayer].SelectedIsLeft(trump) ? trick.Led != trump :
                                            hands[currPlayer].SelectedSuit != trick.Led))
                                        {
                                            SoundManager.PlaySound("Buzz");
                                            return;
                                        }

                                        // The card leaves the hand through GetCard and is stored
                                        // in the trick under this seat.
                                        trick.SetCard(currPlayer, hands[currPlayer].GetCard(hands[currPlayer].SelectedCard));

                                        drawControls = false;
                                        hands[currPlayer].DrawSelected = false;

                                        millisecondsPassed = 0;
                                        secondState = SecondState.WaitingTwo;
                                        break;
                                    }

                                    if (input.GPLeft())
                                        hands[currPlayer].SelectPrev();
                                    if (input.GPRight())
                                        hands[currPlayer].SelectNext();

                                    break;
                                }
                            // A 1.5 s pause after the lead, then the next seat plays.
                            case SecondState.Waiting:
                                if (millisecondsPassed > 1500)
                                {
                                    millisecondsPassed = 0;
                                    secondState = SecondState.Playing;
                                }
                                break;
                            // One seat's turn. A seat that sits out plays no card: trick.SitOut is
                            // called and the timer is preset, so the turn passes on the next
                            // frame.
                            case SecondState.Playing:
                                {
                                    if (hands[currPlayer].SittingOut)
                                    {
                                        trick.SitOut();

                                        millisecondsPassed = 2000;
                                        secondState = SecondState.WaitingTwo;
                                        return;
                                    }

                                    // A human gets the play controls; a computer seat's PlayCard
                                    // receives the trick and its own seat and plays at once.
                                    if (hands[currPlayer].PlayerAI == PlayerHand.AIType.Human)
                                    {
                                        secondState = SecondState.PlayerSelecting;
                                        hands[currPlayer].DrawSelected = true;

                                        drawControls = true;
                                        controlLabels = playLabels;
                                    }
                                    else
                                    {
                                        trick.SetCard(currPlayer, hands[currPlayer].PlayCard(trick, currPlayer));

                                        millisecondsPassed = 0;
                                        secondState = SecondState.WaitingTwo;
                                    }

                                    break;
                                }
                            // After 1.5 s the turn moves left until CardsPlayed reaches four. Then
                            // the winner becomes leader, its team's trick count rises and the
                            // cards return to the deck.
                            case SecondState.WaitingTwo:
                                if (millisecondsPassed > 1500)
                                {
                                    if (trick.CardsPlayed != 4)
                                    {
                                        millisecondsPassed = 0;
                                        currPlayer = (currPlayer + 1) % 4;

                                        secondState = SecondState.Playing;
                                    }
                                    else
                                    {
                                        leader = trick.WinningIndex();

                                        numTricks[trick.WinningIndex() % 2]++;
                                        trick.ReturnToDeck(deck);

                                        // A winner with no cards left has played all five of its
                                        // cards, so the hand is scored; otherwise the winner leads
                                        // the next trick.
                                        if (hands[leader].NumCards == 0)
                                        {
                                            secondState = SecondState.None;
                                            gameState = State.Scoring;
                                        }
                                        else
                                        {
                                            currPlayer = leader;
                                            gameState = State.Playing;
                                            secondState = SecondState.Leading;
                                        }
                                    }
                                }
                                break;
                        }
                        break;
                    }
                // Scoring: points and statistics for the hand, a pause, then either the next hand
                // or the end of the game.
                case State.Scoring:
                    {
                        switch (secondState)
                        {
                            case SecondState.None:
                                {
                                    // Statistics are counted only when seat 0 is human: calls by
                                    // seat 0 itself and calls by its team.
                                    if (hands[0].PlayerAI == PlayerHand.AIType.Human)
                                    {
                                        if (maker == 0)
                                            GameOptions.NumPersonalCalls++;

                                        if (callingTeam == 0)
                                            GameOptions.NumCalled++;
                                    }
    
                                    // Worked points: if team 1 calls and takes 2 tricks, team 0
                                    // gains 2. Going alone scores 4 with all five tricks and 1
                                    // with 3 or 4; with a partner, all five score 2 and 3 or 4
                                    // score 1.
                                    if (numTricks[callingTeam] < 3)
                                    {
                                        scores[(callingTeam + 1) % 2] += 2;

                                        // A euchre of the human's team counts as NumEuchred; any
                                        // other euchre counts toward NumEuchres.
                                        if (callingTeam == 0 && hands[0].PlayerAI == PlayerHand.AIType.Human)
                                        {
                                            GameOptions.NumEuchred++;

                                            if (maker == 0)
                                                GameOptions.NumEuchredPersonalCall++;
                                        }
                                        else
                                            GameOptions.NumEuchres++;
                                    }
                                    else if (alone && numTricks[callingTeam] == 5)
                                    {
                                        scores[callingTeam] += 4;

                                        if (maker == 0)
                                            GameOptions.NumAloneTookAll++;
                                    }
                                    else if (alone)
                                    {
                                        GameOptions.NumTimesAlone++;
                                        scores[callingTeam]++;
                                    }
                                    else if (numTricks[callingTeam] == 5)
                                        scores[callingTeam] += 2;
                                    else
                                        scores[callingTeam]++;

                                    millisecondsPassed = 0;
                                    secondState = SecondState.Waiting;

                                    // The score cards move to the new totals before the pause, and
                                    // Player.Save runs after the statistics change.
                                    UpdateScoreCards();
                                    Player.Save();
                                    break;
                                }
                            // A 1.5 s pause to show the new score.
                            case SecondState.Waiting:
                                if (millisecondsPassed > 1500)
                                {
                                    millisecondsPassed = 0;
                                    secondState = SecondState.WaitingTwo;
                                }
                                break;
                            // Only one team scores per hand and both scores reset when a game
                            // ends, so at most one team is at 10 or more here; scores[0] >=
                            // scores[1] therefore means team 0 won.
                            case SecondState.WaitingTwo:
                                if (scores[0] >= 10 || scores[1] >= 10)
                                {
                                    if (scores[0] >= scores[1])
                                        GameOptions.NumGamesWon++;

                                    GameOptions.NumGames++;
                                    // TotalPointsScored adds team 0's final score, which can
                                    // exceed 10, for example 13 after a lone sweep from 9.
                                    GameOptions.TotalPointsScored += scores[0];

                                    scores[0] = 0;
                                    scores[1] = 0;
                                    Player.Save();
                                    // With both scores back at 0, the Four cards return to their
                                    // start positions.
                                    UpdateScoreCards();

                                    drawControls = true;
                                    controlLabels = endLabels;
                                    gameState = State.GameEnd;

                                    return;
                                }

                                // The next hand moves the deal one seat left and the deck to that
                                // dealer's corner. Dealing's Setup then sets currPlayer to the
                                // dealer, replacing the value set here.
                                gameState = State.Dealing;
                                secondState = SecondState.Setup;

                                dealer++;
                                dealer %= 4;

                                deck.Position = deckPos[dealer];
                                deck.Rotation = deckRot[dealer];

                                currPlayer = (dealer + 1) % 4;
                                drawControls = false;
                                break;
                        }
                        break;
                    }
                // GameEnd: A starts a new game with a random dealer through Dealing's Setup, and B
                // leaves through GoPrevious.
                case State.GameEnd:
                    {
                        if (ScreenManager.inputManager.GPPressed(Buttons.A))
                        {
                            gameState = State.Dealing;
                            secondState = SecondState.Setup;

                            dealer = new Random().Next(0, 4);

                            deck.Position = deckPos[dealer];
                            deck.Rotation = deckRot[dealer];

                            currPlayer = (dealer + 1) % 4;
                            drawControls = false;
                            return;
                        }

                        if (ScreenManager.inputManager.GPPressed(Buttons.B))
                        {
                            GoPrevious();
                            return;
                        }

                        break;
                    }
                // PlayerPickUp: the human dealer discards one card to take the deck's top card.
                // The controls are set again on every frame of this phase.
                case State.PlayerPickUp:
                    {
                        drawControls = true;
                        controlLabels = pickUpLabels;

                        if (ScreenManager.inputManager.GPPressed(Buttons.A))
                        {
                            // The top card is taken before the discard goes onto the deck, so the
                            // discard cannot come straight back. The discard goes face down onto
                            // the deck, the new card joins the hand and the hand is re-sorted.
                            Card newCard = deck.GetCard();
                            Card selectedCard = hands[dealer].GetCard(hands[dealer].SelectedCard);
                            selectedCard.Back();

                            deck.AddCard(selectedCard);
                            hands[dealer].AddCard(newCard);
                            hands[dealer].Sort();
                            hands[dealer].DrawSelected = false;

                            drawControls = false;

                            gameState = State.Playing;
                            secondState = SecondState.Setup;

                            currPlayer = (dealer + 1) % 4;
                            hands[dealer].DrawSelected = false;
                        }

                        // Y only sorts the hand; left and right move the selected card.
                        if (ScreenManager.inputManager.GPPressed(Buttons.Y))
                            hands[dealer].Sort();     

                        if (ScreenManager.inputManager.GPLeft())
                            hands[dealer].SelectPrev();
                        if (ScreenManager.inputManager.GPRight())
                            hands[dealer].SelectNext();
                        break;
                    }
            }

            // Animations advance after the state step: trick, deck, the four hands and the score
            // cards.
            trick.Update(gameTime);
            deck.Update(gameTime);

            for (int i = 0; i < 4; ++i)
                hands[i].Update(gameTime);

            for (int i = 0; i < 2; ++i)
                for (int j = 0; j < 2; ++j)
                    scoreCards[i, j].Update(gameTime);

            base.Update(gameTime);
        }

        /// <summary>
        /// Moves each team's Four to the slot for its current score. Scores above 10 are clamped
        /// only for the lookup and then restored, since each table row holds 11 entries.
        /// </summary>
        private void UpdateScoreCards()
        {
            for (int i = 0; i < 2; ++i)
            {
                int score = scores[i];

                // Example: a score of 13 uses slot 10, then scores[i] is set back to 13.
                if (scores[i] > 10)
                    scores[i] = 10;


                // The Four is face up from 4 points on and face down below that; the Six is turned
                // face up on every call.
                if (scores[i] >= 4)
                    scoreCards[i, 1].Front();
                else
                    scoreCards[i, 1].Back();

                scoreCards[i, 0].Front();
                // The Four moves to its slot over 1000, taking the slot's rotation.
                scoreCards[i, 1].SetDestination(scoreCardPos[i, scores[i]], scoreCardRot[i, scores[i]], 1000);

                scores[i] = score;
            }
        }

        /// <summary>
        /// Renders the table: title, trump indicator, score cards, deck, hands, trick, then the
        /// button prompts.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The title is centred on (640, 360) by subtracting half its measured size.
            Vector2 position = new Vector2(640, 360);
            position -= TitleFnt.MeasureString("Euchre 360") / 2;

            ScreenManager.graphManager.Clear(Color.DarkGreen);
            base.Draw(gameTime);

            ScreenManager.spriteBatch.Begin();
            ScreenManager.spriteBatch.DrawString(TitleFnt, "Euchre 360", position, Color.Red);

            ScreenManager.spriteBatch.Draw(PictureManager.GetPicture("Trump"), trumpPos, Color.Purple);

            // Once trump is made, the suit picture is looked up by the suit's name. The caller's
            // name is centred 35 to the right of trumpPos, with its bottom 2 above trumpPos.
            if (called)
            {
                ScreenManager.spriteBatch.Draw(PictureManager.GetPicture(trump.ToString()),
                    trumpPos + new Vector2(3, 17), Color.LightGray);

                Vector2 textPos = trumpPos + new Vector2(35, -2);
                Vector2 textDim = TextFnt.MeasureString(caller);

                textPos.Y -= textDim.Y;
                textPos.X -= textDim.X / 2;

                ScreenManager.spriteBatch.DrawString(TextFnt, caller, textPos, Color.White);
            }

            for (int i = 0; i < 2; ++i)
                for (int j = 0; j < 2; ++j)
                    scoreCards[i, j].Draw();

            deck.Draw();

            // Each hand is told whether its seat is currPlayer.
            for (int i = 0; i < 4; ++i)
                hands[i].Draw(currPlayer == i);

            trick.Draw();

            // Labels come from controlLabels, which every step that enables the prompts assigns.
            if (drawControls)
            {
                Vector2 labelPos = Vector2.Zero;

                for (int i = 0; i < 4; ++i)
                {
                    ScreenManager.spriteBatch.Draw(controlImages[i], controlPos[i], Color.White);

                    // Each label sits outside its icon: A centred below, B to the right and
                    // centred vertically, X right-aligned to the left of its icon, Y centred
                    // above.
                    switch (i)
                    {
                        case 0:
                            labelPos = controlPos[i] + new Vector2(15, 30);
                            labelPos.X -= TextFnt.MeasureString(controlLabels[i]).X / 2;
                            break;
                        case 1:
                            labelPos = controlPos[i] + new Vector2(30, 15);
                            labelPos.Y -= TextFnt.MeasureString(controlLabels[i]).Y / 2;
                            break;
                        case 2:
                            labelPos = controlPos[i] + new Vector2(0, 15);
                            labelPos.Y -= TextFnt.MeasureString(controlLabels[i]).Y / 2;
                            labelPos.X -= TextFnt.MeasureString(controlLabels[i]).X ;
                            break;
                        case 3:
                            labelPos = controlPos[i] + new Vector2(15, 0);
                            labelPos.X -= TextFnt.MeasureString(controlLabels[i]).X / 2;
                            labelPos.Y -= TextFnt.MeasureString(controlLabels[i]).Y;
                            break;
                    }

                    ScreenManager.spriteBatch.DrawString(TextFnt, controlLabels[i], labelPos, Color.Yellow);
                }


            }

            // All text and pictures drawn directly here go into this one Begin and End pair.
            ScreenManager.spriteBatch.End();
        }
    }
}
