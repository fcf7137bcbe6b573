namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// The root of the intermediate structure: the property groups of one sequence file.
    /// </summary>
    public class SequenceFileLoader
    {
        public SequenceFileLoader()
        {
            PropertyLoaderGroups = new PropertyLoaderGroups();
        }

        public PropertyLoaderGroups PropertyLoaderGroups { get; private set; }
    }
}
