/*
 * Provides string helpers for the TestStand engine: case-insensitive comparison, formatting of
 * localized resource strings, and parsing of property lookups into a name, a type and array
 * bounds. RStringFormat falls back to the raw symbol when no resource exists.
 * GetPropertyInformation builds its InvalidDataException messages with it through
 * ErrorStringHelper. GetTypeName reports the element type for arrays and builds a name from the
 * value type when the type has none.
 */
using System;
using System.Globalization;
using NationalInstruments.TestStand.Interop.API;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    public static class MiscUtil
    {
        public static bool StringEqualsIgnoreCase(string str1, string str2)
        {
            // The comparison is ordinal, so culture plays no part, e.g. ".CSV" equals ".csv" under
            // any locale.
            return String.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Format a localized resource string with the provided arguments. If the resource
        /// string can't be found, the return value will be the symbol unaltered.
        /// </summary>
        public static string RStringFormat(Engine engine, string category, string symbol, out bool found,
            params object[] args)
        {
            object foundValue;
            string formatStr = engine.GetResourceString(category, symbol, "", out foundValue);
            // The engine returns the found flag as a boxed bool in an object, hence the cast.
            found = (bool)foundValue;

            if (found)
            {
                string str = string.Empty;
                try
                {
                    // A format string whose placeholders exceed args throws FormatException, and
                    // the catch turns it into a returned message instead of letting it propagate.
                    str = string.Format(formatStr, args);
                }
                catch
                {
                    str = "Error formatting \"" + formatStr + "\" with args " + args;
                }

                return str;
            }
            else
            {
                // A missing resource returns the key itself, e.g. "RELATIVE_PATH_ERROR", so
                // callers get readable text rather than an exception.
                return symbol;
            }
        }

        public static string RStringFormat(Engine engine, string category, string symbol, params object[] args)
        {
            bool found;
            return RStringFormat(engine, category, symbol, out found, args);
        }

        /// <summary>
        /// Return the named type of the PropertyObject's type, following element types as
        /// necessary.
        /// <para>
        /// If the resulting type is an unamed integer type, the returned type name will be
        /// "Number"</para>
        /// </summary>
        public static string GetTypeName(PropertyObject propertyObject)
        {
            if (propertyObject == null)
                throw new ArgumentNullException("propertyObject");

            string typeName = propertyObject.Type.TypeName;

            // Special case: For arrays, return the element type rather than "Array"
            if (propertyObject.Type.ValueType == PropertyValueTypes.PropValType_Array)
            {
                // An array takes its element's type name, e.g. an array of a named container type
                // yields that container's name.
                typeName = propertyObject.Type.ElementType.TypeName;
            }

            // An empty name means an unnamed built-in type, so the name is derived from the value
            // type, using the element's value type for arrays.
            if (string.IsNullOrEmpty(typeName))
            {
                PropertyValueTypes valueType = propertyObject.Type.ValueType;
                if (valueType == PropertyValueTypes.PropValType_Array)
                    valueType = propertyObject.Type.ElementType.ValueType;

                if (valueType == PropertyValueTypes.PropValType_Number)
                {
                    // Only the Double and SByte representations map to plain Number; any
                    // representation not listed leaves the name empty.
                    switch (propertyObject.Type.Representation)
                    {
                        case PropertyRepresentations.PropRepresentation_Double:
                        case PropertyRepresentations.PropRepresentation_SByte:
                            typeName = FileFormatConstants.NumericTypeName;
                            break;

                        case PropertyRepresentations.PropRepresentation_SLongLong:
                            typeName = FileFormatConstants.NumericSigned64TypeName;
                            break;

                        case PropertyRepresentations.PropRepresentation_ULongLong:
                            typeName = FileFormatConstants.NumericUnsigned64TypeName;
                            break;
                    }
                }
                else if (valueType == PropertyValueTypes.PropValType_String)
                {
                    typeName = FileFormatConstants.StringTypeName;
                }
                else if (valueType == PropertyValueTypes.PropValType_Boolean)
                {
                    typeName = FileFormatConstants.BooleanTypeName;
                }
                else if (valueType == PropertyValueTypes.PropValType_Container)
                {
                    typeName = FileFormatConstants.ContainerTypeName;
                }
            }
            return typeName;
        }


        public static void GetPropertyInformation(Engine engine, int colNum, string lookup, out string propertyLookupName,
            out string typeName, out string lowerBound, out string upperBound)
        {
            propertyLookupName = lookup;
            typeName = "";
            lowerBound = "";
            upperBound = "";

            // A container values lookup carries no type or bounds, so every output except the name
            // stays empty.
            if (StringEqualsIgnoreCase(propertyLookupName, FileFormatConstants.ContainerValues))
                return;


            // The text from the first '{' to the last '}' holds the type and optional bounds, e.g.
            // "Limits.Low {Number[0..3]}" gives the name "Limits.Low" and typeAndBounds
            // "Number[0..3]".
            int openBraceIndex = propertyLookupName.IndexOf('{');

            // Name of the property.
            if (openBraceIndex != -1)
            {
                propertyLookupName = propertyLookupName.Substring(0, openBraceIndex);
                propertyLookupName = propertyLookupName.Trim();
            }

            // Check to see if we have a proper property lookup string.
            if (openBraceIndex != -1)
            {
                // Property type and array bounds
                int closeBraceIndex = lookup.LastIndexOf('}');
                // colNum goes into the message so the user can find the offending column.
                if (closeBraceIndex == -1)
                {
                    var message = ErrorStringHelper.GetErrorDescription(engine, "CLOSE_BRACES_NOT_PRESENT", 
                        Convert.ToString(colNum, CultureInfo.InvariantCulture));
                    throw new System.IO.InvalidDataException(message);
                }

                var typeAndBounds = lookup.Substring(openBraceIndex + 1, closeBraceIndex - openBraceIndex - 1);
                int openBracketIndex = typeAndBounds.IndexOf('[');
                if (openBracketIndex == -1)
                {
                    typeName = typeAndBounds.Trim();
                }
                else
                {
                    typeName = typeAndBounds.Substring(0, openBracketIndex);
                    typeName = typeName.Trim();
                    // Continuing the example, openBracketIndex is 6 and ".." is at 8, so typeName
                    // is "Number", lowerBound is "[0" with its bracket kept, and upperBound is
                    // "3]".
                    int boundsDelimiterIndex = typeAndBounds.IndexOf("..", StringComparison.InvariantCultureIgnoreCase);
                    if (boundsDelimiterIndex == -1)
                    {
                        string message = ErrorStringHelper.GetErrorDescription(engine, "ARRAY_BOUND_DELIMITER_NOT_PRESENT",
                            Convert.ToString(colNum, CultureInfo.InvariantCulture));
                        throw new System.IO.InvalidDataException(message);
                    }
                    lowerBound = typeAndBounds.Substring(openBracketIndex, boundsDelimiterIndex - openBracketIndex);
                    lowerBound = lowerBound.Trim();
                    upperBound = typeAndBounds.Substring(boundsDelimiterIndex + 2);
                    upperBound = upperBound.Trim();
                }
            }
        }
    }
}
