using System;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// Denotes the type of a cell value
    /// </summary>
    public enum CellDataType
    {
        /// <summary>
        /// Denotes a numeric cell type
        /// </summary>
        Number,
        /// <summary>
        /// Denotes a boolean cell type
        /// </summary>
        Boolean,
        /// <summary>
        /// Denotes a string cell type
        /// </summary>
        String
    }

    /// <summary>
    /// Stores the cell value and associated cell type
    /// </summary>
    public class CellData
    {
        /// <summary>
        /// Starts as an empty string cell, so a default cell always carries a non-null value and
        /// the String type.
        /// </summary>
        internal CellData()
        {
            CellValue = "";
            CellType = CellDataType.String;
        }

        /// <summary>
        /// The value is stored as given, with no check that it matches the type.
        /// </summary>
        internal CellData(string cellValue, CellDataType cellType)
        {
            CellValue = cellValue;
            CellType = cellType;
        }

        /// <summary>
        /// Returns the cell value
        /// </summary>
        public string CellValue { get; internal set; }

        /// <summary>
        /// Returns the cell type
        /// </summary>
        public CellDataType CellType { get; internal set; }
    }
}
