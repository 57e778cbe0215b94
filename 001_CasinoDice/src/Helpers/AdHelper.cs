using System;
using System.IO.IsolatedStorage;
using Microsoft.Advertising;
using Microsoft.Advertising.Mobile.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AdDuplex.Xna;

namespace CasinoDice.Helpers
{
    /// <summary>
    /// Includes functions to call adverts from PubCenter and AdDuplex.
    /// <para> ONLY MATTERS IF USING ADS! </para>
    /// </summary>
    static class AdHelper
    {
        #region Private Variables
        /// <summary>
        /// Where the AdDuplex banner is drawn.
        /// </summary>
        static Vector2 AdPosition;
        static AdManager AdManager;
        static Microsoft.Advertising.Mobile.Xna.AdGameComponent pubCenterAdGameComponent;
        static DrawableAd pubCenterBannerAd;
        #endregion

        #region Initialization/Unload
        /// <summary>
        /// Initialize both PubCenter and AdDuplex adverts
        /// <para> ONLY MATTERS IF USING ADS! </para>
        /// </summary>
        public static void InitializeAds(Game game, string pubCenterAppId, string pubCenterAdUnitId, string adDuplexAppId)
        {
            //Initialize the ad component
            Microsoft.Advertising.Mobile.Xna.AdGameComponent.Initialize(game, pubCenterAppId);
            // The component must be initialized before Current is read.
            pubCenterAdGameComponent = Microsoft.Advertising.Mobile.Xna.AdGameComponent.Current;

            //Create a banner ad and add it the component
            pubCenterBannerAd = pubCenterAdGameComponent.CreateAd(pubCenterAdUnitId, new Rectangle(0, 0, 480, 80), true);
            pubCenterAdGameComponent.Visible = true;

            //Initialize AdDuplex
            AdManager = new AdManager(game, adDuplexAppId);

            AdManager.RefreshInterval = 20;
            AdManager.IsTest = false;
            // AdDuplex starts hidden and is shown only when the PubCenter banner or its component
            // becomes hidden, or reports an error.
            AdManager.Visible = false;
            // The banner and the AdDuplex manager must both exist before the handlers are
            // attached, since every handler touches both.
            AdManager.LoadContent();

            //Add event handlers
            pubCenterBannerAd.ErrorOccurred += new EventHandler<Microsoft.Advertising.AdErrorEventArgs>(pubCenterBannerAd_ErrorOccurred);
            pubCenterBannerAd.AdRefreshed += new EventHandler(pubCenterBannerAd_AdRefreshed);
            pubCenterBannerAd.VisibleChanged += new EventHandler(pubCenterBannerAd_VisibleChanged);
            pubCenterAdGameComponent.VisibleChanged += new EventHandler<EventArgs>(pubCenterAdGameComponent_VisibleChanged);
        }
        #endregion

        #region Events
        /// <summary>
        /// If Pubcenter's game component is not visible, show AdDuplex's ad
        /// </summary>
        static void pubCenterAdGameComponent_VisibleChanged(object sender, EventArgs e)
        {
            // Exactly one network is visible at a time: AdDuplex is shown whenever PubCenter is
            // hidden.
            if (!pubCenterAdGameComponent.Visible)
                AdManager.Visible = true;
            else
                AdManager.Visible = false;
        }

        /// <summary>
        /// If Pubcenter's drawable component is not visible, show AdDuplex's ad
        /// </summary>
        static void pubCenterBannerAd_VisibleChanged(object sender, EventArgs e)
        {
            if (!pubCenterBannerAd.Visible)
                AdManager.Visible = true;
            else
                AdManager.Visible = false;
        }

        /// <summary>
        /// Show Pubcenter's ad and hide AdDuplex's
        /// </summary>
        static void pubCenterBannerAd_AdRefreshed(object sender, EventArgs e)
        {
            // A fresh PubCenter ad brings PubCenter back and hides AdDuplex.
            pubCenterBannerAd.Visible = true;
            pubCenterAdGameComponent.Visible = true;
            AdManager.Visible = false;
        }

        /// <summary>
        /// Hide Pubcenter's ad and show AdDuplex's
        /// </summary>
        static void pubCenterBannerAd_ErrorOccurred(object sender, AdErrorEventArgs e)
        {
            // Hiding PubCenter here also triggers the VisibleChanged handlers, which agree with
            // showing AdDuplex.
            pubCenterBannerAd.Visible = false;
            pubCenterAdGameComponent.Visible = false;
            AdManager.Visible = true;
        }
        #endregion

        #region Update and Draw
        /// <summary>
        /// Updates the ads wrt the <see cref="GameTime">GameTime</see>
        /// </summary>
        /// <param name="gameTime"> Snapshot of the current game time values </param>
        public static void Update(GameTime gameTime)
        {
            //Update the ads
            if (pubCenterAdGameComponent != null)
                pubCenterAdGameComponent.Update(gameTime);
            if (AdManager != null)
                AdManager.Update(gameTime);
        }

        /// <summary>
        /// Draws the ads and updates wrt the <see cref="GameTime">GameTime</see>
        /// </summary>
        /// <param name="gameTime"> Snapshot of the current game time values </param>
        /// <param name="spriteBatch"> <see cref="SpriteBatch">SpriteBatch</see> object that gets drawn onto the screen </param>
        public static void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            //Draw the ads
            if (pubCenterAdGameComponent != null)
                if (pubCenterAdGameComponent.Visible)
                    pubCenterAdGameComponent.Draw(gameTime);
            if (AdManager != null)
                if (AdManager.Visible)
                    AdManager.Draw(spriteBatch, AdPosition, true);
        }
        #endregion
    }
}
