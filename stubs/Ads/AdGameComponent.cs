// Stand-in for Microsoft's PubCenter ad SDK for XNA. No ad network is reachable here, so no ad is
// ever served: on the component's first Update each ad reports an error, as the real one does
// when no ad comes, and Draw draws nothing.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Microsoft.Advertising
{
    public class AdErrorEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Advertising.Mobile.Xna
{
    public class DrawableAd
    {
        bool visible = true;

        public event EventHandler<AdErrorEventArgs> ErrorOccurred;
        public event EventHandler AdRefreshed;
        public event EventHandler VisibleChanged;

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                if (VisibleChanged != null)
                    VisibleChanged(this, EventArgs.Empty);
            }
        }

        internal void ReportNoAd()
        {
            if (ErrorOccurred != null)
                ErrorOccurred(this, new AdErrorEventArgs());
        }
    }

    public class AdGameComponent : DrawableGameComponent
    {
        readonly List<DrawableAd> ads = new List<DrawableAd>();
        bool updated;

        public static AdGameComponent Current { get; private set; }

        AdGameComponent(Game game)
            : base(game)
        {
        }

        public static void Initialize(Game game, string applicationId)
        {
            Current = new AdGameComponent(game);
        }

        public DrawableAd CreateAd(string adUnitId, Rectangle area, bool autoRefresh)
        {
            DrawableAd ad = new DrawableAd();
            ads.Add(ad);
            return ad;
        }

        public override void Update(GameTime gameTime)
        {
            if (updated)
                return;
            updated = true;
            foreach (DrawableAd ad in ads)
                ad.ReportNoAd();
        }

        public override void Draw(GameTime gameTime)
        {
        }
    }
}
