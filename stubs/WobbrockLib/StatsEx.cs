// Part of the replacement for the outside WobbrockLib library: statistics helpers.
namespace WobbrockLib.Extensions
{
    public static class StatsEx
    {
        /// <summary>
        /// The weighted mean of the values. Only the first values.Length weights count.
        /// </summary>
        public static double Mean(double[] values, double[] weights)
        {
            double sum = 0.0, wsum = 0.0;
            for (int i = 0; i < values.Length; i++)
            {
                sum += weights[i] * values[i];
                wsum += weights[i];
            }
            return sum / wsum;
        }
    }
}
