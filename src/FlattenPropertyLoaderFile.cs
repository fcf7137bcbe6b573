namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// Determines whether the exported xml is flatten or not
    /// </summary>
    public enum FlattenPropertyLoaderFile
    {
        /// <summary>
        /// Displayed as nested containers
        /// </summary>
        None,

        /// <summary>
        /// Container descendants will be appended to the base container.
        /// </summary>
        All
    }
}
