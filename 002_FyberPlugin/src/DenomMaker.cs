/*
 * Splits a total into a list of coin values taken from a sorted denomination array, aiming for
 * about numCoins coins. Each pass divides the amount left by the coins left and takes the largest
 * denomination not above that share. Passes repeat until the amount reaches zero, so the list can
 * end up longer than numCoins.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DenomMaker
{
    /// <param name="denoms">available denominations, in ascending order, starting from 1, always includes 1, and the largest one should be totalValue</param>
    /// <returns>a list of denominations that equals the given total value, attempting to minimize the number</returns>
    public static List<int> GetDenoms(int[] denoms, int totalValue, int numCoins)
    {
        // Get our capacity.
        List<int> ret = new List<int>(numCoins + 10);
        
        if (totalValue <= 0)
        {
            return ret;
        }

        // Keeps the count between 1 and totalValue, so the first share is at least 1 and a
        // denomination of 1 always fits it.
        numCoins = Math.Max(1, Math.Min(totalValue, numCoins));
        
        int amountLeft = totalValue;
        int numCoinsLeft = numCoins;
        int numDenoms = denoms.Length;

        while (numCoinsLeft > 0 && amountLeft > 0)
        {
            // This will round down. If equal, then it's OK. Important for rounding in case totalValue is a degenerately, stupidly low number. Basically, this makes sure the math doesn't do wonky things in that case.
            int currCoinAmt = (amountLeft / numCoinsLeft);

            // Pick the largest denomination that does not exceed currCoinAmt, so that the remaining coins can still reach totalValue. Choosing a larger coin here leads to situations where the bottom couple coins required more than their numbers, and the player would never be able to stack a huge number of coins in a level.
            int bestCoinValue = -1;
            // Scans upward for the first denomination above the share and steps back one; this
            // relies on the array being ascending.
            for (int i = 0; i < numDenoms; i++)
            {
                if (denoms[i] > currCoinAmt)
                {
                    bestCoinValue = denoms[i-1];
                    break;
                }
            }

            // Not set? Then this is the largest denom.
            if (bestCoinValue == -1)
            {
                bestCoinValue = denoms[numDenoms - 1];
            }

            ret.Add(bestCoinValue);
            amountLeft -= bestCoinValue;
            numCoinsLeft -= 1;

            // This helps with rounding errors. It's not graceful and may result in more coins than necessary, but we only ever do it if it's on the last coin. So it's basically a band-aid for edge cases caused by rounding.
            if (numCoinsLeft == 0 && amountLeft > 0)
            {
                // Example with denoms {1,5}, a total of 7 and two coins: share 3 picks 1, then
                // share 6 picks 5. That leaves 1 with no coins, so one more pass adds a 1, giving
                // {1,5,1}.
                numCoinsLeft += 1;
            }

        }

        return ret;


    }
}
