namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// Options that control how an export plugin writes a property loader file.
    /// </summary>
    public class ExportPluginOptions
    {
        /// <summary>
        /// Decimal Point to be used in the file. TestStand decimal point setting will be ignored.
        /// </summary>
        public char DecimalPoint { get; set; }

        /// <summary>
        /// Denotes whether the file should contain category or not
        /// </summary>
        public bool AddCategoryInformation { get; set; }

        /// <summary>
        /// Denotes whether the file should contain sequnece or not
        /// </summary>
        public bool AddSequenceInformation { get; set; }

        /// <summary>
        /// Denotes whether the file should contain type or not
        /// </summary>
        public bool AddTypeInformation { get; set; }

        /// <summary>
        /// All  - Container descendants will be appended to the base container. 
        /// None - Displayed as nested containers
        /// </summary>
        public FlattenPropertyLoaderFile FlattenPropertyLoaderFile { get; set; }

        /// <summary>
        /// Denotes whether the export file should include the AliasName column or not
        /// </summary>
        public bool UseAliasNameColumn { get; set; }
    }
}
