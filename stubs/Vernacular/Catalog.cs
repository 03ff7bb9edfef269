// Stands in for the Vernacular localization package, which no registry here serves. No catalogue
// of translations ships with the app, so each call returns the English text it is given.
namespace Vernacular
{
    public static class Catalog
    {
        public static string GetString(string message, string comment = null)
        {
            return message;
        }

        /// <summary>
        /// The singular form for exactly one, the plural form for any other count.
        /// </summary>
        public static string GetPluralString(string singular, string plural, int n, string comment = null)
        {
            return n == 1 ? singular : plural;
        }

        public static string Format(string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
