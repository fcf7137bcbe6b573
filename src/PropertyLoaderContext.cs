using NationalInstruments.TestStand.Interop.API;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// What the host hands to the property loader, such as the engine used for resource strings.
    /// </summary>
    public class PropertyLoaderContext
    {
        public PropertyLoaderContext(Engine engine)
        {
            Engine = engine;
        }

        public Engine Engine { get; private set; }
    }
}
