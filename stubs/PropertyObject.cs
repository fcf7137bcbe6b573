// Stand-in for the host engine's API, written from the callers in src/: only the members they call.
using System;
using System.Globalization;

namespace NationalInstruments.TestStand.Interop.API
{
    /// <summary>
    /// A property holding a value of its type. Containers, arrays and references hold no value of
    /// their own here; their children are described by the loader objects over them.
    /// </summary>
    public class PropertyObject
    {
        private readonly object mValue;

        public PropertyObject(PropertyObjectType type, object value = null)
        {
            Type = type;
            mValue = value;
        }

        public PropertyObjectType Type { get; private set; }

        /// <summary>
        /// Numbers are written with '.' as decimal point, and 64-bit integer representations as
        /// whole numbers. An enumeration gives its enumerator's name; a value that names none gives
        /// "" without coercion, its number with coercion when valid, and an error when not valid.
        /// </summary>
        public string GetValString(string lookupString, int options)
        {
            switch (Type.ValueType)
            {
                case PropertyValueTypes.PropValType_Number:
                    if (Type.Representation == PropertyRepresentations.PropRepresentation_SLongLong)
                        return GetValInteger64(lookupString, options).ToString(CultureInfo.InvariantCulture);
                    if (Type.Representation == PropertyRepresentations.PropRepresentation_ULongLong)
                        return GetValUnsignedInteger64(lookupString, options).ToString(CultureInfo.InvariantCulture);
                    return GetValNumber(lookupString, options).ToString(CultureInfo.InvariantCulture);
                case PropertyValueTypes.PropValType_String:
                case PropertyValueTypes.PropValType_Boolean:
                    return Convert.ToString(mValue, CultureInfo.InvariantCulture);
                case PropertyValueTypes.PropValType_Enumeration:
                    string enumeratorName = GetEnumeratorName();
                    if ((options & (int)PropertyOptions.PropOption_DontAllowCoercion) != 0 || enumeratorName != null)
                        return enumeratorName ?? "";
                    if (!EnumIsValid())
                        throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture,
                            "The value {0} is not a valid value of enumeration '{1}'.", mValue, Type.TypeName));
                    return GetValInteger64(lookupString, options).ToString(CultureInfo.InvariantCulture);
                default:
                    throw new InvalidOperationException("A property of type " + Type.ValueType + " has no string value.");
            }
        }

        public double GetValNumber(string lookupString, int options)
        {
            return Convert.ToDouble(mValue, CultureInfo.InvariantCulture);
        }

        public long GetValInteger64(string lookupString, int options)
        {
            return Convert.ToInt64(mValue, CultureInfo.InvariantCulture);
        }

        public ulong GetValUnsignedInteger64(string lookupString, int options)
        {
            return Convert.ToUInt64(mValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when the value names an enumerator or the enumeration allows other values.
        /// </summary>
        public bool EnumIsValid()
        {
            return GetEnumeratorName() != null || Type.AllowOtherValues;
        }

        private string GetEnumeratorName()
        {
            double value = GetValNumber("", 0);
            if (value >= 0 && value < Type.Enumerators.Count && value == Math.Floor(value))
                return Type.Enumerators[(int)value];
            return null;
        }
    }
}
