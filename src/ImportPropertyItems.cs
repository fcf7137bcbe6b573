using System.Collections.ObjectModel;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// All the loader objects present in one source.
    /// </summary>
    public class ImportPropertyItems : Collection<LoaderObject>
    {
    }
}
