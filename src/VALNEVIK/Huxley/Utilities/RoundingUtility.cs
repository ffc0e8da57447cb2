using System;

namespace VALNEVIK.Huxley.Utilities
{
    /// <summary>
    /// Rounding of quantities and amounts to a number of decimal places.
    /// </summary>
    public static class RoundingUtility
    {
        public static decimal Round(decimal value, int decimals)
        {
            return Math.Round(value, decimals);
        }
    }
}
