/*
 * Holds a player's ID and display name as plain read-write properties, with a constructor that
 * fills both with defaults.
 */
#region Using Statements
using System;
using System.Xml.Serialization;
#endregion

namespace CasinoDice.Player
{
    public class PlayerProfileSerializable
    {
        public PlayerProfileSerializable()
        {
            // A fresh GUID string per instance keeps default-constructed profiles' IDs distinct;
            // setting ID afterwards replaces it.
            m_ID = Guid.NewGuid().ToString();
            m_Name = "BlueLizzard";
           
        }

        private string m_ID;
        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        private string m_Name;
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }
}
