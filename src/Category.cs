namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// The scope a loader object belongs to. It decides the category column and the location named
    /// in messages.
    /// </summary>
    public enum Category
    {
        StationGlobal,

        FileGlobal,

        SequenceFileAttribute,

        Local,

        Parameter,

        SequenceAttribute,

        Step
    }
}
