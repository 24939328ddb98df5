namespace Localizator
{
    public static class SG
    {
        /// <summary>
        /// Returns the translation of text under id. No translation is shipped, so the text is returned as given.
        /// </summary>
        public static string Tr(string text, int id)
        {
            return text;
        }
    }
}
