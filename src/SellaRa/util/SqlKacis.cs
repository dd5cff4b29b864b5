/*
 * Escapes text for quoted SQL literals by doubling backslashes and single quotes, e.g. a'b gives
 * a''b; null gives an empty string.
 */
namespace SellaRa.util
{
    internal static class SqlKacis
    {
        public static string Metin(string deger)
        {
            if (deger == null)
                return "";
            return deger.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
