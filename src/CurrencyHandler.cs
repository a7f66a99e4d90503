/*
 * Keeps one global gold count. ChangeGold scales each change by multiplier and floors it, so 3 at
 * 1.5 adds 4 and −3 at 1.5 removes 5.
 */
using UnityEngine;

public static class CurrencyHandler
{
       public static int gold;
       public static float multiplier = 1;

       public static void ChangeGold(int modifier)
       {
              float value = modifier * multiplier;

              gold += Mathf.FloorToInt(value);
       }
}
