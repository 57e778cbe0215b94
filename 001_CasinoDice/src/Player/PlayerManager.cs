/*
 * Tracks the players chosen for a game (up to four profiles, each placed in one of four screen
 * slots) and persists each profile to isolated storage as three files. The three files are an XML
 * profile "Player<ID>", a photo "<ID>.png" and XML stats "Stats<ID>". TotalPlayerCount caches how
 * many profile files are on disk and is recounted after every save, load-all and delete. The slot
 * list is built lazily and repositioned by index after removals, so slot order decides on-screen
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using CasinoDice.Objects;

namespace CasinoDice.Player
{
    public class PlayerManager
    {

        /// <summary>
        /// Profiles chosen for the current game, in the order they were added; AddPlayer caps it at
        /// four.
        /// </summary>
        List<PlayerProfile> m_PlayerProfileList;
        List<PlayerSlot> m_PlayerSlotList;
        /// <summary>
        /// Cached number of profile files in storage, refreshed by CountAllPlayers.
        /// </summary>
        int m_TotalPlayerCount;

        /// <summary>
        /// Created on first access as four empty slots with fixed positions. ClearPlayers nulls it
        /// so the next access starts fresh; the setter replaces the list without repositioning.
        /// </summary>
        public List<PlayerSlot> PlayerSlotList
        {
            get
            {
                if (m_PlayerSlotList == null)
                {
                    m_PlayerSlotList = new List<PlayerSlot>();

                    m_PlayerSlotList.Add(new PlayerSlot());
                    m_PlayerSlotList.Add(new PlayerSlot());
                    m_PlayerSlotList.Add(new PlayerSlot());
                    m_PlayerSlotList.Add(new PlayerSlot());

                    SetPlayerSlotPositions();
                }

                return m_PlayerSlotList;
            }
            set
            {
                m_PlayerSlotList = value;
            }
        }

        /// <summary>
        /// Positions come from list index, not from the slot itself: x = 32 + 112*i (32, 144, 256,
        /// 368), y = 32. The list must hold at least four slots.
        /// </summary>
        private void SetPlayerSlotPositions()
        {
            m_PlayerSlotList[0].Position = new Vector2(32,32);
            m_PlayerSlotList[1].Position = new Vector2(144, 32);
            m_PlayerSlotList[2].Position = new Vector2(256, 32);
            m_PlayerSlotList[3].Position = new Vector2(368, 32);
        }

        public int TotalPlayerCount
        {
            get { return m_TotalPlayerCount; }
            set { m_TotalPlayerCount = value; }
        }
        /// <summary>
        /// Counts filled slots and returns one less, for example three filled slots give 2 and no
        /// filled slots give -1.
        /// </summary>
        public int PlayerCount
        {
            get
            {
                int count = 0;

                foreach (PlayerSlot slot in PlayerSlotList)
                {
                    if (slot.PlayerProfile != null)
                    {
                        count++;
                    }
                }
                return count - 1;
            }
        }


        public PlayerManager()
        {
            m_PlayerProfileList = new List<PlayerProfile>();
            m_TotalPlayerCount = CountAllPlayers();
        }

        public void ClearPlayers()
        {
            m_PlayerProfileList.Clear();

            if (m_PlayerSlotList != null)
            {
                m_PlayerSlotList.Clear();
                m_PlayerSlotList = null;
            }
        }

        /// <summary>
        /// The nth profile added goes into slot n-1, for example the second profile fills slot 1.
        /// Once four profiles are held, further calls are ignored.
        /// </summary>
        public void AddPlayer(PlayerProfile playerProfile)
        {
            if (m_PlayerProfileList.Count < 4)
            {
                m_PlayerProfileList.Add(playerProfile);

                if (m_PlayerProfileList.Count == 1)
                {
                    PlayerSlotList[0].PlayerProfile = playerProfile;
                }
                if (m_PlayerProfileList.Count == 2)
                {
                    PlayerSlotList[1].PlayerProfile = playerProfile;
                }
                if (m_PlayerProfileList.Count == 3)
                {
                    PlayerSlotList[2].PlayerProfile = playerProfile;
                }
                if (m_PlayerProfileList.Count == 4)
                {
                    PlayerSlotList[3].PlayerProfile = playerProfile;
                }
            }
        }

        /// <summary>
        /// Drops the profile from the game and empties the first slot holding that ID. It then
        /// sorts the slots with PlayerSlotProfileSort and reassigns positions by new index so the
        /// row stays laid out left to right. Storage files are left untouched.
        /// </summary>
        public void RemovePlayer(string playerID)
        {

            m_PlayerProfileList.Remove(GetByPlayerID(playerID));

            foreach (PlayerSlot sp in m_PlayerSlotList)
            {
                if (sp.PlayerProfile != null && sp.PlayerProfile.ID == playerID)
                {
                    sp.PlayerProfile = null;
                    break;
                }
            }
            m_PlayerSlotList.Sort(PlayerSlot.PlayerSlotProfileSort);
            SetPlayerSlotPositions();
        }

        /// <summary>
        /// Returns null rather than throwing when p is past the end of the list.
        /// </summary>
        internal PlayerProfile GetPlayer(int p)
        {
            if(m_PlayerProfileList.Count > p)
            {
                return m_PlayerProfileList[p];
            }
            return null;
        }

        /// <summary>
        /// p indexes the in-game profile list, so an out-of-range value throws from the list
        /// indexer.
        /// </summary>
        internal void SavePlayer(int p)
        {
            SavePlayer(m_PlayerProfileList[p]);
            m_TotalPlayerCount = CountAllPlayers();
        }

        /// <summary>
        /// FileMode.Create overwrites any earlier files for the same ID. Only ID and Name go into
        /// the profile file, through a separate serializable type; the photo is written as PNG at
        /// its full size.
        /// </summary>
        internal void SavePlayer(PlayerProfile player)
        {
           
            // Create the file on the disk.
            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (IsolatedStorageFileStream stream =
                       new IsolatedStorageFileStream("Player" + player.ID, FileMode.Create,
                                                     isolatedStorage))
                {

                    //Writing player profile
                    PlayerProfileSerializable serializablePlayerProfile = new PlayerProfileSerializable();
                    serializablePlayerProfile.ID = player.ID;
                    serializablePlayerProfile.Name = player.Name;
                    XmlSerializer serializer = new XmlSerializer(typeof(PlayerProfileSerializable));

                    serializer.Serialize(stream, serializablePlayerProfile);

                    stream.Close();
                }

                //Writing player photo
                using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(player.ID + ".png", FileMode.Create, isolatedStorage))
                {
                    player.Photo.SaveAsPng(stream, player.Photo.Width, player.Photo.Height);
                    stream.Close();
                }

                //Writing player stats
                using (IsolatedStorageFileStream stream =
                       new IsolatedStorageFileStream("Stats" + player.ID, FileMode.Create,
                                                     isolatedStorage))
                {

                    PlayerStats serializablePlayerStats = player.PlayerStats;
                    XmlSerializer serializer = new XmlSerializer(typeof(PlayerStats));

                    serializer.Serialize(stream, serializablePlayerStats);

                    stream.Close();
                }
            }

            m_TotalPlayerCount = CountAllPlayers();
        }

        /// <summary>
        /// The name filter and the StartsWith check both restrict the count to profile files. Photo
        /// and stats files are named "&lt;ID&gt;.png" and "Stats&lt;ID&gt;", so they are not
        /// counted.
        /// </summary>
        private int CountAllPlayers()
        {
            int count = 0;
            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string[] fileNames = isolatedStorage.GetFileNames("Player*");
                if (fileNames.Length > 0)
                {
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        if (fileNames[i].StartsWith("Player"))
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// The profile and photo files must both exist, since they are opened with FileMode.Open.
        /// Stats are optional: a missing or unreadable stats file yields fresh PlayerStats instead
        /// of an error.
        /// </summary>
        internal PlayerProfile LoadPlayer(string playerID)
        {
            PlayerProfile newPlayerProfile = null;
            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (var stream = new IsolatedStorageFileStream("Player" + playerID, FileMode.Open, isolatedStorage))
                {

                    newPlayerProfile = new PlayerProfile();
                    XmlSerializer serializer = new XmlSerializer(typeof(PlayerProfileSerializable));
                    PlayerProfileSerializable serializablePlayerProfile =
                        (PlayerProfileSerializable)serializer.Deserialize(stream);
                    newPlayerProfile.ID = serializablePlayerProfile.ID;
                    newPlayerProfile.Name = serializablePlayerProfile.Name;

                    stream.Close();
                }

                // The photo name uses the ID read from the file, not the playerID argument.
                using (var stream = new IsolatedStorageFileStream(newPlayerProfile.ID + ".png", FileMode.Open, isolatedStorage))
                {
                    newPlayerProfile.Photo = Texture2D.FromStream(GameState.GraphicsDevice, stream);
                }

                if (isolatedStorage.FileExists("Stats" + newPlayerProfile.ID))
                {
                    using (IsolatedStorageFileStream playerStats =
                       new IsolatedStorageFileStream("Stats" + newPlayerProfile.ID, FileMode.Open,
                                                     isolatedStorage))
                    {
                        try
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(PlayerStats));
                            newPlayerProfile.PlayerStats = (PlayerStats)serializer.Deserialize(playerStats);
                        }
                        catch (Exception)
                        {
                            newPlayerProfile.PlayerStats = new PlayerStats();
                        }
                    }
                }
                else
                {
                    newPlayerProfile.PlayerStats = new PlayerStats();
                }
            }

            return newPlayerProfile;
        }

        /// <summary>
        /// Reads every stored profile with its photo and stats into a new list, following the same
        /// per-player rules as LoadPlayer. It does not add them to the in-game profile list or
        /// slots.
        /// </summary>
        internal List<PlayerProfile> LoadPlayers()
        {
            List<PlayerProfile> playerProfiles = new List<PlayerProfile>();
            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string[] fileNames = isolatedStorage.GetFileNames("Player*");

                if (fileNames.Length > 0)
                {
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        if (fileNames[i].StartsWith("Player"))
                        {
                            PlayerProfile newPlayerProfile = new PlayerProfile();
                            using (var stream = new IsolatedStorageFileStream(fileNames[i], FileMode.Open, isolatedStorage))
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(PlayerProfileSerializable));
                                PlayerProfileSerializable serializablePlayerProfile = (PlayerProfileSerializable)serializer.Deserialize(stream);
                                newPlayerProfile.ID = serializablePlayerProfile.ID;
                                newPlayerProfile.Name = serializablePlayerProfile.Name;
                                stream.Close();
                            }

                            using (var stream = new IsolatedStorageFileStream(newPlayerProfile.ID + ".png", FileMode.Open, isolatedStorage))
                            {
                                newPlayerProfile.Photo = Texture2D.FromStream(GameState.GraphicsDevice, stream);
                            }

                            if (isolatedStorage.FileExists("Stats" + newPlayerProfile.ID))
                            {
                                using (IsolatedStorageFileStream playerStats = new IsolatedStorageFileStream("Stats" + newPlayerProfile.ID, FileMode.Open, isolatedStorage))
                                {
                                    try
                                    {
                                        XmlSerializer serializer = new XmlSerializer(typeof(PlayerStats));
                                        newPlayerProfile.PlayerStats = (PlayerStats)serializer.Deserialize(playerStats);
                                    }
                                    catch (Exception)
                                    {
                                        newPlayerProfile.PlayerStats = new PlayerStats();
                                    }
                                }
                            }
                            else
                            {
                                newPlayerProfile.PlayerStats = new PlayerStats();
                            }

                            playerProfiles.Add(newPlayerProfile);
                        }
                    }
                }
            }
            m_TotalPlayerCount = CountAllPlayers();
            return playerProfiles;
        }

        /// <summary>
        /// Linear search of the in-game profiles; returns null when the ID is not among them.
        /// </summary>
        private PlayerProfile GetByPlayerID(string playerID)
        {
            foreach (PlayerProfile profile in m_PlayerProfileList)
            {
                if (profile.ID == playerID)
                {
                    return profile;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the player from the slots and in-game list, then deletes its files. All three
        /// deletions run only when the photo exists, so a player without a photo keeps its profile
        /// and stats files.
        /// </summary>
        internal void DeletePlayerFromDisk(string playerID)
        {
            //Find the player in the current slots
            //and remove it
            PlayerProfile playerToDelete = GetByPlayerID(playerID);
            // Uses the property, not the field, so the slots are created if they did not exist
            // yet.
            foreach (PlayerSlot sp in PlayerSlotList)
            {
                if (sp.PlayerProfile != null && sp.PlayerProfile.ID == playerID)
                {
                    sp.PlayerProfile = null;
                    break;
                }
            }
            m_PlayerProfileList.Remove(playerToDelete);

            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isolatedStorage.FileExists(playerID + ".png"))
                {
                    isolatedStorage.DeleteFile(playerID + ".png");
                    isolatedStorage.DeleteFile("Player" + playerID);
                    isolatedStorage.DeleteFile("Stats" + playerID);
                }
            }
            m_TotalPlayerCount = CountAllPlayers();
        }

        /// <summary>
        /// Returns false without creating the slots when they have not been built yet.
        /// </summary>
        internal bool IsCurrentPlayer(string playerID)
        {
            bool isCurrentPlayer = false;

            if (m_PlayerSlotList != null)
            {
                foreach (PlayerSlot sp in m_PlayerSlotList)
                {
                    if (sp.PlayerProfile != null && sp.PlayerProfile.ID == playerID)
                    {
                        isCurrentPlayer = true;
                        break;
                    }

                }

            }

            return isCurrentPlayer;
        }


        /// <summary>
        /// Adds the fifteen total score fields of the stats object and returns the sum as text.
        /// </summary>
        public static string GetTotalStatsScore(PlayerStats ps)
        {
            return (ps.TotalOneScore +
                    ps.TotalTwoScore +
                    ps.TotalThreeScore +
                    ps.TotalFourScore +
                    ps.TotalFiveScore +
                    ps.TotalSixScore +
                    ps.TotalTOKScore +
                    ps.TotalFOKScore +
                    ps.TotalFHScore +
                    ps.TotalSMLSTRScore +
                    ps.TotalLRGSTRScore +
                    ps.TotalChanceScore +
                    ps.TotalDiceScore +
                    ps.TotalUpperBonusScore +
                    ps.TotalDiceBonusScore).ToString();

        }
    }
}
