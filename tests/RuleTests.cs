/*
 * Checks the game's rules straight on Card, Trick, PlayerHand and GameOptions, and, for rules
 * inside GameScreen, by starting a TestGame, putting a GameScreen into a chosen state through
 * Reflect and stepping it. Cards are written as two-letter codes that C turns into Card values and
 * Code turns back; Hand and Deal build a seat's hand from space-separated codes. NewGame and
 * HumanHand set up four seats and give the human seat known cards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Managers;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Euchre.Tests
{
    /// <summary>
    /// The rules the jobs rest on: card values, tricks, the computer seats' choices, the save file
    /// and the scoring of a hand.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// A card from a code such as "JC": rank 9, T, J, Q, K, A and suit C, D, H, S.
        /// </summary>
        static Card C(string code)
        {
            Card card = new Card();
            // Ranks are the position in the string plus 9, so 9 is 9, T 10 and A 14; suits are the
            // position plus 1, so C is 1 and S 4. A letter outside these strings gives rank 8 or
            // suit 0.
            card.Rank = (Card.CardRank)("9TJQKA".IndexOf(code[0]) + 9);
            card.Suit = (Card.CardSuit)("CDHS".IndexOf(code[1]) + 1);
            return card;
        }

        static PlayerHand Hand(string codes, PlayerHand.AIType ai)
        {
            PlayerHand hand = new PlayerHand();
            hand.PlayerAI = ai;
            Deal(hand, codes);
            return hand;
        }

        static void Deal(PlayerHand hand, string codes)
        {
            foreach (string code in codes.Split(' '))
                hand.AddCard(C(code));
        }

        static string Code(Card card)
        {
            return "9TJQKA"[(int)card.Rank - 9].ToString() + "CDHS"[(int)card.Suit - 1];
        }

        [Fact]
        public void CardValuesRankTheBowersThenTrumpAboveOtherSuits()
        {
            Card.CardSuit clubs = Card.CardSuit.Clubs;
            // With clubs trump the right bower is 32 and the left bower, the jack of spades, 31,
            // above the trump ace at 30; other trumps add 16 to their rank, so 9C is 25, and side
            // cards keep their rank, AS 14 and JH 11. With no trump a jack is a plain 11.
            Assert.Equal(32, C("JC").CardValue(clubs));
            Assert.Equal(31, C("JS").CardValue(clubs));
            Assert.Equal(30, C("AC").CardValue(clubs));
            Assert.Equal(25, C("9C").CardValue(clubs));
            Assert.Equal(14, C("AS").CardValue(clubs));
            Assert.Equal(11, C("JH").CardValue(clubs));
            Assert.Equal(11, C("JC").CardValue(Card.CardSuit.None));

            // GetBowerSuit gives the other suit of the same colour, clubs with spades and diamonds
            // with hearts, and None for None.
            Assert.Equal(Card.CardSuit.Spades, C("9C").GetBowerSuit(clubs));
            Assert.Equal(Card.CardSuit.Clubs, C("9C").GetBowerSuit(Card.CardSuit.Spades));
            Assert.Equal(Card.CardSuit.Hearts, C("9C").GetBowerSuit(Card.CardSuit.Diamonds));
            Assert.Equal(Card.CardSuit.Diamonds, C("9C").GetBowerSuit(Card.CardSuit.Hearts));
            Assert.Equal(Card.CardSuit.None, C("9C").GetBowerSuit(Card.CardSuit.None));
        }

        [Fact]
        public void TheTrickGoesToTheLedSuitUnlessTrumpIsPlayed()
        {
            Trick trick = new Trick();
            trick.Trump = Card.CardSuit.Hearts;
            trick.Led = Card.CardSuit.Spades;

            // AD is neither led nor trump, so the led 9S holds; the sit-out at seat 2 still
            // counts, so CardsPlayed reaches 4 with three cards, and KS then beats 9S.
            trick.SetCard(0, C("9S"));
            trick.SetCard(1, C("AD"));
            Assert.Equal(0, trick.WinningIndex());
            trick.SitOut();
            trick.SetCard(3, C("KS"));
            Assert.Equal(3, trick.WinningIndex());
            Assert.Equal(4, trick.CardsPlayed);

            // After ReturnToDeck empties the trick, trump 9H beats the led AS, and JD, the left
            // bower when hearts are trump, beats 9H.
            trick.ReturnToDeck(new EuchreDeck());
            Assert.Equal(0, trick.CardsPlayed);
            trick.SetCard(0, C("AS"));
            trick.SetCard(1, C("9H"));
            Assert.Equal(1, trick.WinningIndex());
            trick.SetCard(2, C("JD"));
            Assert.Equal(2, trick.WinningIndex());
        }

        /// <summary>
        /// Clubs is on offer in every row. The rows of each computer type come in pairs that differ
        /// in one card worth one point less by CardValue, bracketing that type's cut-offs: for
        /// Normal, QD to JD turns OrderUp into Pass and TD to 9D turns Loner into OrderUp. A Human
        /// seat answers Human whatever it holds.
        /// </summary>
        [Theory]
        [InlineData("9C TC 9D QD KD", "Normal", "OrderUp")]
        [InlineData("9C TC 9D JD KD", "Normal", "Pass")]
        [InlineData("JC JS AC AD TD", "Normal", "Loner")]
        [InlineData("JC JS AC AD 9D", "Normal", "OrderUp")]
        [InlineData("JC AC KD KH QD", "Safe", "OrderUp")]
        [InlineData("JC AC KD KH JD", "Safe", "Pass")]
        [InlineData("JC JS AC KC TD", "Safe", "Loner")]
        [InlineData("JC JS AC KC 9D", "Safe", "OrderUp")]
        [InlineData("9C 9D TD QD AD", "Wild", "OrderUp")]
        [InlineData("9C 9D TD QD KD", "Wild", "Pass")]
        [InlineData("JC JS AD KD QD", "Wild", "Loner")]
        [InlineData("JC JS AD KD JD", "Wild", "OrderUp")]
        [InlineData("JC JS AC KC QC", "Human", "Human")]
        public void EachComputerSeatBidsAtItsOwnThresholds(string hand, string ai, string bid)
        {
            PlayerHand seat = Hand(hand, Enum.Parse<PlayerHand.AIType>(ai));
            Assert.Equal(bid, seat.Bid(Card.CardSuit.Clubs).ToString());
        }

        [Fact]
        public void TheSecondRoundNamesTheBestOtherSuitOrIsForcedTo()
        {
            // A strong hand does not name the suit turned down: with both black jacks and three
            // spades it names clubs when spades were refused and spades when clubs were.
            PlayerHand strong = Hand("JS JC AS KS QS", PlayerHand.AIType.Normal);
            Assert.Equal(Card.CardSuit.Clubs, strong.SelectTrump(Card.CardSuit.Spades));
            Assert.Equal(Card.CardSuit.Spades, strong.SelectTrump(Card.CardSuit.Clubs));

            // A weak Wild hand passes with None, yet the forced choice still names a suit, here
            // diamonds.
            PlayerHand weak = Hand("9S 9H 9D TC QC", PlayerHand.AIType.Wild);
            Assert.Equal(Card.CardSuit.None, weak.SelectTrump(Card.CardSuit.Clubs));
            Assert.Equal(Card.CardSuit.Diamonds, weak.ForceSelect(Card.CardSuit.Clubs));
        }

        [Fact]
        public void TheDealerDiscardsTheLowestOfItsShortestSideSuitCountingTheLeftBowerAsTrump()
        {
            // Once 9C makes clubs trump, JS is trump as the left bower, leaving hearts and
            // diamonds with two cards each; 9D, the lowest of these, is discarded.
            PlayerHand dealer = Hand("JS AH KH 9D TD", PlayerHand.AIType.Normal);

            Card discard = dealer.PickUp(C("9C"));

            Assert.Equal("9D", Code(discard));
            // Reading GetCard(0) five times yields five different cards, so it takes out the card
            // it returns; 9C sits where 9D was.
            List<string> kept = new List<string>();
            for (int n = 0; n < 5; n++)
                kept.Add(Code(dealer.GetCard(0)));
            Assert.Equal(new[] { "JS", "AH", "KH", "9C", "TD" }, kept);
        }

        [Fact]
        public void TheLeftBowerFollowsTrumpAndNotItsPrintedSuit()
        {
            PlayerHand hand = Hand("JS 9H", PlayerHand.AIType.Human);

            // With clubs trump JS counts as a club, so the hand cannot follow spades but follows
            // clubs, and 9H follows hearts.
            Assert.False(hand.CanFollowSuit(Card.CardSuit.Spades, Card.CardSuit.Clubs));
            Assert.True(hand.CanFollowSuit(Card.CardSuit.Clubs, Card.CardSuit.Clubs));
            Assert.True(hand.CanFollowSuit(Card.CardSuit.Hearts, Card.CardSuit.Clubs));
        }

        [Fact]
        public void AComputerSeatFollowsALedSuitOfTrumpsColour()
        {
            // Spades shares trump's colour but is not trump, so the second seat must follow it and
            // plays KS, which beats the led QS.
            Trick trick = new Trick();
            trick.Trump = Card.CardSuit.Clubs;
            trick.Led = Card.CardSuit.Spades;
            trick.SetCard(0, C("QS"));
            PlayerHand second = Hand("9S KS AH QH TD", PlayerHand.AIType.Normal);

            Assert.Equal("KS", Code(second.PlayCard(trick, 1)));
        }

        [Fact]
        public void TheSaveFileReadsBackAndAnOldOneKeepsTheDeckSize()
        {
            GameOptions.Initialize();
            GameOptions.SetAIType(2, PlayerHand.AIType.Wild);
            GameOptions.DeckType = GameOptions.Decks.SVG;
            GameOptions.Size = GameOptions.DeckSize.Small;
            GameOptions.NumGamesWon = 7;
            // Disposing the StreamWriter closes the memory stream, but ToArray still works once it
            // is closed; the lines are rejoined with bare newlines before Read sees them.
            MemoryStream file = new MemoryStream();
            using (StreamWriter sw = new StreamWriter(file))
                GameOptions.Write(sw);
            string[] lines = System.Text.Encoding.UTF8.GetString(file.ToArray()).TrimEnd().Split(Environment.NewLine);

            GameOptions.Initialize();
            GameOptions.Read(new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(string.Join("\n", lines)))));
            Assert.Equal(PlayerHand.AIType.Wild, GameOptions.AIType(2));
            Assert.Equal("SVG", GameOptions.DeckName);
            Assert.Equal(GameOptions.DeckSize.Small, GameOptions.Size);
            Assert.Equal(7, GameOptions.NumGamesWon);

            // With entry 0 set to 0.1 and the last line dropped, Read leaves Size at the Medium
            // set just before, and NumGamesWon still reads 7.
            lines[0] = "0.1";
            GameOptions.Size = GameOptions.DeckSize.Medium;
            GameOptions.Read(new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(string.Join("\n", lines[..^1])))));
            Assert.Equal(GameOptions.DeckSize.Medium, GameOptions.Size);
            Assert.Equal(7, GameOptions.NumGamesWon);
        }

        [Fact]
        public void LoadingAProfileWithNoSaveFileKeepsTheOptions()
        {
            using (TestGame game = TestGame.Start())
            {
                game.SignIn();
                GameOptions.SetAIType(1, PlayerHand.AIType.Wild);

                // Just after sign-in no save file exists, so Load has nothing to read and seat 1
                // stays Wild.
                Player.Load();

                Assert.Equal(PlayerHand.AIType.Wild, GameOptions.AIType(1));
                Assert.False(File.Exists(TestGame.SaveFile));
            }
        }

        /// <summary>
        /// A fresh game between four computer seats, not yet dealt.
        /// </summary>
        static GameScreen NewGame(PlayerHand.AIType bottom = PlayerHand.AIType.Normal)
        {
            for (int seat = 1; seat < 4; seat++)
                GameOptions.SetAIType(seat, PlayerHand.AIType.Normal);
            GameOptions.SetAIType(0, bottom);
            GameScreen screen = new GameScreen();
            ScreenManager.AddScreen(screen);
            screen.Initialize();
            screen.IsActive = true;
            return screen;
        }

        /// <summary>
        /// callingTeam 1 with numTricks { 5 - tricks, tricks } makes team 1 the makers, and scores
        /// is indexed by team, hence { defenders, makers }: three tricks score 1, all five 2, or 4
        /// alone, and two tricks give the defenders 2.
        /// </summary>
        [Theory]
        [InlineData(2, false, 0, 2)]
        [InlineData(3, false, 1, 0)]
        [InlineData(5, false, 2, 0)]
        [InlineData(3, true, 1, 0)]
        [InlineData(5, true, 4, 0)]
        public void AHandScoresForItsMakersOrTheirDefenders(int tricks, bool alone, int makers, int defenders)
        {
            using (TestGame game = TestGame.Start())
            {
                GameScreen screen = NewGame();
                Reflect.Set(screen, "gameState", "Scoring");
                Reflect.Set(screen, "secondState", "None");
                Reflect.Set(screen, "callingTeam", 1);
                Reflect.Set(screen, "alone", alone);
                Reflect.Set(screen, "numTricks", new[] { 5 - tricks, tricks });

                game.Step(100);

                Assert.Equal(new[] { defenders, makers }, Reflect.Get<int[]>(screen, "scores"));
            }
        }

        [Fact]
        public void EveryNewDealIsShuffled()
        {
            using (TestGame game = TestGame.Start())
            {
                GameScreen screen = NewGame();
                // The deck's own card list is kept and a copy of its order taken; with secondState
                // at Setup the next steps deal again, and the list's order must change.
                List<Card> cards = Reflect.Get<List<Card>>(Reflect.Get<EuchreDeck>(screen, "deck"), "cards");
                Card[] before = cards.ToArray();
                Reflect.Set(screen, "secondState", "Setup");

                game.Step(100);

                Assert.NotEqual(before, cards.ToArray());
            }
        }

        /// <summary>
        /// The human seat's hand, holding the given cards, with the first one selected.
        /// </summary>
        static PlayerHand HumanHand(GameScreen screen, string codes)
        {
            PlayerHand human = Reflect.Get<PlayerHand[]>(screen, "hands")[0];
            human.ReturnAll(Reflect.Get<EuchreDeck>(screen, "deck"));
            Deal(human, codes);
            return human;
        }

        [Fact]
        public void TheHumanSeatOrdersUpAndCannotNameTheTurnedDownSuit()
        {
            using (TestGame game = TestGame.Start())
            {
                GameScreen screen = NewGame(PlayerHand.AIType.Human);
                while (Reflect.Get<object>(screen, "gameState").ToString() == "Dealing")
                    game.Step(250);
                // After dealing ends the turned-up card is still on top of the deck; with
                // secondState None and currPlayer 0 the human seat bids, and B after a short step
                // orders up, making that suit trump with seat 0 as maker.
                Card.CardSuit up = Reflect.Get<EuchreDeck>(screen, "deck").PeekTop().Suit;
                Reflect.Set(screen, "secondState", "None");
                Reflect.Set(screen, "currPlayer", 0);
                HumanHand(screen, "9C TD JH QS KC");

                game.Step(20);
                game.Press(Keys.B);

                Assert.Equal(up, Reflect.Get<Card.CardSuit>(screen, "trump"));
                Assert.Equal(0, Reflect.Get<int>(screen, "maker"));

                // Round two: the card now on the deck is the turned-down one.
                up = Reflect.Get<EuchreDeck>(screen, "deck").PeekTop().Suit;
                // For round two the selector is moved onto the turned-down suit: B there leaves
                // trump at None, and Right then B names another suit.
                Reflect.Set(screen, "gameState", "TrumpSelection");
                Reflect.Set(screen, "secondState", "PlayerSelecting");
                PlayerHand human = HumanHand(screen, "9C TD JH QS");
                while (human.SelectedSuit != up)
                    human.SelectNext();
                Reflect.Set(screen, "trump", Card.CardSuit.None);
                game.Press(Keys.B);
                Assert.Equal(Card.CardSuit.None, Reflect.Get<Card.CardSuit>(screen, "trump"));
                game.Press(Keys.Right, Keys.B);
                Assert.NotEqual(Card.CardSuit.None, Reflect.Get<Card.CardSuit>(screen, "trump"));
                Assert.NotEqual(up, Reflect.Get<Card.CardSuit>(screen, "trump"));
            }
        }

        [Fact]
        public void TheHumanSeatMustFollowTheLedSuit()
        {
            using (TestGame game = TestGame.Start())
            {
                GameScreen screen = NewGame(PlayerHand.AIType.Human);
                Trick trick = Reflect.Get<Trick>(screen, "trick");
                // Clubs are trump and hearts led, with the human seat to play from 9S, JS and AH;
                // A tries the selected card and Right moves the selection.
                trick.Trump = Card.CardSuit.Clubs;
                trick.Led = Card.CardSuit.Hearts;
                Reflect.Set(screen, "trump", Card.CardSuit.Clubs);
                Reflect.Set(screen, "gameState", "Playing");
                Reflect.Set(screen, "secondState", "PlayerSelecting");
                Reflect.Set(screen, "currPlayer", 0);
                PlayerHand human = HumanHand(screen, "9S JS AH");

                // Neither a side suit nor the left bower, which is trump, follows hearts.
                game.Press(Keys.A);
                game.Press(Keys.Right, Keys.A);
                Assert.Equal(3, human.NumCards);

                // AH alone follows hearts, so it is played into the trick's first slot and two
                // cards remain.
                game.Press(Keys.Right, Keys.A);
                Assert.Equal(2, human.NumCards);
                Assert.Equal(Card.CardRank.Ace, trick.CardAtIndex(0).Rank);

                // Nor does the left bower follow its printed suit; it follows only trump.
                trick.Led = Card.CardSuit.Spades;
                // Playing a card moved the screen out of PlayerSelecting, so it is set again; the
                // refused JS leaves it there for the last try.
                Reflect.Set(screen, "secondState", "PlayerSelecting");
                human = HumanHand(screen, "JS 9S");
                game.Press(Keys.A);
                Assert.Equal(2, human.NumCards);

                trick.Led = Card.CardSuit.Clubs;
                human = HumanHand(screen, "JS 9C");
                game.Press(Keys.A);
                Assert.Equal(1, human.NumCards);
                Assert.Equal(Card.CardRank.Jack, trick.CardAtIndex(0).Rank);
            }
        }
    }
}
