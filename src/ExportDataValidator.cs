namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    using NationalInstruments.TestStand.Interop.API;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// This is the class that holds the common methods for validating the data
    /// of <see cref="SequenceFileLoader"/> object model
    /// </summary>
    internal class ExportDataValidator
    {
        #region Member Variables

        /// <summary>
        /// Holds the private member variable intialized from the parameters passed to the constructor
        /// </summary>
        PropertyLoaderContext mPropertyLoaderContext;

        /// <summary>
        /// Holds the private member variable intialized from the parameters passed to the constructor
        /// </summary>
        SequenceFileLoader mSequenceFileLoader;

        /// <summary>
        /// Holds the private member variable intialized from the parameters passed to the constructor
        /// </summary>
        ExportPluginOptions mPluginOptions;

        /// <summary>
        /// Holds the list of copy of lookup strings that are validated for conflicts
        /// </summary>
        List<PropertyLoaderObjectInfo> mListOfPropertyLoaderObjectInfo = new List<PropertyLoaderObjectInfo>();
        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor for this class setting up the Member variables
        /// </summary>
        /// <param name="propertyLoaderContext"></param>
        /// <param name="sequenceFileLoader"></param>
        /// <param name="pluginOptions"></param>
        internal ExportDataValidator(PropertyLoaderContext propertyLoaderContext, SequenceFileLoader sequenceFileLoader, ExportPluginOptions pluginOptions)
        {
            this.mPropertyLoaderContext = propertyLoaderContext;
            this.mSequenceFileLoader = sequenceFileLoader;
            this.mPluginOptions = pluginOptions;
        }


        /// <summary>
        /// This method is used to verify whether the contents loaded in the intermediate structure can be exported successfully.
        /// </summary>
        internal void ValidateContentOfIntermediateStructure()
        {
            // Existence and reference checks run first, so the later checks can read each
            // PropertyObject's type without meeting a null one.
            this.VerifyPropertyObjectIsValidInIntermediateStructure();
            // The group placement rule runs before the conflict check, so a misplaced attribute
            // loader is reported even when no variable conflicts.
            this.VerifyGroupNameConstraintForSequenceAndFileAttribute();

            // The same-name conflict check runs only when neither alias names nor sequence
            // information are used. In that layout, same-named sequence variables from different
            // sequences share one exported entry.
            if ((!this.mPluginOptions.UseAliasNameColumn) && (!this.mPluginOptions.AddSequenceInformation))
            {
                // This throws InvalidDataException on the first type or value mismatch, so
                // validation stops at the first conflicting variable.
                this.VerifyNoConflictsExistsForSequenceVariables();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method is used to verify whether the property loader group constraints are honoured for
        /// Sequence and File target element types.
        /// </summary>
        private void VerifyGroupNameConstraintForSequenceAndFileAttribute()
        {

            // A group whose name equals "GlobalProperties" in any letter case may hold
            // sequence-file attribute loaders but no sequence attribute loaders. Every other group
            // has the reverse rule.
            int propertyLoaderGroupCount = this.mSequenceFileLoader.PropertyLoaderGroups.Count;
            for (int propertyLoaderGroupIndex = 0; propertyLoaderGroupIndex < propertyLoaderGroupCount; propertyLoaderGroupIndex++)
            {
                PropertyLoaderGroup propertyLoaderGroup = this.mSequenceFileLoader.PropertyLoaderGroups[propertyLoaderGroupIndex];

                //Sequence Attributes must not be in the global group
                if (MiscUtil.StringEqualsIgnoreCase(propertyLoaderGroup.Name, FileFormatConstants.GlobalPropertiesGroupName))
                {
                    int sequenceLoaderCount = propertyLoaderGroup.SequenceLoaders.Count;
                    for (int sequenceLoaderIndex = 0; sequenceLoaderIndex < sequenceLoaderCount; sequenceLoaderIndex++)
                    {
                        SequenceLoader sequenceLoader = propertyLoaderGroup.SequenceLoaders[sequenceLoaderIndex];
                        // Only attribute loaders are rejected in the global group. Locals,
                        // parameters and step loaders under a sequence loader there pass this
                        // check.
                        if (sequenceLoader.AttributeLoaders.Count != 0)
                        {
                            string errorMessage = ErrorStringHelper.GetErrorDescription(this.mPropertyLoaderContext.Engine, "SEQ_ATTR_IN_GLOBAL_GROUP");
                            throw new InvalidDataException(errorMessage);
                        }
                    }
                }
                else
                {
                    // A sequence-file attribute loader in any group other than the global one
                    // fails at once, and the group name goes into the message.
                    if (propertyLoaderGroup.SequenceFileAttributeLoaders.Count != 0)
                    {
                        string errorMessage = ErrorStringHelper.GetErrorDescription(this.mPropertyLoaderContext.Engine, "SEQ_FILE_ATTR_ONLY_IN_GLOBAL_GROUP", propertyLoaderGroup.Name);
                        throw new InvalidDataException(errorMessage);
                    }
                }

            }


        }

        /// <summary>
        /// This method is used to verify whether the property objects exists and are valid to export data into external source
        /// in <see cref="SequenceFileLoader"/> intermediate structure.
        /// </summary>
        private void VerifyPropertyObjectIsValidInIntermediateStructure()
        {
            int propertyLoaderGroupCount = this.mSequenceFileLoader.PropertyLoaderGroups.Count;
            for (int propertyLoaderGroupIndex = 0; propertyLoaderGroupIndex < propertyLoaderGroupCount; propertyLoaderGroupIndex++)
            {
                PropertyLoaderGroup propertyLoaderGroup = this.mSequenceFileLoader.PropertyLoaderGroups[propertyLoaderGroupIndex];
                // Only the conflict check reads this list. Resetting it here keeps it empty
                // between groups and has no other effect during this pass.
                this.mListOfPropertyLoaderObjectInfo = new List<PropertyLoaderObjectInfo>();
                // One data object per group is reused across all categories. Category,
                // SequenceLoader and StepLoader are overwritten before each call, and the callee
                // copies it before adding anything per object.
                PropertyLoaderObjectData propertyLoaderObjectData = new PropertyLoaderObjectData();

                //Station Globals
                propertyLoaderObjectData.Category = Category.StationGlobal;
                this.VerifyPropertyObjectIsValidInLoaderObjects(propertyLoaderGroup.StationGlobalLoaders, propertyLoaderObjectData);

                //File Globals
                propertyLoaderObjectData.Category = Category.FileGlobal;
                this.VerifyPropertyObjectIsValidInLoaderObjects(propertyLoaderGroup.FileGlobalLoaders, propertyLoaderObjectData);

                //Sequence File Attributes
                propertyLoaderObjectData.Category = Category.SequenceFileAttribute;
                this.VerifyPropertyObjectIsValidInLoaderObjects(propertyLoaderGroup.SequenceFileAttributeLoaders, propertyLoaderObjectData);

                //Sequences
                int sequenceLoaderCount = propertyLoaderGroup.SequenceLoaders.Count;
                for (int sequenceLoaderIndex = 0; sequenceLoaderIndex < sequenceLoaderCount; sequenceLoaderIndex++)
                {
                    SequenceLoader sequenceLoader = propertyLoaderGroup.SequenceLoaders[sequenceLoaderIndex];
                    // After a sequence's step loop, StepLoader still holds that sequence's last
                    // step. The next sequence's Local/Parameter/Attribute passes carry that stale
                    // value, which the location string ignores for those categories.
                    propertyLoaderObjectData.SequenceLoader = sequenceLoader;

                    //Locals
                    propertyLoaderObjectData.Category = Category.Local;
                    this.VerifyPropertyObjectIsValidInLoaderObjects(sequenceLoader.LocalLoaders, propertyLoaderObjectData);

                    //Parameters
                    propertyLoaderObjectData.Category = Category.Parameter;
                    this.VerifyPropertyObjectIsValidInLoaderObjects(sequenceLoader.ParameterLoaders, propertyLoaderObjectData);

                    //SequenceAttributes
                    propertyLoaderObjectData.Category = Category.SequenceAttribute;
                    this.VerifyPropertyObjectIsValidInLoaderObjects(sequenceLoader.AttributeLoaders, propertyLoaderObjectData);

                    //Steps
                    int stepLoaderCount = sequenceLoader.StepLoaders.Count;
                    for (int stepLoaderIndex = 0; stepLoaderIndex < stepLoaderCount; stepLoaderIndex++)
                    {
                        StepLoader stepLoader = sequenceLoader.StepLoaders[stepLoaderIndex];
                        // Category is set inside the loop because the outer Category value was
                        // left at SequenceAttribute by the previous pass.
                        propertyLoaderObjectData.Category = Category.Step;
                        propertyLoaderObjectData.StepLoader = stepLoader;
                        this.VerifyPropertyObjectIsValidInLoaderObjects(stepLoader.LoaderObjects, propertyLoaderObjectData);
                    }
                }
            }
        }


        /// <summary>
        /// Verify whether the <see cref="PropertyObject"/> exists in the
        /// <see cref="LoaderObjects"/> with their type information.
        /// </summary>
        /// <param name="loaderObjects"></param>
        /// <param name="parentPropertyLoaderObjectData"></param>
        private void VerifyPropertyObjectIsValidInLoaderObjects(LoaderObjects loaderObjects, PropertyLoaderObjectData parentPropertyLoaderObjectData)
        {
            // An empty collection returns at once, which also ends the recursion at leaf loader
            // objects.
            int loaderObjectCount = loaderObjects.Count;
            for (int index = 0; index < loaderObjectCount; index++)
            {
                LoaderObject loaderObject = loaderObjects[index];
                // Each child gets a copy of the parent data, so lookup text appended for one
                // sibling does not leak into the next sibling or back to the caller.
                PropertyLoaderObjectData newPropertyLoaderObjectData = new PropertyLoaderObjectData(parentPropertyLoaderObjectData);
                newPropertyLoaderObjectData.LoaderObject = loaderObject;

                //Verifies that PropertyObject exists
                if (loaderObject.PropertyObject == null)
                {
                    // The location is built before this object's own lookup is appended to
                    // ParentPropertyLookupVal, so the helper adds the LookupString itself.
                    string errorLocation = ExportDataHelper.GetLocationInformationForPropertyLoaderObjectData(newPropertyLoaderObjectData);
                    string errorMessage = ErrorStringHelper.GetErrorDescription(this.mPropertyLoaderContext.Engine, "PROP_OBJ_DOES_NOT_EXISTS", errorLocation);
                    throw new InvalidDataException(errorMessage);
                }

                //Verifies that the property being exported is not a reference
                if (loaderObject.PropertyObject.Type.ValueType == PropertyValueTypes.PropValType_Reference)
                {
                    string errorLocation = ExportDataHelper.GetLocationInformationForPropertyLoaderObjectData(newPropertyLoaderObjectData);
                    string errorMessage = ErrorStringHelper.GetErrorDescription(this.mPropertyLoaderContext.Engine, "OBJ_REF_TO_EXPORT", errorLocation);
                    throw new InvalidDataException(errorMessage);
                }

                //Verifies that the array of property being exported is not of object references
                if (loaderObject.PropertyObject.Type.ValueType == PropertyValueTypes.PropValType_Array
                    && loaderObject.PropertyObject.Type.ElementType.ValueType == PropertyValueTypes.PropValType_Reference)
                {
                    string errorLocation = ExportDataHelper.GetLocationInformationForPropertyLoaderObjectData(newPropertyLoaderObjectData);
                    string errorMessage = ErrorStringHelper.GetErrorDescription(this.mPropertyLoaderContext.Engine, "OBJ_REF_ARR_TO_EXPORT", errorLocation);
                    throw new InvalidDataException(errorMessage);
                }

                //Proceed to process the Child nodes recursively. Append the array and object lookups 
                //to the existing lookup of LoaderObject by maintaining the lookup format
                if (loaderObject.LookupString.StartsWith("[", true, null))
                    newPropertyLoaderObjectData.ParentPropertyLookupVal += loaderObject.LookupString;
                else
                    newPropertyLoaderObjectData.ParentPropertyLookupVal = newPropertyLoaderObjectData.ParentPropertyLookupVal + "." + loaderObject.LookupString;

                // The recursion descends only after this object passes every check, so a failing
                // parent's children are never visited.
                this.VerifyPropertyObjectIsValidInLoaderObjects(loaderObject.LoaderObjects, newPropertyLoaderObjectData);
            }
        }


        /// <summary>
        /// This method is used to verify whether two sequence(a and b )with a variable name x which is used to store
        /// information from external source and the other sequence(b) is trying to also export another value to external source
        /// with name Lookup with the same name as the existing sequence variable name x in sequence (B). 
        /// If that is case there already exists a sequence variable name x which was exported from sequence A then we cannot
        /// have a sequence variable name x in sequence B being used to export information to external source.
        /// </summary>
        private void VerifyNoConflictsExistsForSequenceVariables()
        {
            int propertyLoaderGroupCount = this.mSequenceFileLoader.PropertyLoaderGroups.Count;
            for (int propertyLoaderGroupIndex = 0; propertyLoaderGroupIndex < propertyLoaderGroupCount; propertyLoaderGroupIndex++)
            {
                PropertyLoaderGroup propertyLoaderGroup = this.mSequenceFileLoader.PropertyLoaderGroups[propertyLoaderGroupIndex];
                // The list is rebuilt for each group, so conflicts are detected only between
                // loaders in the same group. Same names in different groups never clash.
                this.mListOfPropertyLoaderObjectInfo = new List<PropertyLoaderObjectInfo>();
                // Station globals, file globals and file attributes are skipped here. Only
                // per-sequence data can hold the same variable name in several sequences.
                PropertyLoaderObjectData propertyLoaderObjectData = new PropertyLoaderObjectData();

                //Sequences
                int sequenceLoaderCount = propertyLoaderGroup.SequenceLoaders.Count;
                for (int sequenceLoaderIndex = 0; sequenceLoaderIndex < sequenceLoaderCount; sequenceLoaderIndex++)
                {
                    SequenceLoader sequenceLoader = propertyLoaderGroup.SequenceLoaders[sequenceLoaderIndex];
                    propertyLoaderObjectData.SequenceLoader = sequenceLoader;
                    propertyLoaderObjectData.StepLoader = null;

                    //Locals
                    propertyLoaderObjectData.Category = Category.Local;
                    this.VerifyNoConflictsExistsForPropertyLoaderObjects(sequenceLoader.LocalLoaders, propertyLoaderGroup, propertyLoaderObjectData);

                    //Parameters
                    propertyLoaderObjectData.Category = Category.Parameter;
                    this.VerifyNoConflictsExistsForPropertyLoaderObjects(sequenceLoader.ParameterLoaders, propertyLoaderGroup, propertyLoaderObjectData);

                    //SequenceAttributes
                    propertyLoaderObjectData.Category = Category.SequenceAttribute;
                    // This pass runs after locals and parameters and reuses the same list.
                    // Category is part of the match, so a Local and a Parameter with the same
                    // lookup do not conflict.
                    this.VerifyNoConflictsExistsForPropertyLoaderObjects(sequenceLoader.AttributeLoaders, propertyLoaderGroup, propertyLoaderObjectData);
                    //Steps

                    int stepLoaderCount = sequenceLoader.StepLoaders.Count;
                    for (int stepLoaderIndex = 0; stepLoaderIndex < stepLoaderCount; stepLoaderIndex++)
                    {
                        StepLoader stepLoader = sequenceLoader.StepLoaders[stepLoaderIndex];
                        propertyLoaderObjectData.Category = Category.Step;
                        propertyLoaderObjectData.StepLoader = stepLoader;
                        this.VerifyNoConflictsExistsForPropertyLoaderObjects(stepLoader.LoaderObjects, propertyLoaderGroup, propertyLoaderObjectData);
                    }
                }
            }
        }

        /// <summary>
        /// Verify whether the lookup string exported doesn't exists in a different sequence with the same.
        /// name
        /// </summary>
        /// <param name="loaderObjects"></param>
        /// <param name="propertyLoaderGroup"></param>
        /// <param name="parentPropertyLoaderObjectData"></param>
        private void VerifyNoConflictsExistsForPropertyLoaderObjects(LoaderObjects loaderObjects, PropertyLoaderGroup propertyLoaderGroup, PropertyLoaderObjectData parentPropertyLoaderObjectData)
        {
            int loaderObjectCount = loaderObjects.Count;
            for (int index = 0; index < loaderObjectCount; index++)
            {
                LoaderObject loaderObject = loaderObjects[index];

                //Proceed to process the Child nodes recursively. Append the array and object lookups 
                //to the existing lookup of LoaderObject by maintaining the lookup format
                string lookupValue = parentPropertyLoaderObjectData.ParentPropertyLookupVal;
                // Unlike the location builder, this path has no leading dot. The first level is
                // "x", and children become "x.y" or "x[1]". An empty or null parent lookup gets no
                // separator.
                if (!string.IsNullOrEmpty(lookupValue) && !loaderObject.LookupString.StartsWith("[", true, null))
                    lookupValue = lookupValue + ".";

                lookupValue = lookupValue + loaderObject.LookupString;

                string sequenceName = parentPropertyLoaderObjectData.SequenceLoader.Sequence.Name;
                // Non-step categories use an empty StepId, since the step loader is cleared for
                // each sequence.
                string uniqueStepId = null != parentPropertyLoaderObjectData.StepLoader ? parentPropertyLoaderObjectData.StepLoader.UniqueStepId : "";
                Category category = parentPropertyLoaderObjectData.Category;
                PropertyObject propertyObject = loaderObject.PropertyObject;

                PropertyLoaderObjectInfo propertyLoaderObjectInfo = new PropertyLoaderObjectInfo();
                propertyLoaderObjectInfo.Lookup = lookupValue;
                propertyLoaderObjectInfo.SequenceName = sequenceName;
                propertyLoaderObjectInfo.StepId = uniqueStepId;
                propertyLoaderObjectInfo.Category = category;
                propertyLoaderObjectInfo.Object = propertyObject;
                // The check runs before the Add, so an entry never matches itself. The first
                // occurrence of a lookup becomes the reference that later ones are compared
                // against.
                this.VerifyNoConflictsExistsForPropertyLoaderObjectInfo(propertyLoaderObjectInfo);

                // Every node is recorded, not only leaves. A container and its children are each
                // compared with any earlier same-named entry.
                this.mListOfPropertyLoaderObjectInfo.Add(propertyLoaderObjectInfo);
                PropertyLoaderObjectData newPropertyLoaderObjectData = new PropertyLoaderObjectData(parentPropertyLoaderObjectData);
                newPropertyLoaderObjectData.ParentPropertyLookupVal = lookupValue;

                // Children recurse with the full lookup path, so "A.x" in one sequence is compared
                // only with "A.x" in another, never with "x".
                this.VerifyNoConflictsExistsForPropertyLoaderObjects(loaderObject.LoaderObjects, propertyLoaderGroup, newPropertyLoaderObjectData);
            }
        }


        /// <summary>
        /// Verify whether the lookup already exists.
        /// </summary>
        /// <param name="propertyLoaderObjectInfo"></param>
        private void VerifyNoConflictsExistsForPropertyLoaderObjectInfo(PropertyLoaderObjectInfo propertyLoaderObjectInfo)
        {
            // A match needs the same lookup and step id, ignoring case, plus the same category.
            // Sequence name is not part of the key, so only entries from different sequences can
            // conflict; within one sequence duplicate lookups do not occur in practice.
            PropertyLoaderObjectInfo exportedSequenceInfo = this.mListOfPropertyLoaderObjectInfo.Find(x =>
                 MiscUtil.StringEqualsIgnoreCase(x.Lookup, propertyLoaderObjectInfo.Lookup) &&
                 x.Category == propertyLoaderObjectInfo.Category &&
                 MiscUtil.StringEqualsIgnoreCase(x.StepId, propertyLoaderObjectInfo.StepId));

            if (null != exportedSequenceInfo)
            {
                // Value types must agree first. Otherwise the value comparison below would compare
                // strings of unlike kinds.
                if (exportedSequenceInfo.Object.Type.ValueType != propertyLoaderObjectInfo.Object.Type.ValueType)
                    throw new InvalidDataException(ErrorStringHelper.GetErrorDescription(this.mPropertyLoaderContext.Engine, "EXPORT_TYPE_MISMATCH", exportedSequenceInfo.Lookup, exportedSequenceInfo.SequenceName, propertyLoaderObjectInfo.SequenceName));

                // Values are compared only for scalar types. Containers and arrays pass once their
                // value types agree, and their members are checked as separate entries.
                if (exportedSequenceInfo.Object.Type.ValueType == PropertyValueTypes.PropValType_Boolean || exportedSequenceInfo.Object.Type.ValueType == PropertyValueTypes.PropValType_Number ||
                   exportedSequenceInfo.Object.Type.ValueType == PropertyValueTypes.PropValType_String || exportedSequenceInfo.Object.Type.ValueType == PropertyValueTypes.PropValType_Enumeration)
                {
                    // Both sides are formatted with the same option flags, so the ordinal
                    // comparison below is exact. For example, two numbers that print the same
                    // string count as equal even if they were stored differently.
                    string propertyValueExported = exportedSequenceInfo.Object.GetValString("", 197112);
                    string propertyValueForExported = propertyLoaderObjectInfo.Object.GetValString("", 197112);

                    if (!string.Equals(propertyValueExported, propertyValueForExported, StringComparison.Ordinal))
                        throw new InvalidDataException(ErrorStringHelper.GetErrorDescription(this.mPropertyLoaderContext.Engine, "EXPORT_VALUE_MISMATCH", exportedSequenceInfo.Lookup, exportedSequenceInfo.SequenceName, propertyLoaderObjectInfo.SequenceName));
                }
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// This is the Nested type is used to hold the copy of lookup and sequence of a NamedProperty
        /// </summary>
        class PropertyLoaderObjectInfo
        {
            #region Public Methods
            
            /// <summary>
            /// Gets the sequence name of a <see cref="PropertyLoaderObject"/>
            /// </summary>
            internal string SequenceName { get; set; }

            /// <summary>
            /// Gets the lookup string of a <see cref="PropertyLoaderObject"/>
            /// </summary>
            internal string Lookup { get; set; }

            /// <summary>
            /// Gets the StepId string of a <see cref="PropertyLoaderObject"/>
            /// </summary>
            internal string StepId { get; set; }

            /// <summary>
            /// Gets the category of a <see cref="PropertyLoaderObject"/>
            /// </summary>
            internal Category Category { get; set; }


            /// <summary>
            /// The PropertyObject is used for the type and value comparisons. It is assumed
            /// non-null because the existence check runs earlier.
            /// </summary>
            internal PropertyObject Object { get; set; }

            #endregion


        }

        #endregion
    }
}
