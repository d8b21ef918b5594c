/*
 * Orders page address strings so that embedded numbers compare by value, by zero-padding every
 * digit run before an ordinary string comparison.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public class PageAddressComparer : IComparer<String>
    {
        /// <summary>
        /// Left-pads a digit run to five characters, so "7" becomes "00007" and sorts before
        /// "00012". A run longer than five gives a negative count, and new string then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string IncrementInteger(Match m) 
        {
            int digits = 5;
            return new string('0', digits - m.Value.Length) + m.Value; 
        }
        
        public int Compare(string x, string y)
        {
            string X = Regex.Replace(x, @"[0-9]+", new MatchEvaluator(IncrementInteger));
            string Y = Regex.Replace(y, @"[0-9]+", new MatchEvaluator(IncrementInteger));
            
            return String.Compare(X, Y);
        }
    }
}
