/*
 * Holds game-wide state as static members shared across the program: settings, graphics device,
 * dice, per-player score boards, the player manager, whose turn it is and the roll state. Scoring
 * reads and updates m_ScoreBoardList[CurrentPlayer], so the score board list must hold one entry
 * per player, in player order, before any score is computed. ResumeGame rebuilds this state from a
 * SaveState. It sets the turn and mode, recreates the five dice and copies their values, then
 * clears and refills players and score boards together so that index i of each refers to the same
 * player.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using CasinoDice.Player;
using CasinoDice.Objects;
namespace CasinoDice
{
  public static class GameState
  {
    #region Screen Properties

    public static GameSettings GameSettings;
    #endregion


    #region Score Board Properties

    /// <summary>
    /// Backing list for m_ScoreBoardList; it starts null and is created on the first read through
    /// the accessor.
    /// </summary>
    private static List<ScoreBoard> p_ScoreBoardList = null;

    #endregion

    #region Dice Properties
    public static List<Dice> DiceList;
    #endregion

    #region Graphics Device
    public static GraphicsDevice GraphicsDevice;
    #endregion

    #region Random
    private static Random random = new Random();
    #endregion

    #region Game Mode
    public static GameMode GameMode { get; set; }
    #endregion

    #region SOUND
    public static bool SoundEnabled = true;
    #endregion

    #region Accessor Properties

    /// <summary>
    /// Never returns null: any read while the backing list is null, including after null was
    /// assigned, creates a new empty list. The setter replaces the list only when a different
    /// reference is given.
    /// </summary>
    public static List<ScoreBoard> m_ScoreBoardList 
    { 
      get
      {
       if (p_ScoreBoardList == null)
        {
          p_ScoreBoardList = new List<ScoreBoard>();
        }

       return p_ScoreBoardList;
      }
      set
      {
       if (p_ScoreBoardList != value)
       {
         p_ScoreBoardList = value;
       }
      }
    }
    #endregion

    public static RollState CurrentRollState = RollState.Roll0;

    public static PlayerManager PlayerManager = new PlayerManager();

    /// <summary>
    /// Index into m_ScoreBoardList and the player order; Scoring uses it to pick which board to
    /// read and to add bonuses to.
    /// </summary>
    public static int CurrentPlayer = 0;

    public static bool MovingToNextPlayer = false;



    public static SaveState SaveState;


    /// <summary>
    /// Scales NextDouble, which lies in [0, 1), onto [min, max). Example: min 2, max 5 and a draw
    /// of 0.5 give 2 + 0.5 * 3 = 3.5.
    /// </summary>
    public static float RandomBetween(float min, float max)
    {
      return min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>
    /// Replaces any existing dice with five new ones constructed with indexes 0 to 4, dropping the
    /// earlier Dice objects from the list.
    /// </summary>
    public static void InitializeDices()
    {
        DiceList = new List<Dice>();
        DiceList.Add(new Dice(0));
        DiceList.Add(new Dice(1));
        DiceList.Add(new Dice(2));
        DiceList.Add(new Dice(3));
        DiceList.Add(new Dice(4));
    }

    public static void ResumeGame(SaveState saveState)
    {
      CurrentPlayer = saveState.CurrentPlayer;
      CurrentRollState = saveState.CurrentRollState;
      MovingToNextPlayer = saveState.MovingToNextPlayer;

      if (saveState.CasinoMode)
      {
        GameMode = GameMode.CasinoGame;
      }
      else
      {
        GameMode = GameMode.ClassicGame;
      }



      // Dice are recreated first so the loop below writes into a fresh set of five.
      // saveState.DiceValueList needs at least five entries or the index throws.
      InitializeDices();

      for (int i = 0; i < DiceList.Count; i++)
      {
        DiceList[i].Held = saveState.DiceValueList[i].Held;
        DiceList[i].CurrentValue = saveState.DiceValueList[i].CurrentValue;
      }

      // Both lists are emptied before the loop so the re-added players and boards line up by index
      // with saveState.PlayerIDs and PlayerScores.
      m_ScoreBoardList.Clear();

      PlayerManager.ClearPlayers();

      for (int i = 0; i < saveState.PlayerIDs.Count; i++)
      {
        // PlayerScores is read at the same index i, so it needs at least as many entries as
        // PlayerIDs.
        PlayerManager.AddPlayer(PlayerManager.LoadPlayer(saveState.PlayerIDs[i]));
        
        m_ScoreBoardList.Add(new ScoreBoard());

        m_ScoreBoardList[i].One = saveState.PlayerScores[i].One;
        m_ScoreBoardList[i].OneTaken = saveState.PlayerScores[i].OneTaken;
        m_ScoreBoardList[i].Two = saveState.PlayerScores[i].Two;
        m_ScoreBoardList[i].TwoTaken = saveState.PlayerScores[i].TwoTaken;
        m_ScoreBoardList[i].Three = saveState.PlayerScores[i].Three;
        m_ScoreBoardList[i].ThreeTaken = saveState.PlayerScores[i].ThreeTaken;
        m_ScoreBoardList[i].Four = saveState.PlayerScores[i].Four;
        m_ScoreBoardList[i].FourTaken = saveState.PlayerScores[i].FourTaken;
        m_ScoreBoardList[i].Five = saveState.PlayerScores[i].Five;
        m_ScoreBoardList[i].FiveTaken = saveState.PlayerScores[i].FiveTaken;
        m_ScoreBoardList[i].Six = saveState.PlayerScores[i].Six;
        m_ScoreBoardList[i].SixTaken = saveState.PlayerScores[i].SixTaken;
        m_ScoreBoardList[i].ThreeOfAKind = saveState.PlayerScores[i].ThreeOfAKind;
        m_ScoreBoardList[i].ThreeOfAKindTaken = saveState.PlayerScores[i].ThreeOfAKindTaken;
        m_ScoreBoardList[i].FourOfAKind = saveState.PlayerScores[i].FourOfAKind;
        m_ScoreBoardList[i].FourOfAKindTaken = saveState.PlayerScores[i].FourOfAKindTaken;
        m_ScoreBoardList[i].FullHouse = saveState.PlayerScores[i].FullHouse;
        m_ScoreBoardList[i].FullHouseTaken = saveState.PlayerScores[i].FullHouseTaken;
        m_ScoreBoardList[i].Straight = saveState.PlayerScores[i].Straight;
        m_ScoreBoardList[i].StraightTaken = saveState.PlayerScores[i].StraightTaken;
        m_ScoreBoardList[i].LargeStraight = saveState.PlayerScores[i].LargeStraight;
        m_ScoreBoardList[i].LargeStraightTaken = saveState.PlayerScores[i].LargeStraightTaken;
        m_ScoreBoardList[i].SmallStraight = saveState.PlayerScores[i].SmallStraight;
        m_ScoreBoardList[i].SmallStraightTaken = saveState.PlayerScores[i].SmallStraightTaken;
        m_ScoreBoardList[i].Chance = saveState.PlayerScores[i].Chance;
        m_ScoreBoardList[i].ChanceTaken = saveState.PlayerScores[i].ChanceTaken;
        m_ScoreBoardList[i].Dice = saveState.PlayerScores[i].Dice;
        m_ScoreBoardList[i].DiceTaken = saveState.PlayerScores[i].DiceTaken;
        // DiceBonus is copied as it is; unlike the categories it has no matching taken flag.
        m_ScoreBoardList[i].DiceBonus = saveState.PlayerScores[i].DiceBonus;
      }
    }
  }
}
