using System.Collections.ObjectModel;
using NationalInstruments.TestStand.Interop.API;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// One loaded property: its lookup under the parent, optional alias name and property object.
    /// Children are sub-properties, array elements such as "[0]", or attributes.
    /// </summary>
    public class LoaderObject
    {
        public LoaderObject(string lookupString, PropertyObject propertyObject)
        {
            LookupString = lookupString;
            PropertyObject = propertyObject;
            LoaderObjects = new LoaderObjects(this);
        }

        public string LookupString { get; private set; }

        public string AliasName { get; set; }

        public PropertyObject PropertyObject { get; private set; }

        /// <summary>
        /// Holds the comments of the loader object when it is a UserObjectForLoaderObject.
        /// </summary>
        public object UserObject { get; set; }

        /// <summary>
        /// The loader object whose LoaderObjects holds this one; null at the top of a category.
        /// </summary>
        public LoaderObject Parent { get; internal set; }

        public LoaderObjects LoaderObjects { get; private set; }
    }

    /// <summary>
    /// Loader objects in order. An item added here gets the owner of the collection as its Parent.
    /// </summary>
    public class LoaderObjects : Collection<LoaderObject>
    {
        private readonly LoaderObject mOwner;

        public LoaderObjects()
        {
        }

        internal LoaderObjects(LoaderObject owner)
        {
            mOwner = owner;
        }

        public bool ExistsLookup(string lookup)
        {
            return GetItemByLookup(lookup) != null;
        }

        /// <summary>
        /// Finds the item by lookup ignoring case. A dotted lookup such as "Inner.Arr" is followed
        /// down nested loader objects. Returns null when no item matches.
        /// </summary>
        public LoaderObject GetItemByLookup(string lookup)
        {
            LoaderObject item = null;
            LoaderObjects items = this;
            foreach (string name in lookup.Split('.'))
            {
                item = null;
                foreach (LoaderObject candidate in items)
                {
                    if (MiscUtil.StringEqualsIgnoreCase(candidate.LookupString, name))
                    {
                        item = candidate;
                        break;
                    }
                }

                if (item == null)
                {
                    return null;
                }

                items = item.LoaderObjects;
            }

            return item;
        }

        protected override void InsertItem(int index, LoaderObject item)
        {
            item.Parent = mOwner;
            base.InsertItem(index, item);
        }
    }
}
