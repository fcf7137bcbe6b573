/*
 * Holds two lists of comment strings, header and line comments, both null until set.
 */
using System.Collections.Generic;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    internal class UserObjectForLoaderObject
    {
        internal List<string> HeaderComments { get; set; }

        internal List<string> LineComments { get; set; }
    }
}
