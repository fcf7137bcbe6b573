namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    using NationalInstruments.TestStand.Interop.API;
    using System;
    using System.IO;


    /// <summary>
    /// This is a public static class utitlity class that is used to hold the common functions used for 
    /// <see cref="PropertyLoaderExporter"/>  class and <see cref="ExportDataValidator"/>
    /// </summary>
    public static class ExportDataHelper
    {
        /// <summary>
        /// This method is used to append the location information for a property loader object data and is used to give coherent message that identiifes
        /// the property loader object whose access resulted in an error or warning.
        /// </summary>
        /// <param name="propertyLoaderObjectData"></param>
        /// <returns></returns>
        internal static string GetLocationInformationForPropertyLoaderObjectData(PropertyLoaderObjectData propertyLoaderObjectData)
        {
            // Categories not listed below leave this empty, so the result then starts with the
            // lookup part alone.
            string errorLocation = "";
            if (propertyLoaderObjectData.Category == Category.StationGlobal) //Station Global
            {
                errorLocation = FileFormatConstants.StationGlobalsCategoryName;
            }
            else if (propertyLoaderObjectData.Category == Category.FileGlobal) //File Global
            {
                errorLocation = FileFormatConstants.FileGlobalsCategoryName;
            }
            else if (propertyLoaderObjectData.Category == Category.SequenceFileAttribute)//Seq File Attribute
            {
                errorLocation = "Attributes";
            }
            else if (propertyLoaderObjectData.Category == Category.Local) //Local
            {
                errorLocation = string.Format("Sequence[\"{0}\"]", propertyLoaderObjectData.SequenceLoader.Sequence.Name);
                errorLocation += ".Locals";

            }
            else if (propertyLoaderObjectData.Category == Category.Parameter) //Paramter
            {
                errorLocation = string.Format("Sequence[\"{0}\"]", propertyLoaderObjectData.SequenceLoader.Sequence.Name);
                errorLocation += ".Parameters";

            }
            else if (propertyLoaderObjectData.Category == Category.SequenceAttribute) //Seq Attribute
            {
                errorLocation = string.Format("Sequence[\"{0}\"]", propertyLoaderObjectData.SequenceLoader.Sequence.Name);
                errorLocation += ".Attributes";

            }
            else if (propertyLoaderObjectData.Category == Category.Step) //Step
            {
                errorLocation = string.Format("Sequence[\"{0}\"]", propertyLoaderObjectData.SequenceLoader.Sequence.Name);
                // Step groups other than Setup, Main and Cleanup leave this empty, giving text
                // such as "Sequence[\"S\"].[\"Step\"]".
                string stepGroup = "";
                if (propertyLoaderObjectData.StepLoader.Step.StepGroup == StepGroups.StepGroup_Setup)
                    stepGroup = FileFormatConstants.SetupStepGroup;
                else if (propertyLoaderObjectData.StepLoader.Step.StepGroup == StepGroups.StepGroup_Main)
                    stepGroup = FileFormatConstants.MainStepGroup;
                else if (propertyLoaderObjectData.StepLoader.Step.StepGroup == StepGroups.StepGroup_Cleanup)
                    stepGroup = FileFormatConstants.CleanupStepGroup;

                errorLocation = string.Format("{0}.{1}[\"{2}\"]", errorLocation, stepGroup, propertyLoaderObjectData.StepLoader.Step.Name);
            }

            // ParentPropertyLookupVal starts with a dot after any nesting, because the validator
            // prefixes named children with ".". That dot is reused here instead of adding a second
            // one. For example, "Locals" + ".A" + ".b" gives "Locals.A.b".
            if (propertyLoaderObjectData.ParentPropertyLookupVal.StartsWith(".", true, null))
            {
                errorLocation += propertyLoaderObjectData.ParentPropertyLookupVal;
            }
            else
            {
                // The top level uses an empty parent lookup, which goes through this branch and
                // leaves a trailing dot. The dot is then absorbed by the EndsWith check below, so
                // "Locals" + "." + "x" gives "Locals.x".
                errorLocation = errorLocation + "." + propertyLoaderObjectData.ParentPropertyLookupVal;
            }

            // An index lookup joins without a dot, so "Locals.Arr" + "[3]" gives "Locals.Arr[3]".
            // At the top level that gives "Locals.[3]", because the trailing dot from above
            // remains.
            if (propertyLoaderObjectData.LoaderObject.LookupString.StartsWith("[", true, null))
            {
                errorLocation += propertyLoaderObjectData.LoaderObject.LookupString;
            }
            else if (errorLocation.EndsWith(".", true, null))
            {
                errorLocation += propertyLoaderObjectData.LoaderObject.LookupString;
            }
            else
            {
                errorLocation = errorLocation + "." + propertyLoaderObjectData.LoaderObject.LookupString;
            }

            return errorLocation;
        }


        /// <summary>
        /// The full path is built by walking Parent links upward instead of from a carried prefix.
        /// The leaf is assembled first and each ancestor is prepended.
        /// </summary>
        internal static string GetCompleteLookup(LoaderObject loaderObject, Category propertyLoaderCategory, SequenceLoader sequenceLoader, StepLoader stepLoader)
        {
            string seqLocation = "";
            if (propertyLoaderCategory == Category.StationGlobal) //Station Global
            {
                seqLocation = FileFormatConstants.StationGlobalsCategoryName;
            }
            else if (propertyLoaderCategory == Category.FileGlobal) //File Global
            {
                seqLocation = FileFormatConstants.FileGlobalsCategoryName;
            }
            else if (propertyLoaderCategory == Category.SequenceFileAttribute)//Seq File Attribute
            {
                seqLocation = "Attributes";
            }
            else if (propertyLoaderCategory == Category.Local) //Local
            {
                seqLocation = string.Format("Sequence[\"{0}\"]", sequenceLoader.Sequence.Name);
                seqLocation += ".Locals";

            }
            else if (propertyLoaderCategory == Category.Parameter) //Paramter
            {
                seqLocation = string.Format("Sequence[\"{0}\"]", sequenceLoader.Sequence.Name);
                seqLocation += ".Parameters";
            }
            else if (propertyLoaderCategory == Category.SequenceAttribute)//Seq Attribute
            {
                seqLocation = string.Format("Sequence[\"{0}\"]", sequenceLoader.Sequence.Name);
                seqLocation += ".Attributes";

            }
            else if (propertyLoaderCategory == Category.Step) //Step
            {
                // Same step-location format as the error location, so messages and lookups name a
                // step the same way.
                seqLocation = string.Format("Sequence[\"{0}\"]", sequenceLoader.Sequence.Name);
                string stepGroup = "";
                if (stepLoader.Step.StepGroup == StepGroups.StepGroup_Setup)
                    stepGroup = FileFormatConstants.SetupStepGroup;
                else if (stepLoader.Step.StepGroup == StepGroups.StepGroup_Main)
                    stepGroup = FileFormatConstants.MainStepGroup;
                else if (stepLoader.Step.StepGroup == StepGroups.StepGroup_Cleanup)
                    stepGroup = FileFormatConstants.CleanupStepGroup;

                seqLocation = string.Format("{0}.{1}[\"{2}\"]", seqLocation, stepGroup, stepLoader.Step.Name);
            }

            string completeLookup = "";

            LoaderObject currentLoaderObject = loaderObject;
            while (currentLoaderObject != null)
            {
                // Whether a dot is needed depends on the part already built, not on the one being
                // added. When the accumulated text begins with "[", the parent is glued directly:
                // "Arr" + "[2].x" gives "Arr[2].x".
                if (string.IsNullOrEmpty(completeLookup) || completeLookup.StartsWith("[", true, null))
                {
                    completeLookup = currentLoaderObject.LookupString + completeLookup;
                }
                else
                {
                    completeLookup = currentLoaderObject.LookupString + "." + completeLookup;
                }
                currentLoaderObject = currentLoaderObject.Parent;


            }
            // The location and lookup are always joined by a dot, so a top-level index lookup
            // gives "Locals.[0]". Unknown categories give a leading ".".
            completeLookup = seqLocation + "." + completeLookup;

            return completeLookup;
        }

        /// <summary>
        /// This method is used to check whether the give property loader contains any data from the sequence
        /// </summary>
        /// <param name="propertyLoaderGroup"></param>
        /// <returns></returns>
        internal static bool DoesPropertyGroupContainSequenceData(PropertyLoaderGroup propertyLoaderGroup)
        {
            bool containsSequenceData = false;
            int sequenceLoaderCount = propertyLoaderGroup.SequenceLoaders.Count;
            for (int sequenceLoaderIndex = 0; sequenceLoaderIndex < sequenceLoaderCount; sequenceLoaderIndex++)
            {
                SequenceLoader sequenceLoader = propertyLoaderGroup.SequenceLoaders[sequenceLoaderIndex];
                // Each sequence replaces this flag. The break right after it keeps a true value
                // from being overwritten by a later empty sequence.
                containsSequenceData = (sequenceLoader.LocalLoaders.Count != 0 || sequenceLoader.ParameterLoaders.Count != 0 || sequenceLoader.AttributeLoaders.Count != 0);

                // One non-empty local, parameter or attribute collection is enough, so the step
                // scan is skipped.
                if (containsSequenceData)
                    break;

                int stepLoaderCount = sequenceLoader.StepLoaders.Count;
                for (int stepLoaderIndex = 0; stepLoaderIndex < stepLoaderCount; stepLoaderIndex++)
                {
                    StepLoader stepLoader = sequenceLoader.StepLoaders[stepLoaderIndex];
                    if (stepLoader.LoaderObjects.Count != 0)
                    {
                        containsSequenceData = true;
                        break;
                    }
                }

                // This exits the sequence loop once a step had loader objects. The inner break
                // only leaves the step loop.
                if (containsSequenceData)
                    break;
            }

            return containsSequenceData;
        }

        /// <summary>
        /// This method is used the check whether the enhire intermediate structure is loaded with alias names,
        /// For the <see cref="PropertyObject"/> whose name such as Collection Index Path is empty, we need to checkwhether the
        /// LookupString is enclosed within square brackets
        /// </summary>
        /// <param name="sequenceFileLoader"></param>
        /// <returns></returns>
        public static bool DoesEntireIntermediateStructureHasAliasName(SequenceFileLoader sequenceFileLoader)
        {
            // An empty structure with no groups returns true, because all zero loaders count as
            // having alias names.
            if (null == sequenceFileLoader)
            {
                throw new ArgumentNullException("sequenceFileLoader");
            }

            // This stays true only while every loader seen so far passes. Each category check is
            // followed by a break so the scan stops at the first failure.
            bool containsAlias = true;

            int propertyLoaderGroupCount = sequenceFileLoader.PropertyLoaderGroups.Count;
            for (int propertyLoaderGroupIndex = 0; propertyLoaderGroupIndex < propertyLoaderGroupCount; propertyLoaderGroupIndex++)
            {
                PropertyLoaderGroup propertyLoaderGroup = sequenceFileLoader.PropertyLoaderGroups[propertyLoaderGroupIndex];
                PropertyLoaderObjectData propertyLoaderObjectData = new PropertyLoaderObjectData();

                //Station Globals
                propertyLoaderObjectData.Category = Category.StationGlobal;
                containsAlias = containsAlias && DoesAllPropertyLoaderObjectsHasAliasName(propertyLoaderGroup.StationGlobalLoaders, propertyLoaderObjectData);
                if (!containsAlias)
                    break;

                //File Globals
                propertyLoaderObjectData.Category = Category.FileGlobal;
                containsAlias = containsAlias && DoesAllPropertyLoaderObjectsHasAliasName(propertyLoaderGroup.FileGlobalLoaders, propertyLoaderObjectData);
                if (!containsAlias)
                    break;

                //Sequence File Attributes
                propertyLoaderObjectData.Category = Category.SequenceFileAttribute;
                containsAlias = containsAlias && DoesAllPropertyLoaderObjectsHasAliasName(propertyLoaderGroup.SequenceFileAttributeLoaders, propertyLoaderObjectData);
                if (!containsAlias)
                    break;

                //Sequences
                int sequenceLoaderCount = propertyLoaderGroup.SequenceLoaders.Count;
                for (int sequenceLoaderIndex = 0; sequenceLoaderIndex < sequenceLoaderCount; sequenceLoaderIndex++)
                {
                    SequenceLoader sequenceLoader = propertyLoaderGroup.SequenceLoaders[sequenceLoaderIndex];
                    propertyLoaderObjectData.SequenceLoader = sequenceLoader;

                    //Locals
                    propertyLoaderObjectData.Category = Category.Local;
                    containsAlias = containsAlias && DoesAllPropertyLoaderObjectsHasAliasName(sequenceLoader.LocalLoaders, propertyLoaderObjectData);
                    // These breaks leave only the sequence loop. The checks after that loop are
                    // what carry the failure out of the group loop.
                    if (!containsAlias)
                        break;

                    //Parameters
                    propertyLoaderObjectData.Category = Category.Parameter;
                    containsAlias = containsAlias && DoesAllPropertyLoaderObjectsHasAliasName(sequenceLoader.ParameterLoaders, propertyLoaderObjectData);
                    if (!containsAlias)
                        break;

                    //SequenceAttributes
                    propertyLoaderObjectData.Category = Category.SequenceAttribute;
                    containsAlias = containsAlias && DoesAllPropertyLoaderObjectsHasAliasName(sequenceLoader.AttributeLoaders, propertyLoaderObjectData);
                    if (!containsAlias)
                        break;

                    //Steps
                    int stepLoaderCount = sequenceLoader.StepLoaders.Count;
                    for (int stepLoaderIndex = 0; stepLoaderIndex < stepLoaderCount; stepLoaderIndex++)
                    {
                        StepLoader stepLoader = sequenceLoader.StepLoaders[stepLoaderIndex];
                        propertyLoaderObjectData.Category = Category.Step;
                        propertyLoaderObjectData.StepLoader = stepLoader;
                        containsAlias = containsAlias && DoesAllPropertyLoaderObjectsHasAliasName(stepLoader.LoaderObjects, propertyLoaderObjectData);
                        if (!containsAlias)
                            break;
                    }
                    // This propagates an early exit from the step loop out of the sequence loop.
                    if (!containsAlias)
                        break;
                }
                if (!containsAlias)
                    break;
            }


            return containsAlias;
        }


        /// <summary>
        /// This method is used to verify all <see cref="LoaderObject"/> has alias name except for object whose name is empty
        /// and the lookup string is enclosed within square brackets
        /// </summary>
        /// <param name="loaderObjects"></param>
        /// <param name="propertyLoaderObjectData"></param>
        private static bool DoesAllPropertyLoaderObjectsHasAliasName(LoaderObjects loaderObjects, PropertyLoaderObjectData propertyLoaderObjectData)
        {
            bool containsAlias = true;
            int loaderObjectCount = loaderObjects.Count;
            for (int index = 0; index < loaderObjectCount; index++)
            {
                LoaderObject loaderObject = loaderObjects[index];
                bool containsAliasForPropertyObject = false;

                // Index entries such as "[0]" count as covered without an alias. This is tested on
                // the whole LookupString, so "[0].x" does not qualify.
                if (!string.IsNullOrEmpty(loaderObject.AliasName))
                    containsAliasForPropertyObject = true;
                else if (loaderObject.LookupString.StartsWith("[", true, null) && loaderObject.LookupString.EndsWith("]", true, null))
                    containsAliasForPropertyObject = true;

                PropertyLoaderObjectData newPropertyLoaderObjectData = new PropertyLoaderObjectData(propertyLoaderObjectData);
                // The lookup built here is never read by the alias checks, so it has no effect on
                // the result.
                newPropertyLoaderObjectData.ParentPropertyLookupVal = propertyLoaderObjectData.ParentPropertyLookupVal + "." + loaderObject.LookupString;

                // A node passes only if it and its whole subtree are covered. One uncovered
                // descendant fails the parent, and the scan of siblings stops.
                containsAliasForPropertyObject = containsAliasForPropertyObject && DoesAllPropertyLoaderObjectsHasAliasName(loaderObject.LoaderObjects, newPropertyLoaderObjectData);
                if (!containsAliasForPropertyObject)
                {
                    containsAlias = false;
                    break;
                }
            }
            return containsAlias;
        }

        /// <summary>
        /// Given an <see cref="LoaderObject"/> recurse up the loading chain to identify whether its parent or the ancestor in the chain has alias name
        /// so that this child object could have been loaded irrespective of whether child has its own alias name or not.
        /// </summary>
        /// <param name="loaderObject"></param>
        /// <returns></returns>
        internal static bool DoesParentContainsAlias(LoaderObject loaderObject)
        {
            bool result = false;
            // This looks at ancestors only, never at the object itself. An object with no parent
            // returns false.
            if (null != loaderObject.Parent)
            {
                if (!string.IsNullOrEmpty(loaderObject.Parent.AliasName))
                    result = true;
                else if (loaderObject.Parent.LookupString.StartsWith("[", true, null))
                    result = DoesParentContainsAlias(loaderObject.Parent);
            }

            return result;
        }

        /// <summary>
        /// Given an <see cref="LoaderObject"/> recurse up the loading chain to identify whether its parents which represent the element in array
        /// and which may contain the alias or the ancestor in the chain has alias name
        /// so that this child object could have been loaded irrespective of whether child has its own alias name or not.
        /// </summary>
        /// <param name="loaderObject"></param>
        /// <returns></returns>
        internal static bool DoesParentContainersInsideArrayContainsAlias(LoaderObject loaderObject)
        {
            // Unlike DoesParentContainsAlias, this counts the object's own alias.
            bool result = !string.IsNullOrEmpty(loaderObject.AliasName);
            // The climb goes through named containers and stops at the first index entry, so it
            // reaches aliases only within the structure around the array element.
            if (!result && null != loaderObject.Parent && !loaderObject.Parent.LookupString.StartsWith("[", true, null))
                result = DoesParentContainersInsideArrayContainsAlias(loaderObject.Parent);

            return result;
        }
    }
}
