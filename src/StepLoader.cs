using System.Collections.ObjectModel;
using NationalInstruments.TestStand.Interop.API;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// The loaded properties of one step. The unique step id is written in the category column.
    /// </summary>
    public class StepLoader
    {
        public StepLoader(Step step, string uniqueStepId)
        {
            Step = step;
            UniqueStepId = uniqueStepId;
            LoaderObjects = new LoaderObjects();
        }

        public Step Step { get; private set; }

        public string UniqueStepId { get; private set; }

        public LoaderObjects LoaderObjects { get; private set; }
    }

    public class StepLoaders : Collection<StepLoader>
    {
    }
}
