// Stand-in for the program's hidden string table. The strings are hidden on purpose and are not decoded
// here: each number is returned as its own text (GetString(2511) is "2511"), so every string stays hidden
// and distinct. Control texts and MaskedTextBox masks therefore read as these numbers.
namespace DataAccess
{
    internal static class Resources
    {
        internal static string GetString(int id)
        {
            return id.ToString();
        }
    }
}
