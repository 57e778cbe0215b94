/*
 * Registers a fixed, ordered queue of content files and loader callbacks, then works through it
 * one entry per LoadOne call into a shared key-to-object dictionary. Other code reads the loaded
 * objects back by key with Get. PercentLoaded and Loaded report progress from the same shared
 * index. The index is never reset, so the queue runs once per process. Any Get for a key whose
 * entry has not been reached yet fails, so screens and objects such as dice must be built only
 * after loading completes.
 */
using System.Collections.Generic;
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace CasinoDice.Helpers
{
    /// <summary>
    /// Signature for queue entries that run custom loading code instead of loading a single content
    /// file.
    /// </summary>
    internal delegate void AssetLoad(Microsoft.Xna.Framework.Game game);

    public static class AssetHelper
    {
        /// <summary>
        /// Ordered work queue; entries run strictly in insertion order, so earlier entries (fonts,
        /// textures) are available to later callbacks.
        /// </summary>
        static List<Asset> assets = new List<Asset>();
        /// <summary>
        /// Position of the next queue entry to process; it only ever increases.
        /// </summary>
        static int index = 0;
        /// <summary>
        /// Loaded content keyed by name; writing an existing key replaces the earlier object.
        /// </summary>
        static Dictionary<string, Object> data = new Dictionary<string, Object>();

        /// <summary>
        /// Integer division truncates: the queue holds 48 entries, so after 12 it reports 1200/48 =
        /// 25, and after 47 it reports 97 rather than 98.
        /// </summary>
        public static int PercentLoaded
        {
            get { return (100 * index) / assets.Count; }
        }

        /// <summary>
        /// True once every queue entry has been processed; from then on LoadOne does nothing but
        /// return true.
        /// </summary>
        public static bool Loaded
        {
            get { return index >= assets.Count; }
        }

        public static BlendState blendAlpha = null;
        public static BlendState blendColor = null;

        /// <summary>
        /// Order matters: FirstLoad comes first so the fonts and placeholder texture exist before
        /// anything else, and LoadPlayers runs after all textures and sounds are registered.
        /// </summary>
        static AssetHelper()
        {
            assets.Add(new Asset(FirstLoad));
            assets.Add(new Asset(BackgroundMusic));
            assets.Add(new Asset("Blank", "CommonTextures/Blank", typeof(Texture2D)));
            assets.Add(new Asset("EmptyGameButton", "Screens/MenuScreen/EmptyGameButton", typeof(Texture2D)));
            assets.Add(new Asset("SmallEmptyButton", "Screens/MenuScreen/SmallEmptyButton", typeof(Texture2D)));
            assets.Add(new Asset("DisabledEmptyGameButton", "Screens/MenuScreen/DisabledEmptyGameButton", typeof(Texture2D)));
            assets.Add(new Asset("Logo", "Screens/MenuScreen/Logo", typeof(Texture2D)));
            assets.Add(new Asset("PopupBackground", "Screens/ChoosePlayerScreen/PopupBackground", typeof(Texture2D)));
            assets.Add(new Asset("Background", "Screens/GameplayScreen/Background", typeof(Texture2D)));
            assets.Add(new Asset("BlueChip", "Screens/GameplayScreen/BlueChip", typeof(Texture2D)));
            assets.Add(new Asset("GreenChip", "Screens/GameplayScreen/GreenChip", typeof(Texture2D)));
            assets.Add(new Asset("RedChip", "Screens/GameplayScreen/RedChip", typeof(Texture2D)));
            assets.Add(new Asset("ActiveScoreBubble", "Screens/GameplayScreen/ActiveScoreBubble", typeof(Texture2D)));
            assets.Add(new Asset("ActiveDiceBubble", "Screens/GameplayScreen/ActiveDiceBubble", typeof(Texture2D)));
            assets.Add(new Asset("BlackOverlay", "Screens/GameplayScreen/BlackOverlay", typeof(Texture2D)));
            assets.Add(new Asset("SoundChip", "Screens/GameplayScreen/SoundChip", typeof(Texture2D)));
            assets.Add(new Asset("NoSoundChip2", "Screens/GameplayScreen/NoSoundChip2", typeof(Texture2D)));
            assets.Add(new Asset("DiceRed1", "Objects/DiceRed1", typeof(Texture2D)));
            assets.Add(new Asset("DiceRed2", "Objects/DiceRed2", typeof(Texture2D)));
            assets.Add(new Asset("DiceRed3", "Objects/DiceRed3", typeof(Texture2D)));
            assets.Add(new Asset("DiceRed4", "Objects/DiceRed4", typeof(Texture2D)));
            assets.Add(new Asset("DiceRed5", "Objects/DiceRed5", typeof(Texture2D)));
            assets.Add(new Asset("DiceRed6", "Objects/DiceRed6", typeof(Texture2D)));
            assets.Add(new Asset("DiceYellow1", "Objects/DiceYellow1", typeof(Texture2D)));
            assets.Add(new Asset("DiceYellow2", "Objects/DiceYellow2", typeof(Texture2D)));
            assets.Add(new Asset("DiceYellow3", "Objects/DiceYellow3", typeof(Texture2D)));
            assets.Add(new Asset("DiceYellow4", "Objects/DiceYellow4", typeof(Texture2D)));
            assets.Add(new Asset("DiceYellow5", "Objects/DiceYellow5", typeof(Texture2D)));
            assets.Add(new Asset("DiceYellow6", "Objects/DiceYellow6", typeof(Texture2D)));
            assets.Add(new Asset("DiceWhite1", "Objects/DiceWhite1", typeof(Texture2D)));
            assets.Add(new Asset("DiceWhite2", "Objects/DiceWhite2", typeof(Texture2D)));
            assets.Add(new Asset("DiceWhite3", "Objects/DiceWhite3", typeof(Texture2D)));
            assets.Add(new Asset("DiceWhite4", "Objects/DiceWhite4", typeof(Texture2D)));
            assets.Add(new Asset("DiceWhite5", "Objects/DiceWhite5", typeof(Texture2D)));
            assets.Add(new Asset("DiceWhite6", "Objects/DiceWhite6", typeof(Texture2D)));
            assets.Add(new Asset("Click", "Sounds/Click", typeof(SoundEffect)));
            assets.Add(new Asset("ScoreSound", "Sounds/ScoreSound", typeof(SoundEffect)));
            assets.Add(new Asset("DiceShake2", "Sounds/DiceShake2", typeof(SoundEffect)));
            assets.Add(new Asset("ColorSpectrum", "Screens/CustomDieColorScreen/ColorSpectrum", typeof(Texture2D)));
            assets.Add(new Asset("OtherGames", "Screens/OtherGamesScreen/OtherGames", typeof(Texture2D)));
            assets.Add(new Asset("HSBG", "Screens/StatsScreen/HighScores", typeof(Texture2D)));
            assets.Add(new Asset("PreviousButton", "Screens/StatsScreen/PreviousButton", typeof(Texture2D)));
            assets.Add(new Asset("PreviousButtonDisabled", "Screens/StatsScreen/PreviousButtonDisabled", typeof(Texture2D)));
            assets.Add(new Asset("NextButton", "Screens/StatsScreen/NextButton", typeof(Texture2D)));
            assets.Add(new Asset("NextButtonDisabled", "Screens/StatsScreen/NextButtonDisabled", typeof(Texture2D)));
            assets.Add(new Asset(AddSounds));
            assets.Add(new Asset(LoadPlayers));
            assets.Add(new Asset(FinishedLoading));
        }

        /// <summary>
        /// Processes exactly one queue entry per call and returns false while it did work, true
        /// only when nothing was left. Calling it repeatedly spreads loading over many calls so
        /// progress can be shown between them.
        /// </summary>
        public static bool LoadOne(Game game)
        {
            if (index < assets.Count)
            {
                Asset asset = assets[index];
                // Content entries are dispatched on their stored type; an entry whose type matches
                // none of these branches is skipped, but the index still advances.
                if (asset.Type == typeof(Texture2D))
                {
                    data[asset.Key] = game.Content.Load<Texture2D>(asset.Loc);
                }
                else if (asset.Type == typeof(Model))
                {
                    data[asset.Key] = game.Content.Load<Model>(asset.Loc);
                }
                else if (asset.Type == typeof(SpriteFont))
                {
                    data[asset.Key] = game.Content.Load<SpriteFont>(asset.Loc);
                }
                else if (asset.Type == typeof(Song))
                {
                    data[asset.Key] = game.Content.Load<Song>(asset.Loc);
                }
                else if (asset.Type == typeof(SoundEffect))
                {
                    data[asset.Key] = game.Content.Load<SoundEffect>(asset.Loc);
                }
                else if (asset.Type == typeof(Delegate))
                {
                    asset.Call(game);
                }
                index++;

                return false;
            }
            return true;

        }

        /// <summary>
        /// Throws KeyNotFoundException if the key has not been loaded yet, and InvalidCastException
        /// if T does not match the stored object's type.
        /// </summary>
        public static T Get<T>(string key) { return (T)data[key]; }

        static void AddSounds(Game game)
        {

        }

        static void AddSoundToSoundManager(string key)
        {
        }

        /// <summary>
        /// Loads the placeholder texture and four fonts under their own keys; together they count
        /// as a single step toward PercentLoaded.
        /// </summary>
        static void FirstLoad(Game game)
        {
            data["PlaceHolder"] = game.Content.Load<Texture2D>("Screens/ChoosePlayerScreen/PlaceHolder");
            data["MainFont"] = game.Content.Load<SpriteFont>("Fonts/MainFont");
            data["PlayerSlotFont"] = game.Content.Load<SpriteFont>("Fonts/PlayerSlotFont");
            data["GameMenuFont"] = game.Content.Load<SpriteFont>("Fonts/GameMenuFont");
            data["GameFont"] = game.Content.Load<SpriteFont>("Fonts/GameFont");
        }

        static void BackgroundMusic(Game game)
        {

        }

        static void FinishedLoading(Game game)
        {

        }

        /// <summary>
        /// Runs the player manager's disk loading, which reads every stored profile and refreshes
        /// its stored-player count.
        /// </summary>
        static void LoadPlayers(Game game)
        {
            GameState.PlayerManager.LoadPlayers();
        }
    }

    /// <summary>
    /// One queue entry. Content entries set Key, Loc and Type and leave Call null; callback entries
    /// set only Call, with Type as the marker.
    /// </summary>
    internal class Asset
    {
        public string Key;
        public string Loc;
        public Type Type;
        public AssetLoad Call;

        public Asset(string key, string loc, Type type)
        {
            Key = key;
            Loc = loc;
            Type = type;
        }

        /// <summary>
        /// Key and Loc stay null here, so LoadOne must never treat a callback entry as a content
        /// load.
        /// </summary>
        public Asset(AssetLoad loader)
        {
            Call = loader;
            Type = typeof(Delegate);
        }
    }
}
