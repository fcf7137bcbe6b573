/*
 * Holds the literal tokens of the property loader file format: column headers, the property group
 * tag and its pattern, category prefixes and names, step group names, type names, array index
 * patterns and the resource section used for error strings.
 */
namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    public static class FileFormatConstants
    {
        internal const string SequenceColHeader = "<Sequence>";
        internal const string PropertyLookupColHeader = "<PropertyLookup>";
        internal const string AliasNameColHeader = "<AliasName>";
        internal const string CategoryColHeader = "<Category>";
        internal const string TypeColHeader = "<Type>";
        internal const string ValueColHeader = "<Value>";

        internal const string PropertyGroupTag = "PropertyGroup";
        /// <summary>
        /// Matches an opening PropertyGroup tag whose optional name, id and description attributes
        /// are single-quoted and must appear in that order, e.g. &lt;PropertyGroup name='Limits'
        /// id='1'&gt;; the lazy .*? ends each value at its first closing quote.
        /// </summary>
        internal const string PropertyGroupTagRegEx = "<PropertyGroup(\\s+name='.*?')?(\\s+id='.*?')?(\\s+description='.*?')?\\s*>";
        internal const string PropertyGroupName = "name";
        internal const string PropertyGroupDescription = "description";
        internal const string PropertyGroupId = "id";

        internal const string StationGlobalCategoryPrefix = "{StationGlobals}";
        internal const string FileGlobalCategoryPrefix = "{FileGlobals}";
        internal const string SequenceLocalCategoryPrefix = "{Locals}";
        internal const string SequenceParameterCategoryPrefix = "{Parameters}";
        internal const string AttributePrefix = "{Attributes}";

        internal const string GlobalPropertiesGroupName = "GlobalProperties";
        internal const string StationGlobalsCategoryName = "StationGlobals";
        internal const string FileGlobalsCategoryName = "FileGlobals";
        internal const string SequenceFileAttributesCategoryName = "SequenceFile.Attributes";
        internal const string SequenceCategoryName = "Sequence";
        internal const string LocalsCategoryName = "Locals";
        internal const string ParametersCategoryName = "Parameters";
        internal const string SequenceAttributesCategoryName = "Attributes";
        internal const string StepCategoryName = "Step";

        internal const string SetupStepGroup = "Setup";
        internal const string MainStepGroup = "Main";
        internal const string CleanupStepGroup = "Cleanup";

        /// <summary>
        /// MiscUtil.GetTypeName returns these names for unnamed types, with separate names that
        /// keep signed and unsigned 64-bit numbers apart from plain Number.
        /// </summary>
        internal const string NumericTypeName = "Number";
        internal const string NumericSigned64TypeName = "Number {Signed 64-bit Integer}";
        internal const string NumericUnsigned64TypeName = "Number {Unsigned 64-bit Integer}";
        internal const string StringTypeName = "String";
        internal const string BooleanTypeName = "Boolean";
        internal const string ContainerTypeName = "Container";

        /// <summary>
        /// MiscUtil.GetPropertyInformation returns this lookup unchanged and parses no type or
        /// bounds from it.
        /// </summary>
        public const string ContainerValues = "{ContainerValues}";

        public const string TestStandDecimalPoint = "<StationOptionsDecimalPoint>";

        /// <summary>
        /// Matches one or more consecutive non-empty index groups such as "[0][2]"; the variant
        /// below also accepts empty brackets like "[]".
        /// </summary>
        internal const string ArrayIndexRegex = @"(\[.+?\])+";
        internal const string LastArrayIndexRegex = @"(\[.*?\])+";

        /// <summary>
        /// This is the resource category that ErrorStringHelper passes to RStringFormat for every
        /// error string.
        /// </summary>
        internal const string SectionName = "PL_PLUGIN";

        internal const string EmptyArrayIndex = "[]";
        internal const string AllSequencesRepresentation = "*";

        internal const string CommentsPrefix = "//";
    }
}
