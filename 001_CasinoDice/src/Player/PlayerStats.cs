using Microsoft.Phone.Shell;

using CasinoDice.Helpers;

namespace CasinoDice.Player
{
  /// <summary>
  /// Lifetime totals for one player, kept per category across games. Each value is a plain int with
  /// no checks; setters overwrite, so callers must add to the old value themselves.
  /// </summary>
  public class PlayerStats
  {
    #region Fields

    /// <summary>
    /// All totals start at 0, so a new player begins with empty statistics. Setters accept negative
    /// values, and large sums wrap in the default unchecked context.
    /// </summary>
    private int m_totalOneScore = 0;
    private int m_totalTwoScore = 0;
    private int m_totalThreeScore = 0;
    private int m_totalFourScore = 0;
    private int m_totalFiveScore = 0;
    private int m_totalSixScore = 0;
    private int m_totalTOKScore = 0;
    private int m_totalFOKScore = 0;
    private int m_totalFHScore = 0;
    private int m_totalSMLSTRScore = 0;
    private int m_totalLRGSTRScore = 0;
    private int m_totalChanceScore = 0;
    private int m_totalDiceScore = 0;
    private int m_totalUpperBonusScore = 0;
    private int m_totalDiceBonusScore = 0;
    /// <summary>
    /// Stays 0 for a player who has not finished a game; any per-game average computed from these
    /// totals must handle a zero divisor.
    /// </summary>
    private int m_gamesPlayed = 0;

    #endregion
    #region Public methods

    /// <summary>
    /// Total score obtained based on the ones option.
    /// </summary>
    public int TotalOneScore
    {
      get { return m_totalOneScore; }
      set { m_totalOneScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the twos option.
    /// </summary>
    public int TotalTwoScore
    {
      get { return m_totalTwoScore; }
      set { m_totalTwoScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the threes option.
    /// </summary>
    public int TotalThreeScore
    {
      get { return m_totalThreeScore; }
      set { m_totalThreeScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the fours option.
    /// </summary>
    public int TotalFourScore
    {
      get { return m_totalFourScore; }
      set { m_totalFourScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the fives option.
    /// </summary>
    public int TotalFiveScore
    {
      get { return m_totalFiveScore; }
      set { m_totalFiveScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the sixes option.
    /// </summary>
    public int TotalSixScore
    {
      get { return m_totalSixScore; }
      set { m_totalSixScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the three of a kind option.
    /// </summary>
    public int TotalTOKScore
    {
      get { return m_totalTOKScore; }
      set { m_totalTOKScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the four of a kind option.
    /// </summary>
    public int TotalFOKScore
    {
      get { return m_totalFOKScore; }
      set { m_totalFOKScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the full house option.
    /// </summary>
    public int TotalFHScore
    {
      get { return m_totalFHScore; }
      set { m_totalFHScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the small straight option.
    /// </summary>
    public int TotalSMLSTRScore
    {
      get { return m_totalSMLSTRScore; }
      set { m_totalSMLSTRScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the large straight option.
    /// </summary>
    public int TotalLRGSTRScore
    {
      get { return m_totalLRGSTRScore; }
      set { m_totalLRGSTRScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the chance option.
    /// </summary>
    public int TotalChanceScore
    {
      get { return m_totalChanceScore; }
      set { m_totalChanceScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the dice option.
    /// </summary>
    public int TotalDiceScore
    {
      get { return m_totalDiceScore; }
      set { m_totalDiceScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the upper bonus option.
    /// </summary>
    public int TotalUpperBonusScore
    {
      get { return m_totalUpperBonusScore; }
      set { m_totalUpperBonusScore = value; }
    }

    /// <summary>
    /// Total score obtained based on the dice bonus option.
    /// </summary>
    public int TotalDiceBonusScore
    {
      get { return m_totalDiceBonusScore; }
      set { m_totalDiceBonusScore = value; }
    }

    /// <summary>
    /// Games played by this user.
    /// </summary>
    public int GamesPlayed
    {
      get { return m_gamesPlayed; }
      set { m_gamesPlayed = value; }
    }
    #endregion
  }
}
