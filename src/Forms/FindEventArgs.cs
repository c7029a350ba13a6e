/*
 * Carries one find request from the find dialog to its handler and back: the search text and
 * options go in, and the handler reports through Successful, which starts false, whether a match
 * was found.
 */
namespace LanneRia.Forms
{
    public class FindEventArgs
    {
        public string FindText;
        public bool MatchCase;
        public bool MatchWord;
        public bool SearchUp;

        public bool NewSearch;
        public bool Successful;

        public FindEventArgs(
            string findText,
            bool matchCase,
            bool matchWord,
            bool searchUp,
            bool newSearch)
        {
            this.FindText = findText;
            this.MatchCase = matchCase;
            this.MatchWord = matchWord;
            this.SearchUp = searchUp;

            this.NewSearch = newSearch;
            this.Successful = false;
        }
    }
}
