using System.Collections.ObjectModel;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// The sources which modify the current source, each with its own contents.
    /// </summary>
    public class PropertySourceGroups : Collection<SourceContents>
    {
    }
}
