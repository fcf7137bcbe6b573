// Stand-in for the host engine's API, written from the callers in src/: only the members they call.
namespace NationalInstruments.TestStand.Interop.API
{
    public class Sequence
    {
        public Sequence(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Step
    {
        public Step(string name, StepGroups stepGroup)
        {
            Name = name;
            StepGroup = stepGroup;
        }

        public string Name { get; private set; }

        public StepGroups StepGroup { get; private set; }
    }
}
