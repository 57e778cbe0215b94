/*
 * Computes the score each category gives for the current dice values. Each method counts, sums or
 * sorts the dice's CurrentValue and returns a fixed or summed score. Most of them also read
 * GameState.m_ScoreBoardList[GameState.CurrentPlayer]: when all dice match, the Dice box is taken
 * and it holds 50, they add 100 to that board's DiceBonus, so a call changes state as well as
 * returning a number. Several also apply a fixed score when all dice match, Dice is taken and the
 * upper box for that face is taken. The score board list must be filled before any of these run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using CasinoDice.Objects;
using CasinoDice.Player;

namespace CasinoDice.Helpers
{
  public class Scoring
  {
    /// <summary>
    /// Returns 50 when every die shows the same value as the first and 0 otherwise; the other
    /// methods use a result of 50 as their all-dice-match test. It needs at least one die, since
    /// dices[0] is read first. Example: 4,4,4,4,4 gives 50, while 4,4,4,4,2 gives 0 on reaching the
    /// fifth die.
    /// </summary>
    public static int GetYScore(List<Dice> dices)
    {
      int score = 50;

      int valueToCompare = dices[0].CurrentValue;

      foreach (Dice dice in dices)
      {
        if (dice.CurrentValue != valueToCompare)
        {
          score = 0;
          break;
        }
      }

      return score;
    }

    /// <summary>
    /// Sorts the values and checks two exact runs: 1-2-3-4-5 scores 30 and 2-3-4-5-6 scores 40. Any
    /// other hand scores 0 unless the all-match override below applies. It needs five dice, since
    /// values[4] is read.
    /// </summary>
    public static int GetStraightScore(List<Dice> dices)
    {
      int score = 0;

      List<int> values = new List<int>();

      foreach (Dice dice in dices)
      {
        values.Add(dice.CurrentValue);
      }

      values.Sort();

      if (values[0] == 1 || values[0] == 2)
      {
        if (values[0] == 1 && values[1] == 2 &&
            values[2] == 3 && values[3] == 4 &&
            values[4] == 5)
        {
          score = 30;
        }

        if (values[0] == 2 && values[1] == 3 &&
            values[2] == 4 && values[3] == 5 &&
            values[4] == 6)
        {
          score = 40;
        }
      }

      // Adds 100 when all dice match and the Dice box is taken with 50. The addition happens on
      // every call, so calling again for the same roll adds it again.
      if (GetYScore(dices) == 50 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken &&
       GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice == 50)
      {
      GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceBonus += 100;
      }

      // When all dice match and Dice is taken, a taken upper box for that face sets the score to
      // 40 whatever the run check gave. Example: 3,3,3,3,3 with Threes taken scores 40; with
      // Threes open it stays 0.
      if (GetYScore(dices) == 50 &&
        GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
      {
        if (dices[0].CurrentValue == 1 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].OneTaken)
        {
          score = 40;
        }

        if (dices[0].CurrentValue == 2 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].TwoTaken)
        {
          score = 40;
        }

        if (dices[0].CurrentValue == 3 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeTaken)
        {
          score = 40;
        }

        if (dices[0].CurrentValue == 4 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourTaken)
        {
          score = 40;
        }

        if (dices[0].CurrentValue == 5 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].FiveTaken)
        {
          score = 40;
        }

        if (dices[0].CurrentValue == 6 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].SixTaken)
        {
          score = 40;
        }

      }

      return score;
    }

    /// <summary>
    /// Sums only the dice equal to num. Example: num 4 with 4,4,2,6,4 gives 12. It adds the Dice
    /// bonus like the other methods but has no fixed-score override.
    /// </summary>
    public static int GetDiceNumberScore(int num, List<Dice> dices)
    {
      int score = 0;

      foreach (Dice dice in dices)
      {
        if (dice.CurrentValue == num)
        {
          score = score + num;
        }
      }

      if (GetYScore(dices) == 50 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken &&
       GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice == 50)
      {
        GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceBonus += 100;
      }

      return score;
    }


    /// <summary>
    /// Counts how many dice show each face 1 to 6 into values[face - 1], then scores 25 only when
    /// one face appears exactly twice and another exactly three times. Example: 2,2,5,5,5 scores
    /// 25. Five of one face gives a count of 5 and scores 0 unless the override below applies.
    /// </summary>
    public static int GetFullHouseScore(List<Dice> dices)
    {
      int score = 0;

      int[] values = new int[6];

      for (int i = 1; i <= 6; i++)
      {
        int diceCount = 0;
        foreach (Dice dice in dices)
        {
          if (dice.CurrentValue == i)
          {
            diceCount++;
          }
        }
        values[i - 1] = diceCount;
      }

      bool hasTwo = false;
      bool hasThree = false;

      for (int i = 0; i <= 5; i++)
      {
        if (values[i] == 2)
        {
          hasTwo = true;
        }
        else if (values[i] == 3)
        {
          hasThree = true;
        }
      }

      if (hasTwo)
      {
        if (hasThree)
        {
          score = 25;
        }
      }

      if (GetYScore(dices) == 50 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken &&
        GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice == 50)
      {
        GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceBonus += 100;
      }

      // All dice match, Dice is taken and the matching upper box is taken: the full house scores
      // 25.
      if (GetYScore(dices) == 50 &&
        GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
      {
        if (dices[0].CurrentValue == 1 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].OneTaken)
        {
          score = 25;
        }

        if (dices[0].CurrentValue == 2 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].TwoTaken)
        {
          score = 25;
        }

        if (dices[0].CurrentValue == 3 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeTaken)
        {
          score = 25;
        }

        if (dices[0].CurrentValue == 4 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourTaken)
        {
          score = 25;
        }

        if (dices[0].CurrentValue == 5 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].FiveTaken)
        {
          score = 25;
        }

        if (dices[0].CurrentValue == 6 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].SixTaken)
        {
          score = 25;
        }

      }

      return score;
    }

    /// <summary>
    /// Tallies faces into a six-slot list indexed by value - 1, so values outside 1 to 6 throw. If
    /// any face count reaches numOfAKind, the score is the sum of all dice from GetDiceScore.
    /// Example: numOfAKind 3 with 3,3,3,5,6 gives 9 + 5 + 6 = 20. GetDiceScore runs once for each
    /// face that qualifies, and each run can add to DiceBonus.
    /// </summary>
    public static int GetNumOfAKindScore(int numOfAKind, List<Dice> dices)
    {
      int score = 0;

      List<int> values = new List<int>();

      values.Add(0);
      values.Add(0);
      values.Add(0);
      values.Add(0);
      values.Add(0);
      values.Add(0);

      foreach (Dice dice in dices)
      {
        values[dice.CurrentValue - 1] = values[dice.CurrentValue - 1] + 1;
      }

      foreach (int i in values)
      {
        if (i >= numOfAKind)
        {
          score = GetDiceScore(dices);
        }
      }

      return score;
    }

    /// <summary>
    /// Sums every die; GetNumOfAKindScore also uses this as its total. Example: 1,3,3,5,6 gives 18.
    /// </summary>
    public static int GetDiceScore(List<Dice> dices)
    {
      int score = 0;

      foreach (Dice dice in dices)
      {
        score = score + dice.CurrentValue;
      }

      if (GetYScore(dices) == 50 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken &&
        GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice == 50)
      {
      GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceBonus += 100;
      }

      // When all dice match and both Dice and the matching upper box are taken, the sum is
      // replaced by 30. Example: 2,2,2,2,2 with Twos taken rises from 10 to 30.
      if (GetYScore(dices) == 50 &&
        GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
      {
        if (dices[0].CurrentValue == 1 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].OneTaken)
        {
          score = 30;
        }

        if (dices[0].CurrentValue == 2 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].TwoTaken)
        {
          score = 30;
        }

        if (dices[0].CurrentValue == 3 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeTaken)
        {
          score = 30;
        }

        if (dices[0].CurrentValue == 4 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourTaken)
        {
          score = 30;
        }

        if (dices[0].CurrentValue == 5 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].FiveTaken)
        {
          score = 30;
        }

        if (dices[0].CurrentValue == 6 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].SixTaken)
        {
          score = 30;
        }

      }

      return score;
    }

    /// <summary>
    /// Scores 30 when the values contain any run of four: 1-2-3-4, 2-3-4-5 or 3-4-5-6. Contains
    /// ignores duplicates and order, so 3,4,4,5,6 qualifies.
    /// </summary>
    internal static int GetSmallStraightScore(List<Dice> dices)
    {
      int score = 0;

      List<int> values = new List<int>();

      foreach (Dice dice in dices)
      {
        values.Add(dice.CurrentValue);
      }

      values.Sort();

      if ((values.Contains(1) && values.Contains(2) && values.Contains(3) && values.Contains(4)) ||
        (values.Contains(2) && values.Contains(3) && values.Contains(4) && values.Contains(5)) ||
        (values.Contains(3) && values.Contains(4) && values.Contains(5) && values.Contains(6)))
      {
        score = 30;
      }

      if (GetYScore(dices) == 50 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken &&
       GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice == 50)
      {
      GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceBonus += 100;
      }

      if (GetYScore(dices) == 50 &&
        GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
      {
        if (dices[0].CurrentValue == 1 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].OneTaken)
        {
          score = 30;
        }

        if (dices[0].CurrentValue == 2 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].TwoTaken)
        {
          score = 30;
        }

        if (dices[0].CurrentValue == 3 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeTaken)
        {
          score = 30;
        }

        if (dices[0].CurrentValue == 4 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourTaken)
        {
          score = 30;
        }

        if (dices[0].CurrentValue == 5 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].FiveTaken)
        {
          score = 30;
        }

        if (dices[0].CurrentValue == 6 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].SixTaken)
        {
          score = 30;
        }

      }

      return score;
    }

    /// <summary>
    /// Scores 40 when the values contain all of 1 to 5 or all of 2 to 6. Unlike GetStraightScore,
    /// both runs give 40.
    /// </summary>
    internal static int GetLargeStraightScore(List<Dice> dices)
    {
      int score = 0;

      List<int> values = new List<int>();

      foreach (Dice dice in dices)
      {
        values.Add(dice.CurrentValue);
      }

      values.Sort();

      if ((values.Contains(1) && values.Contains(2) && values.Contains(3) &&
        values.Contains(4) && values.Contains(5)) ||
        (values.Contains(2) && values.Contains(3) && values.Contains(4) &&
        values.Contains(5) && values.Contains(6)))
      {
        score = 40;
      }

      if (GetYScore(dices) == 50 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken &&
       GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice == 50)
      {
      GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceBonus += 100;
      }

      // Same all-match override as the other methods, here fixing the score at 40.
      if (GetYScore(dices) == 50 &&
        GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
      {
        if (dices[0].CurrentValue == 1 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].OneTaken)
        {
          score = 40;
        }

        if (dices[0].CurrentValue == 2 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].TwoTaken)
        {
          score = 40;
        }

        if (dices[0].CurrentValue == 3 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeTaken)
        {
          score = 40;
        }

        if (dices[0].CurrentValue == 4 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourTaken)
        {
          score = 40;
        }

        if (dices[0].CurrentValue == 5 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].FiveTaken)
        {
          score = 40;
        }

        if (dices[0].CurrentValue == 6 && GameState.m_ScoreBoardList[GameState.CurrentPlayer].SixTaken)
        {
          score = 40;
        }

      }

      return score;
    }
  }
}
