namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// Pairs the items read from one source with the groups of sources that modify it.
    /// </summary>
    public class SourceContents
    {
        /// <summary>
        /// This will return all the loader objects present in the source.
        /// </summary>
        public ImportPropertyItems ImportPropertyItems { get; private set; }

        /// <summary>
        /// Returns the collection of sources which modify the current source.
        /// </summary>
        public PropertySourceGroups PropertySourceGroups { get; private set; }

        /// <summary>
        /// Both arguments are stored as given, and the properties can't be changed afterward.
        /// </summary>
        public SourceContents(ImportPropertyItems importPropertyItems, PropertySourceGroups propertySourceGroups)
        {
            ImportPropertyItems = importPropertyItems;
            PropertySourceGroups = propertySourceGroups;
        }
    }
}
