/*
 * Collects what one sequence loads: locals, parameters and attributes as loader objects, and step
 * loaders, each created empty by the constructor so callers only add to them. These collections
 * have no owner, so top-level items keep a null Parent. SequenceLoaders keeps sequences in the
 * order added.
 */
using System.Collections.ObjectModel;
using NationalInstruments.TestStand.Interop.API;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// The locals, parameters, attributes and steps of one sequence that are loaded.
    /// </summary>
    public class SequenceLoader
    {
        public SequenceLoader(Sequence sequence)
        {
            Sequence = sequence;
            LocalLoaders = new LoaderObjects();
            ParameterLoaders = new LoaderObjects();
            AttributeLoaders = new LoaderObjects();
            StepLoaders = new StepLoaders();
        }

        public Sequence Sequence { get; private set; }

        public LoaderObjects LocalLoaders { get; private set; }

        public LoaderObjects ParameterLoaders { get; private set; }

        public LoaderObjects AttributeLoaders { get; private set; }

        public StepLoaders StepLoaders { get; private set; }
    }

    public class SequenceLoaders : Collection<SequenceLoader>
    {
    }
}
