/*
 * Carries the context of a loader object being built: its category, its sequence and step loaders,
 * the parent property lookup and the loader object itself.
 */
namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    internal class PropertyLoaderObjectData
    {
        internal Category Category;
        internal SequenceLoader SequenceLoader;
        internal StepLoader StepLoader;
        internal string ParentPropertyLookupVal = "";
        internal LoaderObject LoaderObject;

        internal PropertyLoaderObjectData()
        {
        }

        /// <summary>
        /// Copies all of the context except LoaderObject, which stays null in the new instance.
        /// </summary>
        internal PropertyLoaderObjectData(PropertyLoaderObjectData propertyLoaderObjectData)
        {
            Category = propertyLoaderObjectData.Category;
            SequenceLoader = propertyLoaderObjectData.SequenceLoader;
            StepLoader = propertyLoaderObjectData.StepLoader;
            ParentPropertyLookupVal = propertyLoaderObjectData.ParentPropertyLookupVal;
        }
    }
}
