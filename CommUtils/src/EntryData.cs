/*
 * Holds no data. The constructor accepts a string and ignores it.
 */
namespace CommUtils
{
    public class EntryData
    {
        public EntryData(string str)
        {

        }
    }
}
