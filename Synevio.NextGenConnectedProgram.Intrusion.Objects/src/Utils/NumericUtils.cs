using System.Globalization;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils
{
    public static class NumericUtils
    {
        /// <summary>
        /// True for plain decimal digits only (no sign, space or separator) whose value fits an
        /// int, so a caller may Convert.ToInt32 it afterwards.
        /// </summary>
        public static bool IsNumber(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            foreach (var c in text)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }

            int value;
            return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
        }
    }
}
