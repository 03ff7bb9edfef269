/*
 * Extension that clamps a double into a range, so 7.5 with min 0 and max 5 gives 5.
 */
using System;
using System.Linq;

namespace ZenleTia.Mobile.Helpers
{
    public static class DoubleExtensions
    {
        public static double Clamp(this double self, double min, double max)
        {
            return Math.Min(max, Math.Max(self, min));
        }
    }
}
