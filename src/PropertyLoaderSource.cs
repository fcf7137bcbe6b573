/*
 * Names the four source kinds: CSV, TXT, Excel and Database.
 */
namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    public enum PropertyLoaderSource
    {
        CSV,

        TXT,

        Excel,

        Database
    }
}
