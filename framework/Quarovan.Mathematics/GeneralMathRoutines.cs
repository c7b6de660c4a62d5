namespace Quarovan.Mathematics
{
    /// <summary>
    /// General numeric helpers.
    /// </summary>
    public static class GeneralMathRoutines
    {
        /// <summary>
        /// Finds the last run of digits in text ("Line load 12" gives "12"). False when the text
        /// holds no number that fits a long.
        /// </summary>
        public static bool GetContainingValue(string text, ref string value)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            int end = text.Length - 1;
            while (end >= 0 && !char.IsDigit(text[end]))
            {
                end--;
            }
            if (end < 0)
            {
                return false;
            }
            int start = end;
            while (start > 0 && char.IsDigit(text[start - 1]))
            {
                start--;
            }
            string digits = text.Substring(start, end - start + 1);
            long parsed;
            if (!long.TryParse(digits, out parsed))
            {
                return false;
            }
            value = digits;
            return true;
        }
    }
}
