/*
 * Looks up a localized error string by key in the plugin's resource section and formats it with
 * the supplied arguments.
 */
using NationalInstruments.TestStand.Interop.API;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    public static class ErrorStringHelper
    {
        public static string GetErrorDescription(Engine engine, string key, params object[] args)
        {
            return MiscUtil.RStringFormat(engine, FileFormatConstants.SectionName, key, args);
        }
    }
}
