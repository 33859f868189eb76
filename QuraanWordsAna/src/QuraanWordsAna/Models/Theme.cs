/*
 * Holds two strings, Namex and CIx, which the constructor sets and which can be changed later.
 */
namespace QuraanWordsAna.Models
{
    public class Theme
    {
        public Theme(string namex, string cix)
        {
            Namex = namex;
            CIx = cix;
        }

        public string Namex { get; set; }

        public string CIx { get; set; }

    }
}
