/*
 * Exception raised while interpreting a property loader source; it records the line where the
 * problem was found in LineNo, and every constructor requires that number.
 */
using System;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    [Serializable]
    public class PropertyLoaderInterpreterException : Exception
    {
        public PropertyLoaderInterpreterException(int lineNo)
        {
            LineNo = lineNo;
        }

        public PropertyLoaderInterpreterException(string message, int lineNo) : base(message)
        {
            LineNo = lineNo;
        }

        public PropertyLoaderInterpreterException(string message, Exception inner, int lineNo) : base(message, inner)
        {
            LineNo = lineNo;
        }

        protected PropertyLoaderInterpreterException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context, int lineNo) {
            LineNo = lineNo;
        }

        /// <summary>
        /// Only the constructors set this, and catch blocks can read it to report the failing line.
        /// </summary>
        public int LineNo { get; private set; }
    }
}
