/*
 * Returns a random compare result: 0 about one time in ten, otherwise 1 or -1 about equally often.
 */
using System;

namespace Wellatix.Klex.Common
{
  // static helper class, returns randomly -1,0,1
  public static class RandomCompareResultGenerator
  {
    static Random random = new Random();

    public static int GetValue()
    {
      double value = Math.Round(random.NextDouble(), 1);
      if (value == 0.5)
        return 0;
      if (value > 0.5)
        return 1;

      return -1;
    }

  }
}
