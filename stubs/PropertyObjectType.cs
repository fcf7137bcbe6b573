// Stand-in for the host engine's API, written from the callers in src/: only the members they call.
using System.Collections.Generic;
using System.Globalization;

namespace NationalInstruments.TestStand.Interop.API
{
    /// <summary>
    /// The type of a property: a basic value, a container, a reference, an enumeration or a
    /// one-dimensional array.
    /// </summary>
    public class PropertyObjectType
    {
        /// <summary>
        /// A number, string, Boolean, container or reference type. An empty type name means an
        /// unnamed type.
        /// </summary>
        public PropertyObjectType(PropertyValueTypes valueType, string typeName = "",
            PropertyRepresentations representation = PropertyRepresentations.PropRepresentation_Double)
        {
            ValueType = valueType;
            TypeName = typeName;
            Representation = representation;
        }

        /// <summary>
        /// An array of the element type with the given bounds.
        /// </summary>
        public PropertyObjectType(PropertyObjectType elementType, int lowerBound, int upperBound)
            : this(PropertyValueTypes.PropValType_Array)
        {
            ElementType = elementType;
            ArrayDimensions = new ArrayDimensions(lowerBound, upperBound);
        }

        /// <summary>
        /// A named enumeration whose enumerators take the values 0, 1, 2 and so on in the order
        /// given. When allowOtherValues is true, values that name no enumerator are valid too.
        /// </summary>
        public PropertyObjectType(string typeName, bool allowOtherValues, params string[] enumerators)
            : this(PropertyValueTypes.PropValType_Enumeration, typeName, PropertyRepresentations.PropRepresentation_SLongLong)
        {
            AllowOtherValues = allowOtherValues;
            Enumerators = new List<string>(enumerators);
        }

        public string TypeName { get; private set; }

        public PropertyValueTypes ValueType { get; private set; }

        public PropertyObjectType ElementType { get; private set; }

        public PropertyRepresentations Representation { get; private set; }

        public ArrayDimensions ArrayDimensions { get; private set; }

        internal bool AllowOtherValues { get; private set; }

        internal List<string> Enumerators { get; private set; }
    }

    /// <summary>
    /// The bounds of a one-dimensional array, written as "[0]" and "[2]".
    /// </summary>
    public class ArrayDimensions
    {
        internal ArrayDimensions(int lowerBound, int upperBound)
        {
            LowerBoundsString = "[" + lowerBound.ToString(CultureInfo.InvariantCulture) + "]";
            UpperBoundsString = "[" + upperBound.ToString(CultureInfo.InvariantCulture) + "]";
        }

        public string LowerBoundsString { get; private set; }

        public string UpperBoundsString { get; private set; }
    }
}
