/*
 * Shows one panel per saved player profile in a horizontal carousel that the Previous and Next
 * arrows slide between. Activate loads the profiles and gives panel i a starting X of 480 * i, and
 * the arrow handlers change currentIndex and raise a moving flag. Each Update enables or disables
 * the arrows from currentIndex, then MoveNext or MovePrevious shifts every panel 10 px per frame
 * until the selected panel's X is 0. Draw renders each panel's background, photo, name, total and
 * per-category numbers at its current X, and the pause input returns to a new MenuScreen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;

using CasinoDice.Helpers;
using CasinoDice.Player;

namespace CasinoDice.Screens
{
    internal class StatsScreen : GameScreen
    {
        /// <summary>
        /// Filled in Activate; its Count bounds currentIndex and sets how many panels Draw renders.
        /// </summary>
        List<PlayerProfile> playerProfileList;

        /// <summary>
        /// Each entry is a panel's left X; all entries move together by the same amount, so their
        /// 480 px spacing holds. Draw indexes it in step with playerProfileList, so it needs an
        /// entry for every profile.
        /// </summary>
        List<Vector2> PanelPositionList;
        /// <summary>
        /// Index of the panel the carousel slides to; the handlers never move it below 0 and only
        /// raise it while it is below Count - 1.
        /// </summary>
        int currentIndex = 0;

        Button previousButton;
        Button nextButton;
        Button submitButton;

        /// <summary>
        /// Set by the click handlers and cleared by MoveNext or MovePrevious once the current panel
        /// reaches X 0; each handler clears the other flag, so at most one slide runs at a time.
        /// </summary>
        bool MovingNext;
        bool MovingPrevious;

        public StatsScreen(): base()
        {}

        /// <summary>
        /// The lists and buttons are built here rather than in the constructor, so Update, Draw and
        /// HandleInput depend on Activate having run first.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            playerProfileList = new List<PlayerProfile>();
            PanelPositionList = new List<Vector2>();
            
            // With a count of 3 the panels start at X 0, 480 and 960, so the first sits at 0 and
            // the rest lie to its right; with a count of 0 the list stays empty, and Update then
            // disables both arrows while Draw shows no panels.
            for (int i = 0; i < GameState.PlayerManager.TotalPlayerCount; i++)
            {
                playerProfileList = GameState.PlayerManager.LoadPlayers();
                PanelPositionList.Add(new Vector2(480 * i, 0));
            }
            InitializeButtons();
            
            base.Activate(instancePreserved);
        }

        private void InitializeButtons()
        {

            previousButton = new Button(AssetHelper.Get<Texture2D>("PreviousButton"),
                    new Vector2(0.0f, 680));
            previousButton.ClickedEvent += new Button.Clicked(previousButton_ClickedEvent);
            previousButton.DisabledTexture = AssetHelper.Get<Texture2D>("PreviousButtonDisabled");
            // Scale starts equal to MinZoomSize, so the arrow begins at its smaller size.
            previousButton.Sprite.Scale = new Vector2(0.5f, 0.5f);
            previousButton.Sprite.MaxZoomSize = new Vector2(0.6f, 0.6f);
            previousButton.Sprite.MinZoomSize = new Vector2(0.5f, 0.5f);

            nextButton = new Button(AssetHelper.Get<Texture2D>("NextButton"),
                    new Vector2(360.0f, 680));
            nextButton.ClickedEvent += new Button.Clicked(nextButton_ClickedEvent);
            nextButton.DisabledTexture = AssetHelper.Get<Texture2D>("NextButtonDisabled");
            nextButton.Sprite.Scale = new Vector2(0.5f, 0.5f);
            nextButton.Sprite.MaxZoomSize = new Vector2(0.6f, 0.6f);
            nextButton.Sprite.MinZoomSize = new Vector2(0.5f, 0.5f);

            submitButton = new Button(AssetHelper.Get<Texture2D>("SmallEmptyButton"),
                    new Vector2(150.0f, 720f));
            submitButton.ClickedEvent += new Button.Clicked(submitButton_ClickedEvent);
        }

        void submitButton_ClickedEvent(Button button, EventArgs e)
        {
        }

        void nextButton_ClickedEvent(Button button, EventArgs e)
        {
            MovingNext = true;
            MovingPrevious = false;
            // At the last profile the index stays put but MovingNext is still set, so MoveNext
            // shifts all panels 10 px left for one frame and back the next, after which the flag
            // clears.
            if (currentIndex < playerProfileList.Count - 1)
            {
                currentIndex = currentIndex + 1;
            }
        }

        void previousButton_ClickedEvent(Button button, EventArgs e)
        {
            MovingPrevious = true;
            MovingNext = false;
            if (currentIndex > 0)
            {
                currentIndex = currentIndex - 1;
            }
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Both arrows are re-enabled every frame and then disabled at the ends, so their state
            // always follows currentIndex and the list size; with one profile both end up
            // disabled.
            previousButton.Enabled = true;
            nextButton.Enabled = true;
            
            if (currentIndex <= 0)
            {
                previousButton.Enabled = false;
            }
            if (currentIndex >= playerProfileList.Count - 1)
            {
                nextButton.Enabled = false;
            }

            nextButton.Update(gameTime);
            previousButton.Update(gameTime);
            // Both are called every frame, but at most one flag is set, so panels move at most 10
            // px per frame.
            MoveNext();
            MovePrevious();
            AdHelper.Update(gameTime);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Same steps as MoveNext; the direction comes from the sign of the current panel's X, not
        /// from which arrow was pressed.
        /// </summary>
        private void MovePrevious()
        {
            if (MovingPrevious)
            {
                // A negative X means the target panel lies left of X 0, so every panel moves right
                // by 10; otherwise every panel moves left by 10.
                if (PanelPositionList[currentIndex].X < 0)
                {
                    for (int i = 0; i < PanelPositionList.Count; i++)
                    {
                        PanelPositionList[i] = new Vector2((PanelPositionList[i].X + 10), 0);
                    }
                }
                else
                {
                    for (int i = 0; i < PanelPositionList.Count; i++)
                    {
                        PanelPositionList[i] = new Vector2((PanelPositionList[i].X - 10), 0);
                    }
                }
                // The exact X == 0 test is reached because positions start at multiples of 480 and
                // change by 10, so they stay multiples of 10 even when a click changes the target
                // mid-slide.
                if (PanelPositionList[currentIndex].X == 0)
                {
                    MovingPrevious = false;
                }
            }
        }
        /// <summary>
        /// From index 0 to 1, panel 1 starts at X 480, so every panel moves -10 each frame; after
        /// 48 frames panel 1 is at 0, panel 0 at -480, and MovingNext clears.
        /// </summary>
        private void MoveNext()
        {
            if (MovingNext)
            {
                if (PanelPositionList[currentIndex].X < 0)
                {
                    for (int i = 0; i < PanelPositionList.Count; i++)
                    {
                        PanelPositionList[i] = new Vector2((PanelPositionList[i].X + 10), 0);
                    }
                }
                else
                {
                    for (int i = 0; i < PanelPositionList.Count; i++)
                    {
                        PanelPositionList[i] = new Vector2((PanelPositionList[i].X - 10), 0);
                    }
                }
                if (PanelPositionList[currentIndex].X == 0)
                {
                    MovingNext = false;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            for (int i = 0; i < playerProfileList.Count; i++)
            {
                // Every profile gets a 480 by 820 background at its panel's X and Y -20, even when
                // its data is null.
                spriteBatch.Draw(AssetHelper.Get<Texture2D>("HSBG"),
                    new Rectangle(
                        (int)PanelPositionList[i].X,
                        -20,
                        480,
                        820),
                    Color.White);
                // Photo, name and numbers are drawn only when both the profile and its PlayerStats
                // are non-null, and each position is offset from the panel's X so the text slides
                // with it.
                if (playerProfileList[i] != null && playerProfileList[i].PlayerStats != null)
                {

                    spriteBatch.Draw(playerProfileList[i].Photo,
                        new Vector2(PanelPositionList[i].X + 20, 90),
                        Color.White);
                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].Name,
                        new Vector2(PanelPositionList[i].X + 110, 100),
                        Color.White);
                    // The result of GetTotalStatsScore is drawn directly as the panel's total
                    // line.
                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        PlayerManager.GetTotalStatsScore(playerProfileList[i].PlayerStats),
                        new Vector2(PanelPositionList[i].X + 110, 130),
                        Color.White);

                    // Left-column values sit at panel X + 160 with rows from Y 200 to 605; the
                    // right column starting below uses X + 370 with nearly the same rows.
                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalOneScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 160, 200),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalThreeScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 160, 260),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalFiveScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 160, 315),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalTOKScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 160, 370),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalFHScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 160, 430),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalLRGSTRScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 160, 490),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalDiceScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 160, 545),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalUpperBonusScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 160, 605),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalTwoScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 370, 200),
                        Color.White);


                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalFourScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 370, 260),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalSixScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 370, 315),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalFOKScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 370, 370),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalSMLSTRScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 370, 430),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalChanceScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 370, 490),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.TotalDiceBonusScore.ToString(),
                        new Vector2(PanelPositionList[i].X + 370, 540),
                        Color.White);

                    spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                        playerProfileList[i].PlayerStats.GamesPlayed.ToString(),
                        new Vector2(PanelPositionList[i].X + 370, 605),
                        Color.White);
                }
            }

            // The arrows are drawn after every panel, so they stay on top and do not move with the
            // carousel.
            previousButton.Draw(spriteBatch);
            nextButton.Draw(spriteBatch);

            spriteBatch.End();
            AdHelper.Draw(gameTime, spriteBatch);
            base.Draw(gameTime);
        }
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            nextButton.HandleInput(input);
            previousButton.HandleInput(input);

            // The pause/back input leaves to a new MenuScreen, whose constructor reloads the saved
            // game.
            if (input.IsPauseGame(null))
            {
                ExitScreen();
                ScreenManager.AddScreen(new MenuScreen(), null);
            }
            base.HandleInput(gameTime, input);
        }
    }
}
