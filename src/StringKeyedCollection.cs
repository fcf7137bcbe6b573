/*
 * A list of strings in which each string is its own key, so lookup by string works alongside index
 * access; adding a duplicate throws ArgumentException.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    public class StringKeyedCollection : KeyedCollection<string, string>
    {
        public StringKeyedCollection()
        {
        }

        public StringKeyedCollection(StringKeyedCollection keyedCollection)
        {
            for (int i = 0, count = keyedCollection.Count; i < count; i++)
            {
                Add(keyedCollection[i]);
            }
        }

        /// <summary>
        /// A duplicate throws partway through, leaving the values before it added.
        /// </summary>
        public void AddRange(IEnumerable<string> values)
        {
            foreach (var val in values)
            {
                Add(val);
            }
        }

        protected override string GetKeyForItem(string item)
        {
            return item;
        }
    }
}
