namespace ZalleNor.Engine.Common
{
    using System;

    public static class Util
    {
        /// <summary>
        /// Tells whether the value is null or DBNull.
        /// </summary>
        /// <param name="value">value to check.</param>
        public static bool IsDBNull(object value)
        {
            return value == null || value == DBNull.Value;
        }

        /// <summary>
        /// Reads the number the value holds in the current culture, 0 when it holds none.
        /// </summary>
        /// <param name="value">value to read.</param>
        public static double ToDouble(object value)
        {
            double result;
            return double.TryParse(value + "", out result) ? result : 0;
        }

        /// <summary>
        /// Reads the whole number the value holds in the current culture, 0 when it holds none.
        /// </summary>
        /// <param name="value">value to read.</param>
        public static int ToInt(object value)
        {
            int result;
            return int.TryParse(value + "", out result) ? result : 0;
        }
    }
}
