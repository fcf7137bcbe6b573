// Stand-in for the host engine's API, written from the callers in src/: only the members they call.
using System;

namespace NationalInstruments.TestStand.Interop.API
{
    public enum PropertyValueTypes
    {
        PropValType_Number,
        PropValType_String,
        PropValType_Boolean,
        PropValType_Enumeration,
        PropValType_Container,
        PropValType_Array,
        PropValType_Reference
    }

    public enum PropertyRepresentations
    {
        PropRepresentation_Double,
        PropRepresentation_SByte,
        PropRepresentation_SLongLong,
        PropRepresentation_ULongLong
    }

    /// <summary>
    /// Flags passed as an int to the GetVal methods. Coercion is allowed unless
    /// PropOption_DontAllowCoercion is set.
    /// </summary>
    [Flags]
    public enum PropertyOptions
    {
        PropOption_AllowCoercion = 0x1,
        PropOption_DontAllowCoercion = 0x2
    }

    public enum StepGroups
    {
        StepGroup_Setup,
        StepGroup_Main,
        StepGroup_Cleanup
    }
}
