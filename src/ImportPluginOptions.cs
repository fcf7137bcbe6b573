namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// Options read by an import plugin when it parses a property loader file.
    /// </summary>
    public class ImportPluginOptions
    {
        /// <summary>
        /// Returns or sets the decimal point used in the property loader file.
        /// </summary>
        public char DecimalPoint { get; set; }
    }
}
