using System.Collections.ObjectModel;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// One property group of the file: its globals, sequence file attributes and sequences. The
    /// group named "GlobalProperties" holds the sequence file attributes.
    /// </summary>
    public class PropertyLoaderGroup
    {
        public PropertyLoaderGroup()
        {
            StationGlobalLoaders = new LoaderObjects();
            FileGlobalLoaders = new LoaderObjects();
            SequenceFileAttributeLoaders = new LoaderObjects();
            SequenceLoaders = new SequenceLoaders();
        }

        public string Name { get; set; }

        public string ID { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Holds the group's header and footer comments when it is a SequenceFileLoaderCustomObject.
        /// </summary>
        public object UserObject { get; set; }

        public LoaderObjects StationGlobalLoaders { get; private set; }

        public LoaderObjects FileGlobalLoaders { get; private set; }

        public LoaderObjects SequenceFileAttributeLoaders { get; private set; }

        public SequenceLoaders SequenceLoaders { get; private set; }
    }

    /// <summary>
    /// The property groups of a sequence file, in file order.
    /// </summary>
    public class PropertyLoaderGroups : Collection<PropertyLoaderGroup>
    {
    }
}
