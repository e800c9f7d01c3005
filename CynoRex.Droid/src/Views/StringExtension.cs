namespace CynoRex.Droid.Views
{
    public static class StringExtension
    {
        /// <summary>
        /// The last tail_length characters of the text, or the whole text when it is shorter.
        /// </summary>
        public static string GetLast(this string source, int tail_length)
        {
            if (tail_length >= source.Length)
                return source;
            return source.Substring(source.Length - tail_length);
        }
    }
}
