/*
 * Holds a header and a footer string, both of which start empty rather than null.
 */
namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    internal class SequenceFileLoaderCustomObject
    {
        internal SequenceFileLoaderCustomObject()
        {
            Header = "";
            Footer = "";
        }

        internal string Header { get; set; }

        internal string Footer { get; set; }
    }
}
