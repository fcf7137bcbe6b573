using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NationalInstruments.TestStand.Interop.API;
using System.Globalization;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// Instance state is a cursor over the loader tree, so one instance walks one export at a time;
    /// the category, sequence and step fields are overwritten as the walk moves through each group.
    /// </summary>
    public class PropertyLoaderFileDataCreator
    {
        /// <summary>
        /// Only stores the three references; nothing is checked here, so a null argument only
        /// surfaces when GetDataToInsertInFile or a group method first uses it.
        /// </summary>
        public PropertyLoaderFileDataCreator(PropertyLoaderContext propertyLoaderContext, SequenceFileLoader sequenceFileLoader, ExportPluginOptions pluginOptions)
        {
            mPropertyLoaderContext = propertyLoaderContext;
            mPluginOptions = pluginOptions;
            mSequenceFileLoader = sequenceFileLoader;
        }

        /// <summary>
        /// Entry point for the whole export; the returned list holds every group's rows in group
        /// index order, ready to be written out line by line.
        /// </summary>
        public LinkedList<List<CellData>> GetDataToInsertInFile()
        {
            // Validation runs before any row is built, so structural problems are reported by the
            // validator rather than halfway through row generation.
            var propertyLoaderExportValidator = new ExportDataValidator(mPropertyLoaderContext, mSequenceFileLoader, mPluginOptions);
            propertyLoaderExportValidator.ValidateContentOfIntermediateStructure();
            // This writes into the shared options object, so the caller sees the changed
            // UseAliasNameColumn afterwards; it must happen before row building because
            // GetColHeader and every name builder read the flag.
            mPluginOptions.UseAliasNameColumn = ExportDataHelper.DoesEntireIntermediateStructureHasAliasName(mSequenceFileLoader);
            return GetContentForPropertyLoaderGroups();
        }

        /// <summary>
        /// File globals come first, then station globals, each with its own category text; by the
        /// time this runs, GetContentForSequenceLoader has cleared mCurrentSequenceLoader, so the
        /// sequence cell of global rows is an empty string.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForGlobals(PropertyLoaderGroup propertyLoaderGroup)
        {
            LinkedList<List<CellData>> data = new LinkedList<List<CellData>>();
            // The category must be assigned before CalculateCategoryVal, which switches on
            // mCurrentCategory to pick the prefix text.
            mCurrentCategory = Category.FileGlobal;
            mCurrentCategoryVal = CalculateCategoryVal();

            var fileGlobalContent = GetContentForLoaderObjects(propertyLoaderGroup.FileGlobalLoaders);
            AppendLinkedList(data, fileGlobalContent);

            // Switching category between the two batches changes only the category cell; the
            // loader objects themselves carry no category of their own.
            mCurrentCategory = Category.StationGlobal;
            mCurrentCategoryVal = CalculateCategoryVal();
            var stationGlobalContent = GetContentForLoaderObjects(propertyLoaderGroup.StationGlobalLoaders);
            AppendLinkedList(data, stationGlobalContent);
            return data;
        }
        /// <summary>
        /// Concatenates the rows of every group by index; an empty group collection yields an empty
        /// list, not an error.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForPropertyLoaderGroups()
        {
            LinkedList<List<CellData>> propertyLoaderGroupData = new LinkedList<List<CellData>>();
            var numPropertyLoaderGroups = mSequenceFileLoader.PropertyLoaderGroups.Count;
            for (int propertyLoaderGroupIndex = 0; propertyLoaderGroupIndex < numPropertyLoaderGroups; propertyLoaderGroupIndex++)
            {
                PropertyLoaderGroup propertyLoaderGroup = mSequenceFileLoader.PropertyLoaderGroups[propertyLoaderGroupIndex];
                var content = GetContentForPropertyLoaderGroup(propertyLoaderGroup);
                AppendLinkedList(propertyLoaderGroupData, content);
            }
            return propertyLoaderGroupData;
        }
        /// <summary>
        /// Public so a single group can be exported alone; it throws ArgumentNullException for a
        /// null group, while the other inputs are assumed to come from the constructor.
        /// </summary>
        public LinkedList<List<CellData>> GetContentForPropertyLoaderGroup(PropertyLoaderGroup propertyLoaderGroup)
        {
            if (propertyLoaderGroup == null)
            {
                throw new ArgumentNullException("propertyLoaderGroup");
            }
            LinkedList<List<CellData>> propertyLoaderGroupData = new LinkedList<List<CellData>>();
            // Set first because mAddSequenceInformation reads it; GetColHeader and every data row
            // below depend on it to decide whether a sequence column exists for this group.
            mCurrentPropertyGroupContainsSequenceData = ExportDataHelper.DoesPropertyGroupContainSequenceData(propertyLoaderGroup);
            // The as-cast yields null when UserObject is absent or of another type, in which case
            // no header or footer comment rows are written for the group.
            SequenceFileLoaderCustomObject groupComments = propertyLoaderGroup.UserObject as SequenceFileLoaderCustomObject;
            if (groupComments != null)
            {
                LinkedList<List<CellData>> propertyLoaderGroupHeaderData = GetComments(groupComments.Header);
                AppendLinkedList(propertyLoaderGroupData, propertyLoaderGroupHeaderData);
            }
            // The start marker is a row with a single string cell, placed after the header
            // comments and before the column header row.
            List<CellData> propertyLoaderGroupStartMarkerData = new List<CellData>();
            propertyLoaderGroupStartMarkerData.Add(new CellData(GetGroupStartMarker(propertyLoaderGroup), CellDataType.String));
            propertyLoaderGroupData.AddLast(propertyLoaderGroupStartMarkerData);
            // The column header is emitted once per group, so its column count must match the data
            // rows that follow for this group.
            propertyLoaderGroupData.AddLast(GetColHeader());
            // Sequence file attributes use the attribute prefix as category text;
            // mCurrentSequenceLoader is still null here, so their sequence cell is empty.
            mCurrentCategory = Category.SequenceFileAttribute;
            mCurrentCategoryVal = CalculateCategoryVal();
            var sequenceFileLoaderAttributes = GetContentForLoaderObjects(propertyLoaderGroup.SequenceFileAttributeLoaders);
            AppendLinkedList(propertyLoaderGroupData, sequenceFileLoaderAttributes);
            // Sequence loaders come before globals; each call sets and then clears the sequence
            // and step cursor fields itself.
            var sequenceLoaders = GetContentForSequenceLoaders(propertyLoaderGroup.SequenceLoaders);
            AppendLinkedList(propertyLoaderGroupData, sequenceLoaders);
            var globals = GetContentForGlobals(propertyLoaderGroup);
            AppendLinkedList(propertyLoaderGroupData, globals);
            // The end marker mirrors the start marker as a single-cell row; footer comments, if
            // any, follow it.
            List<CellData> propertyLoaderGroupEndMarkerData = new List<CellData>();
            propertyLoaderGroupEndMarkerData.Add(new CellData(GetGroupEndMarker(), CellDataType.String));
            propertyLoaderGroupData.AddLast(propertyLoaderGroupEndMarkerData);
            if (groupComments != null)
            {
                LinkedList<List<CellData>> propertyLoaderGroupFooterData = GetComments(groupComments.Footer);
                AppendLinkedList(propertyLoaderGroupData, propertyLoaderGroupFooterData);
            }
            return propertyLoaderGroupData;
        }

        /// <summary>
        /// Walks the sequence loaders in index order and joins their rows; zero loaders contribute
        /// nothing.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForSequenceLoaders(SequenceLoaders sequenceLoaders)
        {
            LinkedList<List<CellData>> sequenceLoadersData = new LinkedList<List<CellData>>();
            int numSequenceLoaders = sequenceLoaders.Count;
            for (int seqLoaderIndex = 0; seqLoaderIndex < numSequenceLoaders; seqLoaderIndex++)
            {
                SequenceLoader sequenceLoader = sequenceLoaders[seqLoaderIndex];
                var content = GetContentForSequenceLoader(sequenceLoader);
                AppendLinkedList(sequenceLoadersData, content);
            }
            return sequenceLoadersData;
        }

        /// <summary>
        /// Emits one sequence's rows in a fixed order: sequence attributes, every step's loader
        /// objects, locals, then parameters; the sequence cursor is held for the whole call so
        /// every row can name the sequence.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForSequenceLoader(SequenceLoader sequenceLoader)
        {
            LinkedList<List<CellData>> seqLoaderData = new LinkedList<List<CellData>>();
            // Set before any loader object is processed because GetContentForLoaderObjects copies
            // it into each object's data and the row builders read it for the sequence cell.
            mCurrentSequenceLoader = sequenceLoader;
            mCurrentCategory = Category.SequenceAttribute;
            mCurrentCategoryVal = CalculateCategoryVal();
            var sequenceLoaderAttributeData = GetContentForLoaderObjects(sequenceLoader.AttributeLoaders);
            AppendLinkedList(seqLoaderData, sequenceLoaderAttributeData);
            StepLoaders stepLoaders = sequenceLoader.StepLoaders;
            int numStepLoaders = stepLoaders.Count;
            for (int stepLoaderIndex = 0; stepLoaderIndex < numStepLoaders; stepLoaderIndex++)
            {
                StepLoader stepLoader = stepLoaders[stepLoaderIndex];
                // mCurrentStepLoader must be assigned before CalculateCategoryVal, because the
                // Step case reads UniqueStepId from it and would fail on null.
                mCurrentCategory = Category.Step;
                mCurrentStepLoader = stepLoader;
                mCurrentCategoryVal = CalculateCategoryVal();
                var stepLoaderObjectData = GetContentForLoaderObjects(stepLoader.LoaderObjects);
                AppendLinkedList(seqLoaderData, stepLoaderObjectData);
                // Cleared after each step so locals and parameters that follow do not carry a step
                // loader into their data objects.
                mCurrentStepLoader = null;
            }

            mCurrentCategory = Category.Local;
            mCurrentCategoryVal = CalculateCategoryVal();
            var localLoaderObjectData = GetContentForLoaderObjects(sequenceLoader.LocalLoaders);
            AppendLinkedList(seqLoaderData, localLoaderObjectData);

            mCurrentCategory = Category.Parameter;
            mCurrentCategoryVal = CalculateCategoryVal();
            var parameterLoaderObjectData = GetContentForLoaderObjects(sequenceLoader.ParameterLoaders);
            AppendLinkedList(seqLoaderData, parameterLoaderObjectData);
            // Cleared so that later file attributes of another group and the globals get an empty
            // sequence cell instead of this sequence's name.
            mCurrentSequenceLoader = null;
            return seqLoaderData;
        }

        /// <summary>
        /// Turns each top-level loader object into a PropertyLoaderObjectData snapshot of the
        /// current cursor fields; children reached by recursion get copies of this snapshot instead
        /// of reading the fields again.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForLoaderObjects(LoaderObjects loaderObjects)
        {
            LinkedList<List<CellData>> loaderObjectsData = new LinkedList<List<CellData>>();
            int numLoaderObjects = loaderObjects.Count;
            for (int loaderObjIndex = 0; loaderObjIndex < numLoaderObjects; loaderObjIndex++)
            {
                LoaderObject loaderObject = loaderObjects[loaderObjIndex];
                PropertyLoaderObjectData propertyLoaderObjectData = new PropertyLoaderObjectData();
                propertyLoaderObjectData.Category = mCurrentCategory;
                propertyLoaderObjectData.SequenceLoader = mCurrentSequenceLoader;
                propertyLoaderObjectData.StepLoader = mCurrentStepLoader;
                propertyLoaderObjectData.LoaderObject = loaderObject;
                var content = GetContentForPropertyLoaderObjectData(propertyLoaderObjectData);
                AppendLinkedList(loaderObjectsData, content);
            }
            return loaderObjectsData;
        }

        /// <summary>
        /// Central dispatcher: picks the row builder by the property's value type and then recurses
        /// into child loader objects; value types not named in the switch produce no rows at all,
        /// and their children are not visited.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForPropertyLoaderObjectData(PropertyLoaderObjectData propertyLoaderObjectData)
        {
            LinkedList<List<CellData>> propertyLoaderObjectLinkedList = new LinkedList<List<CellData>>();
            var propertyObject = propertyLoaderObjectData.LoaderObject.PropertyObject;
            // A loader object without a property object cannot be exported; the error text names
            // the object's lookup string and aborts the whole export.
            if (propertyObject == null)
            {
                throw new InvalidDataException(ErrorStringHelper.GetErrorDescription(mPropertyLoaderContext.Engine,
                                                                                     "PROP_OBJ_DOES_NOT_EXISTS",
                                                                                     propertyLoaderObjectData.LoaderObject.LookupString));

            }
            // Counts children of this loader object; for a basic type these are attribute loader
            // objects, for a container its members, for an array its elements and any attributes.
            int numLoaderObjects = propertyLoaderObjectData.LoaderObject.LoaderObjects.Count;
            var propertyObjectType = propertyObject.Type.ValueType;
            switch (propertyObjectType)
            {
                case PropertyValueTypes.PropValType_Boolean:
                case PropertyValueTypes.PropValType_String:
                case PropertyValueTypes.PropValType_Number:
                case PropertyValueTypes.PropValType_Enumeration:
                    // The basic-type row is built first; with FlattenPropertyLoaderFile.None it
                    // also writes the computed name back into propertyLoaderObjectData, so the
                    // copies made below start from that name.
                    var basicTypeData = GetContentForBasicType(propertyLoaderObjectData);
                    AppendLinkedList(propertyLoaderObjectLinkedList, basicTypeData);
                    for (int currentLoaderObjIndex = 0; currentLoaderObjIndex < numLoaderObjects; currentLoaderObjIndex++)
                    {
                        var attributeLoaderObject = propertyLoaderObjectData.LoaderObject.LoaderObjects[currentLoaderObjIndex];
                        // The copy constructor carries category, sequence, step and the parent
                        // lookup value; only the loader object is swapped. For example, with an
                        // empty parent path and lookup Limit, a child Units ends up named
                        // Limit.Units under None.
                        PropertyLoaderObjectData childPropertyLoaderObjectData = new PropertyLoaderObjectData(propertyLoaderObjectData);
                        childPropertyLoaderObjectData.LoaderObject = attributeLoaderObject;
                        var childPropertyLoaderObjectLinkedList = GetContentForPropertyLoaderObjectData(childPropertyLoaderObjectData);
                        AppendLinkedList(propertyLoaderObjectLinkedList, childPropertyLoaderObjectLinkedList);
                    }
                    break;
                case PropertyValueTypes.PropValType_Container:
                    //For flattening the property loader file, for all other options PropertyContainer content is exported in ContentForPropertyLoaderObjectData for Array of type Container as well
                    LinkedList<List<CellData>> containerData = GetContentForContainerType(propertyLoaderObjectData);

                    for (int currentLoaderObjIndex = 0; currentLoaderObjIndex < numLoaderObjects; currentLoaderObjIndex++)
                    {
                        var attributeLoaderObject = propertyLoaderObjectData.LoaderObject.LoaderObjects[currentLoaderObjIndex];
                        var attributeLoaderObjectValue = attributeLoaderObject.PropertyObject;
                        var attributeLoaderObjValueType = attributeLoaderObjectValue.Type.ValueType;
                        // Under FlattenPropertyLoaderFile.All every member is exported by
                        // recursion as its own row; otherwise only nested containers and arrays
                        // recurse here, because basic members are shown inside the container's own
                        // rows.
                        if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.All ||
                            attributeLoaderObjValueType == PropertyValueTypes.PropValType_Container||
                            attributeLoaderObjValueType == PropertyValueTypes.PropValType_Array)
                        {
                            PropertyLoaderObjectData childPropertyLoaderObjectData = new PropertyLoaderObjectData(propertyLoaderObjectData);
                            childPropertyLoaderObjectData.LoaderObject = attributeLoaderObject;
                            var childPropertyLoaderObjectLinkedList = GetContentForPropertyLoaderObjectData(childPropertyLoaderObjectData);
                            AppendLinkedList(containerData, childPropertyLoaderObjectLinkedList);
                        }
                        else if (attributeLoaderObject.LoaderObjects.Count > 0)
                        {
                            // Members of other value types that are neither container nor array
                            // are skipped entirely in this branch.
                            if (attributeLoaderObjValueType != PropertyValueTypes.PropValType_Boolean &&
                                attributeLoaderObjValueType != PropertyValueTypes.PropValType_String &&
                                attributeLoaderObjValueType != PropertyValueTypes.PropValType_Number &&
                                attributeLoaderObjValueType != PropertyValueTypes.PropValType_Enumeration)
                            {
                                continue;
                            }
                            // Only the first attribute child of the basic member is exported; its
                            // parent path is extended with the member's name so the attribute row
                            // is named under the member.
                            var containerAttributeLoaderObject = attributeLoaderObject.LoaderObjects[0];
                            PropertyLoaderObjectData childPropertyLoaderObjectData = new PropertyLoaderObjectData(propertyLoaderObjectData);
                            childPropertyLoaderObjectData.LoaderObject = containerAttributeLoaderObject;
                            // Without an alias the member's lookup is appended with a dot, e.g.
                            // parent P and member Gain give P.Gain; with alias G the result is P.G
                            // when the alias column is in use, otherwise P.<G>.
                            if (string.IsNullOrEmpty(attributeLoaderObject.AliasName))
                            {
                                childPropertyLoaderObjectData.ParentPropertyLookupVal = childPropertyLoaderObjectData.ParentPropertyLookupVal + "." + attributeLoaderObject.LookupString;
                            }
                            else
                            {
                                if (mPluginOptions.UseAliasNameColumn)
                                {
                                    childPropertyLoaderObjectData.ParentPropertyLookupVal = childPropertyLoaderObjectData.ParentPropertyLookupVal + "." + attributeLoaderObject.AliasName;
                                }
                                else
                                {
                                    childPropertyLoaderObjectData.ParentPropertyLookupVal = childPropertyLoaderObjectData.ParentPropertyLookupVal + ".<" + attributeLoaderObject.AliasName + ">";
                                }
                            }
                            var containerLoaderObjectLinkedList = GetContentForPropertyLoaderObjectData(childPropertyLoaderObjectData);
                            AppendLinkedList(containerData, containerLoaderObjectLinkedList);                          
                        }
                    }
                    AppendLinkedList(propertyLoaderObjectLinkedList, containerData);
                    break;
                case PropertyValueTypes.PropValType_Array:
                    // The element type, not the array's own type, chooses between the basic-array
                    // table and the array-of-containers layouts below.
                    PropertyValueTypes elementType = propertyObject.Type.ElementType.ValueType;
                    LinkedList<List<CellData>> arrayData = new LinkedList<List<CellData>>();
                    // Saved before the builders run, because GetContentForArrayOfContainerType
                    // and, under None, GetContentForArrayOfBasicType overwrite
                    // ParentPropertyLookupVal with the array's own name.
                    string currentArrayParentPropertyLookupVal = propertyLoaderObjectData.ParentPropertyLookupVal;
                    switch (elementType)
                    {
                        case PropertyValueTypes.PropValType_Boolean:
                        case PropertyValueTypes.PropValType_Number:
                        case PropertyValueTypes.PropValType_String:
                        case PropertyValueTypes.PropValType_Enumeration:
                            // Writes a title row plus one row per element whose lookup starts with
                            // a bracket; attribute children are left to the loop after this
                            // switch.
                            var arrayOfBasicTypeData = GetContentForArrayOfBasicType(propertyLoaderObjectData);
                            AppendLinkedList(arrayData, arrayOfBasicTypeData);
                            break;
                        case PropertyValueTypes.PropValType_Container:
                            // This call always stores the array's full name in
                            // propertyLoaderObjectData.ParentPropertyLookupVal, which the
                            // flattening loop and both helper calls below use as their prefix.
                            var arrayOfContainerTypeData = GetContentForArrayOfContainerType(propertyLoaderObjectData);
                            AppendLinkedList(arrayData, arrayOfContainerTypeData);
                            // Under All, each element's members are exported by recursion with the
                            // element lookup appended to the array name, e.g. Arr and [0] give
                            // Arr[0], and members then follow as Arr[0].Member.
                            if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.All)
                            {
                                var arrayElementCount = propertyLoaderObjectData.LoaderObject.LoaderObjects.Count;
                                for (int arrElementIndex = 0; arrElementIndex < arrayElementCount; arrElementIndex++)
                                {
                                    var arrayElementLoaderObject = propertyLoaderObjectData.LoaderObject.LoaderObjects[arrElementIndex];
                                    var lookup = arrayElementLoaderObject.LookupString;
                                    // Only children whose lookup begins with a bracket are treated
                                    // as array elements; other children are handled by the
                                    // attribute loop further down.
                                    if (lookup.StartsWith("[", true, CultureInfo.InvariantCulture))
                                    {
                                        var indexCount = arrayElementLoaderObject.LoaderObjects.Count;
                                        for (int indexCountIndex = 0; indexCountIndex < indexCount; indexCountIndex++)
                                        {
                                            var currentArrayLoaderObject = arrayElementLoaderObject.LoaderObjects[indexCountIndex];
                                            PropertyLoaderObjectData childPropertyLoaderObjectData = new PropertyLoaderObjectData(propertyLoaderObjectData);
                                            childPropertyLoaderObjectData.LoaderObject = currentArrayLoaderObject;
                                            childPropertyLoaderObjectData.ParentPropertyLookupVal += lookup;
                                            var childPropertyLoaderObjectLinkedList = GetContentForPropertyLoaderObjectData(childPropertyLoaderObjectData);
                                            AppendLinkedList(arrayData, childPropertyLoaderObjectLinkedList);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without full flattening, containers nested inside elements are
                                // exported as tables keyed by their lookup relative to the
                                // element, followed by arrays nested inside elements.
                                var allContainerUnderArrayOfContainerData = GetContentForAllContainerUnderArrayOfContainer(propertyLoaderObjectData);
                                AppendLinkedList(arrayData, allContainerUnderArrayOfContainerData);

                                var arrayUnderArrayOfContainerTypeData = GetContentForArraysUnderArrayOfContainerType(propertyLoaderObjectData);
                                AppendLinkedList(arrayData, arrayUnderArrayOfContainerTypeData);
                            }
                            break;
                    }
                    // Exports children that are not array elements, such as attributes on the
                    // array; a lookup counts as an element only when it both starts with an
                    // opening bracket and ends with a closing bracket.
                    for (int currentLoaderObjIndex = 0; currentLoaderObjIndex < numLoaderObjects; currentLoaderObjIndex++)
                    {
                        var attributeLoaderObject = propertyLoaderObjectData.LoaderObject.LoaderObjects[currentLoaderObjIndex];
                        var lookup = attributeLoaderObject.LookupString;
                        if (lookup.StartsWith("[", true, CultureInfo.InvariantCulture) && lookup.EndsWith("]", true, CultureInfo.InvariantCulture))
                        {
                            continue;
                        }
                        PropertyLoaderObjectData childPropertyLoaderObjectData = new PropertyLoaderObjectData(propertyLoaderObjectData);
                        childPropertyLoaderObjectData.LoaderObject = attributeLoaderObject;
                        // Under All the child is reset to the parent path saved before the
                        // builders ran; in other modes it inherits the array's own name written
                        // into the data object.
                        if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.All)
                        {
                            childPropertyLoaderObjectData.ParentPropertyLookupVal = currentArrayParentPropertyLookupVal;
                        }
                        var currentArrayLoaderObjectLinkedList = GetContentForPropertyLoaderObjectData(childPropertyLoaderObjectData);
                        AppendLinkedList(arrayData, currentArrayLoaderObjectLinkedList);
                    }
                    AppendLinkedList(propertyLoaderObjectLinkedList, arrayData);
                    break;
            }
            return propertyLoaderObjectLinkedList;
        }

        /// <summary>
        /// Builds one row for a Boolean, String, Number or Enumeration property: optional sequence
        /// and category cells, the name cell, the value cell, then any line comment cells.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForBasicType(PropertyLoaderObjectData propertyLoaderObjectData)
        {
            LoaderObject loaderObject = propertyLoaderObjectData.LoaderObject;
            var propertyObject = loaderObject.PropertyObject;
            string currentPropertyLookupVal = propertyLoaderObjectData.ParentPropertyLookupVal;
            // A dot separates prefix and name only when a prefix exists, so an empty prefix with
            // lookup Limit gives Limit, while prefix Step gives Step.Limit.
            if (!string.IsNullOrEmpty(currentPropertyLookupVal))
            {
                currentPropertyLookupVal += ".";
            }

            if (string.IsNullOrEmpty(loaderObject.AliasName))
            {
                // Under All the name is rebuilt from the loader tree itself: ancestors are
                // prepended one by one until the walk reaches an ancestor whose parent's lookup
                // starts with a bracket, an object without a parent, or an aliased ancestor.
                if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.All)
                {
                    string parentLookupVal = "";
                    var currentLoaderObj = loaderObject;
                    // Example: for obj under A under element [0] of Arr, the loop prepends A. and
                    // stops because A's parent is [0], so prefix Arr[0] yields Arr[0].A.obj.
                    while (currentLoaderObj.Parent != null && !currentLoaderObj.Parent.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture))
                    {
                        var parentLoaderObj = currentLoaderObj.Parent;
                        if (parentLoaderObj.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture) && parentLoaderObj.LookupString.EndsWith("]", true, CultureInfo.InvariantCulture))
                        {
                            currentLoaderObj = parentLoaderObj;
                            continue;
                        }
                        if (string.IsNullOrEmpty(parentLoaderObj.AliasName))
                        {
                            parentLookupVal = parentLoaderObj.LookupString + "." + parentLookupVal;
                        }
                        else
                        {
                            // When the helper reports no alias further up, the incoming prefix is
                            // dropped so the name starts at this aliased ancestor, e.g. obj under
                            // aliased A with alias X becomes <X>.obj.
                            if (!ExportDataHelper.DoesParentContainsAlias(parentLoaderObj))
                            {
                                currentPropertyLookupVal = string.Empty;
                            }
                            //add the complete path alias name of parentLoaderObj
                            parentLookupVal = "<" + parentLoaderObj.AliasName + ">." + parentLookupVal;
                            break;
                        }
                        currentLoaderObj = parentLoaderObj;
                    }
                    currentPropertyLookupVal += parentLookupVal;
                }
                currentPropertyLookupVal += loaderObject.LookupString;
            }
            else
            {
                // An aliased object replaces its path with its alias; the prefix is kept only if
                // the helper reports an aliased ancestor, so a lone alias Lim is written as <Lim>
                // or as Lim when the alias column is used.
                if (!ExportDataHelper.DoesParentContainsAlias(loaderObject))
                {
                    currentPropertyLookupVal = string.Empty;
                }
                if (!mPluginOptions.UseAliasNameColumn)
                {
                    currentPropertyLookupVal = currentPropertyLookupVal + "<" + loaderObject.AliasName + ">";
                }
                else
                {
                    currentPropertyLookupVal += loaderObject.AliasName;
                }
            }

            // Only under None is the built name written back into the shared data object, so
            // copies made for children by the dispatcher extend this name rather than the original
            // prefix.
            if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.None)
            {
                propertyLoaderObjectData.ParentPropertyLookupVal = currentPropertyLookupVal;
            }
            LinkedList<List<CellData>> content = new LinkedList<List<CellData>>();

            content.Append(GetHeaderCommentsForLoaderObject(loaderObject));

            List<CellData> propertyData = new List<CellData>();
            // The optional leading cells must follow the same order and conditions as
            // GetColHeader, otherwise values would fall under the wrong column.
            if (mAddSequenceInformation)
            {
                propertyData.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
            }
            if (mAddCategoryInformation)
            {
                propertyData.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
            }
            // The type name is appended to the name cell itself in braces, e.g. Limit {Number},
            // rather than occupying a separate column.
            if (mAddTypeInformation)
            {
                currentPropertyLookupVal = currentPropertyLookupVal + " {" + MiscUtil.GetTypeName(propertyObject) + "}";
            }
            propertyData.Add(new CellData(currentPropertyLookupVal, CellDataType.String));

            var propertyValueType = propertyObject.Type.ValueType;
            if (propertyValueType != PropertyValueTypes.PropValType_Enumeration)
            {
                // The value is read as text with coercion allowed; only Number values get their
                // decimal point replaced, e.g. 3.5 becomes 3,5 when DecimalPoint is a comma.
                string propertyValue = propertyObject.GetValString("", (int)PropertyOptions.PropOption_AllowCoercion);
                if (propertyObject.Type.ValueType == PropertyValueTypes.PropValType_Number && mPluginOptions.DecimalPoint != '.')
                {
                    propertyValue = propertyValue.Replace('.', mPluginOptions.DecimalPoint);
                }
                propertyData.Add(new CellData(propertyValue, GetCellDataTypeForPropertyObject(propertyObject.Type.ValueType)));
            }
            else
            {
                // Enumerations take a separate path because their cell may be a quoted name or a
                // number, depending on what the non-coercing read returns.
                CellData enumerationPropertyValue = GetCellDataForEnumPropertyObject(loaderObject);
                propertyData.Add(enumerationPropertyValue);
            }

            // Line comments become trailing cells on the same row, after the value.
            var lineComments = GetLineCommentsForLoaderObject(loaderObject);
            propertyData.AddRange(lineComments);
            content.AddLast(propertyData);
            return content;
        }

        /// <summary>
        /// Produces the rows that describe a container itself; member rows are added by the
        /// dispatcher afterwards, and under None the basic members are folded into a two-row table
        /// here.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForContainerType(PropertyLoaderObjectData propertyLoaderObjectData)
        {
            LinkedList<List<CellData>> content = new LinkedList<List<CellData>>();
            var loaderObject = propertyLoaderObjectData.LoaderObject;
            var loaderObjectProperty = loaderObject.PropertyObject;
            List<CellData> containerRow;
            content.Append(GetHeaderCommentsForLoaderObject(loaderObject));
            string currentPropertyLookupVal = propertyLoaderObjectData.ParentPropertyLookupVal;
            // Element containers inside an array have lookups such as [2], which join their prefix
            // without a dot, so Arr and [2] give Arr[2] instead of Arr.[2].
            bool isArrayView = loaderObject.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(currentPropertyLookupVal) && !isArrayView)
            {
                currentPropertyLookupVal += ".";
            }

            // The name is derived with the same alias and flattening rules as for basic
            // properties, with the one difference that bracketed lookups skip the separating dot.
            if (string.IsNullOrEmpty(loaderObject.AliasName))
            {
                if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.All)
                {
                    string parentLookupVal = "";
                    var currentLoaderObj = loaderObject;
                    while (currentLoaderObj.Parent != null && !currentLoaderObj.Parent.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture))
                    {
                        var parentLoaderObj = currentLoaderObj.Parent;
                        if (parentLoaderObj.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture) && parentLoaderObj.LookupString.EndsWith("]", true, CultureInfo.InvariantCulture))
                        {
                            currentLoaderObj = parentLoaderObj;
                            continue;
                        }
                        if (string.IsNullOrEmpty(parentLoaderObj.AliasName))
                        {
                            parentLookupVal = parentLoaderObj.LookupString + "." + parentLookupVal;
                        }
                        else
                        {
                            if (!ExportDataHelper.DoesParentContainsAlias(parentLoaderObj))
                            {
                                currentPropertyLookupVal = string.Empty;
                            }
                            //add the complete path alias name of parentLoaderObj
                            parentLookupVal = "<" + parentLoaderObj.AliasName + ">." + parentLookupVal;
                            break;
                        }
                        currentLoaderObj = parentLoaderObj;
                    }
                    currentPropertyLookupVal += parentLookupVal;
                }
                currentPropertyLookupVal += loaderObject.LookupString;
            }
            else
            {
                if (!ExportDataHelper.DoesParentContainsAlias(loaderObject))
                {
                    currentPropertyLookupVal = string.Empty;
                }
                if (!mPluginOptions.UseAliasNameColumn)
                {
                    currentPropertyLookupVal = currentPropertyLookupVal + "<" + loaderObject.AliasName + ">";
                }
                else
                {
                    currentPropertyLookupVal += loaderObject.AliasName;
                }
            }

            if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.None)
            {
                propertyLoaderObjectData.ParentPropertyLookupVal = currentPropertyLookupVal;
            }
            // Scans the members once to see if any is a basic value; one such member is enough to
            // switch to the two-row table form, and the flag is then kept only under None.
            var numChildLoaderObjects = propertyLoaderObjectData.LoaderObject.LoaderObjects.Count;
            //Checking whether need to export container data in multiple lines
            bool shouldExportMultipleRowOfContainer = false;
            for (int childObjIndex = 0; childObjIndex < numChildLoaderObjects; childObjIndex++)
            {
                var childLoaderObject = propertyLoaderObjectData.LoaderObject.LoaderObjects[childObjIndex];
                var childLoaderObjectValue = childLoaderObject.PropertyObject;
                var childLoaderObjValueType = childLoaderObjectValue.Type.ValueType;
                if (childLoaderObjValueType == PropertyValueTypes.PropValType_String ||
                    childLoaderObjValueType == PropertyValueTypes.PropValType_Boolean ||
                    childLoaderObjValueType == PropertyValueTypes.PropValType_Number ||
                    childLoaderObjValueType == PropertyValueTypes.PropValType_Enumeration)
                {
                    shouldExportMultipleRowOfContainer = true;
                    break;
                }
            }
            shouldExportMultipleRowOfContainer = shouldExportMultipleRowOfContainer && mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.None;

            // With type information on and no table, a single row names the container with its
            // type, e.g. Cfg {MyType}; it carries no value or line comment cells.
            if (mAddTypeInformation && !shouldExportMultipleRowOfContainer)
            {
                containerRow = new List<CellData>();
                if (mAddSequenceInformation)
                {
                    containerRow.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
                }
                if (mAddCategoryInformation)
                {
                    containerRow.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
                }
                containerRow.Add(new CellData(currentPropertyLookupVal + " {" + MiscUtil.GetTypeName(loaderObjectProperty) + "}", CellDataType.String));
                content.AddLast(containerRow);
            }

            // Table form: the first row lists the container name then each basic member's name;
            // the second row starts with the ContainerValues marker and holds the values in the
            // same order.
            if (shouldExportMultipleRowOfContainer)
            {
                containerRow = new List<CellData>();
                if (mAddSequenceInformation)
                {
                    containerRow.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
                }
                if (mAddCategoryInformation)
                {
                    containerRow.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
                }
                string val = currentPropertyLookupVal;
                if (mAddTypeInformation)
                {
                    val = val + " {" + MiscUtil.GetTypeName(loaderObjectProperty) + "}";
                }
                containerRow.Add(new CellData(val, CellDataType.String));
                // This loop and the value loop below filter the same way in the same order, so each
                // value lines up under its name.
                for (int childObjIndex = 0; childObjIndex < numChildLoaderObjects; childObjIndex++)
                {
                    var childLoaderObject = propertyLoaderObjectData.LoaderObject.LoaderObjects[childObjIndex];
                    var childLoaderObjectValue = childLoaderObject.PropertyObject;
                    var childLoaderObjValueType = childLoaderObjectValue.Type.ValueType;
                    if (childLoaderObjValueType == PropertyValueTypes.PropValType_String ||
                        childLoaderObjValueType == PropertyValueTypes.PropValType_Boolean ||
                        childLoaderObjValueType == PropertyValueTypes.PropValType_Number ||
                        childLoaderObjValueType == PropertyValueTypes.PropValType_Enumeration)
                    {
                        // Member headings use the lookup unless an alias exists, in which case the
                        // alias is used bare or in angle brackets depending on the alias-column
                        // option; type names are appended in braces when enabled.
                        string subPropertyName = childLoaderObject.LookupString;
                        if (!string.IsNullOrEmpty(childLoaderObject.AliasName))
                        {
                            if (mPluginOptions.UseAliasNameColumn)
                            {
                                subPropertyName = childLoaderObject.AliasName;
                            }
                            else
                            {
                                subPropertyName = "<" + childLoaderObject.AliasName + ">";
                            }
                        }
                        if (mAddTypeInformation)
                        {
                            subPropertyName = subPropertyName + " {" + MiscUtil.GetTypeName(childLoaderObjectValue) + "}";
                        }
                        containerRow.Add(new CellData(subPropertyName, CellDataType.String));
                    }
                }
                List<CellData> containerValueRow = new List<CellData>();
                if (mAddSequenceInformation)
                {
                    containerValueRow.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
                }
                if (mAddCategoryInformation)
                {
                    containerValueRow.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
                }
                // The marker in the name column tells the reader of the file that this row carries
                // values for the heading row just above it.
                containerValueRow.Add(new CellData(FileFormatConstants.ContainerValues, CellDataType.String));
                for (int childObjIndex = 0; childObjIndex < numChildLoaderObjects; childObjIndex++)
                {
                    var childLoaderObject = propertyLoaderObjectData.LoaderObject.LoaderObjects[childObjIndex];
                    var childLoaderObjectValue = childLoaderObject.PropertyObject;
                    var childLoaderObjValueType = childLoaderObjectValue.Type.ValueType;
                    // Example: members Gain Number 2.5, Name String a and Sub Container give
                    // headings Cfg, Gain, Name and values marker, 2.5, a; Sub is handled later by
                    // the dispatcher's recursion.
                    if (childLoaderObjValueType == PropertyValueTypes.PropValType_String ||
                        childLoaderObjValueType == PropertyValueTypes.PropValType_Boolean)
                    {
                        containerValueRow.Add(new CellData(childLoaderObjectValue.GetValString("", (int)PropertyOptions.PropOption_AllowCoercion), GetCellDataTypeForPropertyObject(childLoaderObjValueType)));
                    }
                    else if (childLoaderObjValueType == PropertyValueTypes.PropValType_Enumeration)
                    {
                        CellData enumerationPropertyValue = GetCellDataForEnumPropertyObject(childLoaderObject);
                        containerValueRow.Add(enumerationPropertyValue);
                    }
                    else if (childLoaderObjValueType == PropertyValueTypes.PropValType_Number)
                    {
                        string propertyValue = childLoaderObjectValue.GetValString("", (int)PropertyOptions.PropOption_AllowCoercion);
                        if (mPluginOptions.DecimalPoint != '.')
                        {
                            propertyValue = propertyValue.Replace('.', mPluginOptions.DecimalPoint);
                        }
                        containerValueRow.Add(new CellData(propertyValue, CellDataType.Number));
                    }
                }
                // Line comments attach to the values row, not to the heading row.
                var lineComments = GetLineCommentsForLoaderObject(propertyLoaderObjectData.LoaderObject);
                containerValueRow.AddRange(lineComments);
                // The heading row is added before the values row so the pair stays adjacent in the
                // output.
                content.AddLast(containerRow);
                content.AddLast(containerValueRow);
            }
            return content;
        }

        /// <summary>
        /// Writes an array of basic values as a title row carrying the bounds and then one row per
        /// element, each named by the array name followed directly by the element lookup.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForArrayOfBasicType(PropertyLoaderObjectData propertyLoaderObjectData)
        {
            LinkedList<List<CellData>> content = new LinkedList<List<CellData>>();
            var loaderObject = propertyLoaderObjectData.LoaderObject;
            var loaderObjectProperty = loaderObject.PropertyObject;
            content.Append(GetHeaderCommentsForLoaderObject(loaderObject));
            string currentPropertyLookupVal = propertyLoaderObjectData.ParentPropertyLookupVal;
            if (!string.IsNullOrEmpty(currentPropertyLookupVal))
            {
                currentPropertyLookupVal += ".";
            }

            if (string.IsNullOrEmpty(loaderObject.AliasName))
            {
                if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.All)
                {
                    string parentLookupVal = "";
                    var currentLoaderObj = loaderObject;
                    while (currentLoaderObj.Parent != null && !currentLoaderObj.Parent.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture))
                    {
                        var parentLoaderObj = currentLoaderObj.Parent;
                        if (parentLoaderObj.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture) && parentLoaderObj.LookupString.EndsWith("]", true, CultureInfo.InvariantCulture))
                        {
                            currentLoaderObj = parentLoaderObj;
                            continue;
                        }
                        if (string.IsNullOrEmpty(parentLoaderObj.AliasName))
                        {
                            parentLookupVal = parentLoaderObj.LookupString + "." + parentLookupVal;
                        }
                        else
                        {
                            if (!ExportDataHelper.DoesParentContainsAlias(parentLoaderObj))
                            {
                                currentPropertyLookupVal = string.Empty;
                            }
                            //add the complete path alias name of parentLoaderObj
                            parentLookupVal = "<" + parentLoaderObj.AliasName + ">." + parentLookupVal;
                            break;
                        }
                        currentLoaderObj = parentLoaderObj;
                    }
                    currentPropertyLookupVal += parentLookupVal;
                }
                currentPropertyLookupVal += loaderObject.LookupString;
            }
            else
            {
                if (!ExportDataHelper.DoesParentContainsAlias(loaderObject))
                {
                    currentPropertyLookupVal = string.Empty;
                }
                if (!mPluginOptions.UseAliasNameColumn)
                {
                    currentPropertyLookupVal = currentPropertyLookupVal + "<" + loaderObject.AliasName + ">";
                }
                else
                {
                    currentPropertyLookupVal += loaderObject.AliasName;
                }
            }

            // Under None the array name is stored back so attribute children recursed later by the
            // dispatcher are named under this array.
            if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.None)
            {
                propertyLoaderObjectData.ParentPropertyLookupVal = currentPropertyLookupVal;
            }
            List<CellData> arrayTitle = new List<CellData>();
            if (mAddSequenceInformation)
            {
                arrayTitle.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
            }
            if (mAddCategoryInformation)
            {
                arrayTitle.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
            }
            // The title reads name {Type L .. U} with type information, or name {L .. U} without,
            // where L and U are the dimension's lower and upper bounds strings.
            string currentArrayTitle = currentPropertyLookupVal + " {";
            if (mAddTypeInformation)
            {
                currentArrayTitle = currentArrayTitle + MiscUtil.GetTypeName(loaderObjectProperty) + " ";
            }
            currentArrayTitle = currentArrayTitle + loaderObjectProperty.Type.ArrayDimensions.LowerBoundsString + " .. " + loaderObjectProperty.Type.ArrayDimensions.UpperBoundsString + "}";
            arrayTitle.Add(new CellData(currentArrayTitle, CellDataType.String));
            content.AddLast(arrayTitle);
            var arrayElementCount = loaderObject.LoaderObjects.Count;
            for (int arrElementIndex = 0; arrElementIndex < arrayElementCount; arrElementIndex++)
            {
                var currentLoaderObject = loaderObject.LoaderObjects[arrElementIndex];
                var lookup = currentLoaderObject.LookupString;
                // Non-bracketed children are attributes of the array, not elements; they are
                // skipped here and exported by the dispatcher's attribute loop.
                if (!lookup.StartsWith("[", true, CultureInfo.InvariantCulture))
                {
                    continue;
                }
                content.Append(GetHeaderCommentsForLoaderObject(currentLoaderObject));
                var currentLoaderObjectProperty = currentLoaderObject.PropertyObject;
                List<CellData> arrayData = new List<CellData>();
                if (mAddSequenceInformation)
                {
                    arrayData.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
                }
                if (mAddCategoryInformation)
                {
                    arrayData.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
                }
                // No dot is inserted, so Arr followed by [1] gives Arr[1].
                arrayData.Add(new CellData(currentPropertyLookupVal + currentLoaderObject.LookupString, CellDataType.String));

                // The value kind is decided from the array's element type, not from each element,
                // so every element in one array uses the same formatting branch.
                var arrayElementType = loaderObjectProperty.Type.ElementType.ValueType;
                if (arrayElementType == PropertyValueTypes.PropValType_Enumeration)
                {
                    CellData enumerationPropertyValue = GetCellDataForEnumPropertyObject(currentLoaderObject);
                    arrayData.Add(enumerationPropertyValue);
                }
                else if (arrayElementType != PropertyValueTypes.PropValType_Number)
                {
                    // This branch covers Boolean and String elements; the cell type comes from the
                    // element type so Booleans are tagged as Boolean cells.
                    arrayData.Add(new CellData(currentLoaderObjectProperty.GetValString("", (int)PropertyOptions.PropOption_AllowCoercion), GetCellDataTypeForPropertyObject(loaderObjectProperty.Type.ElementType.ValueType)));
                }
                else
                {
                    string propertyValue = currentLoaderObjectProperty.GetValString("", (int)PropertyOptions.PropOption_AllowCoercion);
                    if (mPluginOptions.DecimalPoint != '.')
                    {
                        propertyValue = propertyValue.Replace('.', mPluginOptions.DecimalPoint);
                    }
                    arrayData.Add(new CellData(propertyValue, CellDataType.Number));

                }
                var lineComments = GetLineCommentsForLoaderObject(currentLoaderObject);
                arrayData.AddRange(lineComments);
                content.AddLast(arrayData);
            }
            return content;
        }

        /// <summary>
        /// Writes an array whose elements are containers; under None with basic members present it
        /// becomes a table with one column per distinct member and one row per element, otherwise
        /// only a title row is written.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForArrayOfContainerType(PropertyLoaderObjectData propertyLoaderObjectData)
        {
            LinkedList<List<CellData>> content = new LinkedList<List<CellData>>();
            var loaderObject = propertyLoaderObjectData.LoaderObject;
            var loaderObjectProperty = loaderObject.PropertyObject;
            content.Append(GetHeaderCommentsForLoaderObject(loaderObject));
            string currentPropertyLookupVal = propertyLoaderObjectData.ParentPropertyLookupVal;
            if (!string.IsNullOrEmpty(currentPropertyLookupVal))
            {
                currentPropertyLookupVal += ".";
            }

            if (string.IsNullOrEmpty(loaderObject.AliasName))
            {
                if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.All)
                {
                    string parentLookupVal = "";
                    var currentLoaderObj = loaderObject;
                    while (currentLoaderObj.Parent != null && !currentLoaderObj.Parent.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture))
                    {
                        var parentLoaderObj = currentLoaderObj.Parent;
                        if (parentLoaderObj.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture) && parentLoaderObj.LookupString.EndsWith("]", true, CultureInfo.InvariantCulture))
                        {
                            currentLoaderObj = parentLoaderObj;
                            continue;
                        }
                        if (string.IsNullOrEmpty(parentLoaderObj.AliasName))
                        {
                            parentLookupVal = parentLoaderObj.LookupString + "." + parentLookupVal;
                        }
                        else
                        {
                            if (!ExportDataHelper.DoesParentContainsAlias(parentLoaderObj))
                            {
                                currentPropertyLookupVal = string.Empty;
                            }
                            //add the complete path alias name of parentLoaderObj
                            parentLookupVal = "<" + parentLoaderObj.AliasName + ">." + parentLookupVal;
                            break;
                        }
                        currentLoaderObj = parentLoaderObj;
                    }
                    currentPropertyLookupVal += parentLookupVal;
                }
                currentPropertyLookupVal += loaderObject.LookupString;
            }
            else
            {
                if (!ExportDataHelper.DoesParentContainsAlias(loaderObject))
                {
                    currentPropertyLookupVal = string.Empty;
                }
                if (!mPluginOptions.UseAliasNameColumn)
                {
                    currentPropertyLookupVal = currentPropertyLookupVal + "<" + loaderObject.AliasName + ">";
                }
                else
                {
                    currentPropertyLookupVal += loaderObject.AliasName;
                }
            }
            // Unlike the other builders this write-back happens in every flatten mode, because the
            // caller's flattening loop and the nested container and array helpers all need the
            // array's full name as their prefix.
            propertyLoaderObjectData.ParentPropertyLookupVal = currentPropertyLookupVal;

            //Getting list of properties present inside container at each index of array
            List<Tuple<string, string, string>> arrayElementSubPropertyNameAndType = new List<Tuple<string, string, string>>();
            int arrayLoaderObjectCount = loaderObject.LoaderObjects.Count;
            // Columns are gathered only under None, from every child of the array object, and each
            // column is a triple of lookup, type name and display name.
            if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.None)
            {
                for (int loaderObjectIndex = 0; loaderObjectIndex < arrayLoaderObjectCount; loaderObjectIndex++)
                {
                    var currentLoaderObject = loaderObject.LoaderObjects[loaderObjectIndex];
                    int numChildLoaderObjects = currentLoaderObject.LoaderObjects.Count;

                    for (int childObjIndex = 0; childObjIndex < numChildLoaderObjects; childObjIndex++)
                    {
                        var childLoaderObject = currentLoaderObject.LoaderObjects[childObjIndex];
                        var childLoaderObjectValue = childLoaderObject.PropertyObject;
                        var childLoaderObjValueType = childLoaderObjectValue.Type.ValueType;
                        if (childLoaderObjValueType == PropertyValueTypes.PropValType_String ||
                            childLoaderObjValueType == PropertyValueTypes.PropValType_Boolean ||
                            childLoaderObjValueType == PropertyValueTypes.PropValType_Number ||
                            childLoaderObjValueType == PropertyValueTypes.PropValType_Enumeration)
                        {
                            //Store Property Name, Type and DisplayName 
                            string subPropertyName = childLoaderObject.LookupString;
                            // The type name stays empty when type information is off, so columns
                            // then differ only by lookup and display name.
                            string subPropertyTypeName = "";
                            if (mAddTypeInformation)
                            {
                                subPropertyTypeName = MiscUtil.GetTypeName(childLoaderObjectValue);
                            }
                            string subPropertyDisplayName = "";
                            if (!string.IsNullOrEmpty(childLoaderObject.AliasName))
                            {
                                if (mPluginOptions.UseAliasNameColumn)
                                {
                                    subPropertyDisplayName = childLoaderObject.AliasName;

                                }
                                else
                                {
                                    subPropertyDisplayName = "<" + childLoaderObject.AliasName + ">";
                                }

                            }
                            else
                            {
                                subPropertyDisplayName = childLoaderObject.LookupString;
                            }
                            // Duplicates are detected case-insensitively on all three parts, so a
                            // member X that is Number in one element and String in another gives
                            // two columns when type information is on.
                            if (!arrayElementSubPropertyNameAndType.Exists(name => MiscUtil.StringEqualsIgnoreCase(name.Item1, subPropertyName) && MiscUtil.StringEqualsIgnoreCase(name.Item2, subPropertyTypeName) && MiscUtil.StringEqualsIgnoreCase(name.Item3, subPropertyDisplayName)))
                            {
                                arrayElementSubPropertyNameAndType.Add(new Tuple<string, string, string>(subPropertyName, subPropertyTypeName, subPropertyDisplayName));
                            }
                        }
                    }
                }
            }
            // With full flattening or no basic members anywhere, only the bounds title row is
            // written; the element contents then come from the recursion in the dispatcher.
            if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.All || arrayElementSubPropertyNameAndType.Count == 0)
            {
                List<CellData> containerTitle = new List<CellData>();
                if (mAddSequenceInformation)
                {
                    containerTitle.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
                }
                if (mAddCategoryInformation)
                {
                    containerTitle.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
                }
                string currentContainerTitle = currentPropertyLookupVal + " {";
                if (mAddTypeInformation)
                {
                    currentContainerTitle = currentContainerTitle + MiscUtil.GetTypeName(loaderObjectProperty) + " ";
                }
                currentContainerTitle = currentContainerTitle + loaderObjectProperty.Type.ArrayDimensions.LowerBoundsString + " .. " + loaderObjectProperty.Type.ArrayDimensions.UpperBoundsString + "}";
                containerTitle.Add(new CellData(currentContainerTitle, CellDataType.String));
                content.AddLast(containerTitle);
            }
            // The table title row repeats the bounds title and then adds one heading per collected
            // column, with the type in braces when type information is on.
            if (mPluginOptions.FlattenPropertyLoaderFile == FlattenPropertyLoaderFile.None && arrayElementSubPropertyNameAndType.Count != 0)
            {
                List<CellData> containerTitle = new List<CellData>();
                if (mAddSequenceInformation)
                {
                    containerTitle.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
                }
                if (mAddCategoryInformation)
                {
                    containerTitle.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
                }
                string currentContainerTitle = currentPropertyLookupVal + " {";
                if (mAddTypeInformation)
                {
                    currentContainerTitle = currentContainerTitle + MiscUtil.GetTypeName(loaderObjectProperty) + " ";
                }
                currentContainerTitle = currentContainerTitle + loaderObjectProperty.Type.ArrayDimensions.LowerBoundsString + " .. " + loaderObjectProperty.Type.ArrayDimensions.UpperBoundsString + "}";
                containerTitle.Add(new CellData(currentContainerTitle, CellDataType.String));
                foreach (var arrayElementSubpropName in arrayElementSubPropertyNameAndType)
                {
                    string subPropertyName = arrayElementSubpropName.Item3;
                    if (mAddTypeInformation)
                    {
                        subPropertyName = subPropertyName + " {" + arrayElementSubpropName.Item2 + "}";
                    }
                    containerTitle.Add(new CellData(subPropertyName, CellDataType.String));

                }
                content.AddLast(containerTitle);
                for (int loaderObjectIndex = 0; loaderObjectIndex < arrayLoaderObjectCount; loaderObjectIndex++)
                {
                    var currentLoaderObject = propertyLoaderObjectData.LoaderObject.LoaderObjects[loaderObjectIndex];
                    var lookup = currentLoaderObject.LookupString;
                    // Only bracketed children are elements; attributes of the array are skipped
                    // here.
                    if (!lookup.StartsWith("[", true, CultureInfo.InvariantCulture))
                    {
                        continue;
                    }
                    //check is any property present inside current loader object of type string, number or boolean
                    //Export only those loader object which has atleast one property of these type
                    var numSubProperties = arrayElementSubPropertyNameAndType.Count;
                    bool containsPropertyOfMatchingType = false;
                    for (int propertyIndex = 0; propertyIndex < numSubProperties; propertyIndex++)
                    {
                        if (currentLoaderObject.LoaderObjects.ExistsLookup(arrayElementSubPropertyNameAndType[propertyIndex].Item1))
                        {
                            var currentLoaderObjectValue = currentLoaderObject.LoaderObjects.GetItemByLookup(arrayElementSubPropertyNameAndType[propertyIndex].Item1).PropertyObject;
                            if (currentLoaderObjectValue != null)
                            {
                                var currentLoaderObjValueType = currentLoaderObjectValue.Type.ValueType;
                                if (currentLoaderObjValueType == PropertyValueTypes.PropValType_Boolean ||
                                    currentLoaderObjValueType == PropertyValueTypes.PropValType_String ||
                                    currentLoaderObjValueType == PropertyValueTypes.PropValType_Number ||
                                    currentLoaderObjValueType == PropertyValueTypes.PropValType_Enumeration)
                                {
                                    containsPropertyOfMatchingType = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!containsPropertyOfMatchingType)
                    {
                        continue;
                    }
                    content.Append(GetHeaderCommentsForLoaderObject(currentLoaderObject));
                    List<CellData> arrayElementContainerTitle = new List<CellData>();
                    if (mAddSequenceInformation)
                    {
                        arrayElementContainerTitle.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
                    }
                    if (mAddCategoryInformation)
                    {
                        arrayElementContainerTitle.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
                    }
                    // The element row is named by the array name plus the element lookup, e.g.
                    // Arr[3].
                    arrayElementContainerTitle.Add(new CellData(currentPropertyLookupVal + currentLoaderObject.LookupString, CellDataType.String));

                    // Every column yields exactly one cell, empty when the member is missing or
                    // does not match, so each value stays under its heading.
                    for (int propertyIndex = 0; propertyIndex < numSubProperties; propertyIndex++)
                    {
                        LoaderObject currentSubPropertyLoaderObject = null;
                        if (currentLoaderObject.LoaderObjects.ExistsLookup(arrayElementSubPropertyNameAndType[propertyIndex].Item1))
                        {
                            currentSubPropertyLoaderObject = currentLoaderObject.LoaderObjects.GetItemByLookup(arrayElementSubPropertyNameAndType[propertyIndex].Item1);
                        }
                        PropertyObject currentSubPropertyObject = null;
                        if (currentSubPropertyLoaderObject != null)
                        {
                            currentSubPropertyObject = currentSubPropertyLoaderObject.PropertyObject;
                        }

                        if (currentSubPropertyObject != null)
                        {
                            bool shouldAddSubPropertyDataToContainer = true;
                            // A member that has an alias only fills the column whose display name
                            // matches that alias; a member without an alias is not filtered by
                            // this check.
                            if (!string.IsNullOrEmpty(currentSubPropertyLoaderObject.AliasName))
                            {
                                if (mPluginOptions.UseAliasNameColumn)
                                {
                                    if (!MiscUtil.StringEqualsIgnoreCase(currentSubPropertyLoaderObject.AliasName, arrayElementSubPropertyNameAndType[propertyIndex].Item3))
                                    {
                                        shouldAddSubPropertyDataToContainer = false;
                                    }
                                }
                                else
                                {
                                    if (!MiscUtil.StringEqualsIgnoreCase("<" + currentSubPropertyLoaderObject.AliasName + ">", arrayElementSubPropertyNameAndType[propertyIndex].Item3))
                                    {
                                        shouldAddSubPropertyDataToContainer = false;
                                    }
                                }
                            }
                            if (shouldAddSubPropertyDataToContainer)
                            {
                                var currentPropertyValueType = currentSubPropertyObject.Type.ValueType;
                                // With type information on, the member's type name must also equal
                                // the column's type name; otherwise an empty cell is written.
                                if (!mAddTypeInformation || MiscUtil.StringEqualsIgnoreCase(arrayElementSubPropertyNameAndType[propertyIndex].Item2,MiscUtil.GetTypeName(currentSubPropertyObject)))
                                {
                                    if (currentPropertyValueType == PropertyValueTypes.PropValType_String ||
                                        currentPropertyValueType == PropertyValueTypes.PropValType_Boolean)
                                    {
                                        string propertyValue = currentSubPropertyObject.GetValString("", (int)PropertyOptions.PropOption_AllowCoercion);
                                        arrayElementContainerTitle.Add(new CellData(propertyValue, GetCellDataTypeForPropertyObject(currentPropertyValueType)));
                                    }
                                    else if (currentPropertyValueType == PropertyValueTypes.PropValType_Enumeration)
                                    {
                                        CellData enumerationPropertyValue = GetCellDataForEnumPropertyObject(currentSubPropertyLoaderObject);
                                        arrayElementContainerTitle.Add(enumerationPropertyValue);
                                    }
                                    else if (currentPropertyValueType == PropertyValueTypes.PropValType_Number)
                                    {
                                        // Numbers get the configured decimal point, as in the
                                        // other builders.
                                        string propertyValue = currentSubPropertyObject.GetValString("", (int)PropertyOptions.PropOption_AllowCoercion);
                                        if (mPluginOptions.DecimalPoint != '.')
                                        {
                                            propertyValue = propertyValue.Replace('.', mPluginOptions.DecimalPoint);
                                        }
                                        arrayElementContainerTitle.Add(new CellData(propertyValue, CellDataType.Number));
                                    }
                                    else
                                    {
                                        arrayElementContainerTitle.Add(new CellData(string.Empty, CellDataType.String));
                                    }
                                }
                                else
                                {
                                    arrayElementContainerTitle.Add(new CellData(string.Empty, CellDataType.String));
                                } 
                            }
                            else
                            {
                                arrayElementContainerTitle.Add(new CellData(string.Empty, CellDataType.String));
                            }

                        }
                        else
                        {
                            //add "" whenever sub property doesn't exist in current container
                            arrayElementContainerTitle.Add(new CellData(string.Empty, CellDataType.String));
                        }
                    }
                    // Line comments come from the element loader object and trail the element row.
                    var lineComments = GetLineCommentsForLoaderObject(currentLoaderObject);
                    arrayElementContainerTitle.AddRange(lineComments);
                    content.AddLast(arrayElementContainerTitle);
                }
            }


            return content;
        }

        /// <summary>
        /// Exports containers nested inside the elements of an array of containers: first one table
        /// per distinct nested container lookup, then each aliased container individually.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForAllContainerUnderArrayOfContainer(PropertyLoaderObjectData arrayPropertyLoaderObjectData)
        {
            LinkedList<List<CellData>> content = new LinkedList<List<CellData>>();
            List<LoaderObject> containerHavingAliasLoaderObjects = new List<LoaderObject>();
            // The lookup collector skips descending into aliased objects and records them in the
            // list instead, so they are not covered by the tables built from the returned lookups.
            var containerLookups = GetPropertyLookupUnderArray(arrayPropertyLoaderObjectData.LoaderObject, PropertyValueTypes.PropValType_Container, false, ref containerHavingAliasLoaderObjects);
            var containerLookupsCount = containerLookups.Count;
            for (int containerValIndex = 0; containerValIndex < containerLookupsCount; containerValIndex++)
            {
                var currentContainerContents = GetContentForContainerUnderArrayOfContainer(arrayPropertyLoaderObjectData, containerLookups[containerValIndex]);
                AppendLinkedList(content, currentContainerContents);
            }
            var containerLoaderObjHavingAliasCount = containerHavingAliasLoaderObjects.Count;
            for (int containerIndex = 0; containerIndex < containerLoaderObjHavingAliasCount; containerIndex++)
            {
                PropertyLoaderObjectData propertyLoaderObjectData = new PropertyLoaderObjectData(arrayPropertyLoaderObjectData);
                propertyLoaderObjectData.LoaderObject = containerHavingAliasLoaderObjects[containerIndex];
                // The parent path is cleared because an aliased container's name is built by the
                // alias rules rather than from the array name.
                propertyLoaderObjectData.ParentPropertyLookupVal = string.Empty;
                var currentContainerContents = GetContentForPropertyLoaderObjectData(propertyLoaderObjectData);
                AppendLinkedList(content, currentContainerContents);
            }
            return content;
        }

        /// <summary>
        /// Builds one table for a container found at the same relative lookup inside the array's
        /// elements; returns no rows when that container has no basic members in any element.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForContainerUnderArrayOfContainer(PropertyLoaderObjectData arrayPropertyLoaderObjectData, string containerLookup)
        {
            LinkedList<List<CellData>> content = new LinkedList<List<CellData>>();
            List<Tuple<string, string, string>> subPropertyNameAndTypes = GetPropertyNameAndTypeUnderContainerInArrayOfContainer(arrayPropertyLoaderObjectData.LoaderObject, containerLookup);
            if (subPropertyNameAndTypes.Count == 0)
            {
                return content;
            }
            var loaderObject = arrayPropertyLoaderObjectData.LoaderObject;
            string currentPropertyLookupVal = arrayPropertyLoaderObjectData.ParentPropertyLookupVal;
            var subPropertyCount = subPropertyNameAndTypes.Count;

            // With type information off, columns sharing a display name are merged and the first
            // triple kept, so two lookups both shown as <A> produce one column that reads the
            // first lookup.
            if (!mAddTypeInformation)
            {
                // Show concat values in display name as distinct properties should be displayed even if there is no alias
                // Here Item1 is the property name, Item2 is the type and Item3 is the DisplayName
                subPropertyNameAndTypes = subPropertyNameAndTypes.GroupBy(x => x.Item3).Select(x => x.First()).ToList();
                subPropertyCount = subPropertyNameAndTypes.Count;
            }

            List<CellData> containerTitle = new List<CellData>();
            if (mAddSequenceInformation)
            {
                containerTitle.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
            }
            if (mAddCategoryInformation)
            {
                containerTitle.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
            }
            // The title uses empty brackets to stand for every element, e.g. array Arr and
            // container Cfg give Arr[].Cfg.
            var loaderObjectName = currentPropertyLookupVal + "[]." + containerLookup;
            containerTitle.Add(new CellData(loaderObjectName, CellDataType.String));
            for (int propertyIndex = 0; propertyIndex < subPropertyCount; propertyIndex++)
            {
                string subPropertyName = subPropertyNameAndTypes[propertyIndex].Item3;
                if (mAddTypeInformation)
                {
                    subPropertyName = subPropertyName + " {" + subPropertyNameAndTypes[propertyIndex].Item2 + "}";
                }
                containerTitle.Add(new CellData(subPropertyName, CellDataType.String));
            }
            content.AddLast(containerTitle);
            var arrayLoaderObjectCount = loaderObject.LoaderObjects.Count;
            for (int loaderObjectIndex = 0; loaderObjectIndex < arrayLoaderObjectCount; loaderObjectIndex++)
            {
                var currentLoaderObject = loaderObject.LoaderObjects[loaderObjectIndex];
                LoaderObject currentContainerLoaderObject = null;
                if (currentLoaderObject.LoaderObjects.ExistsLookup(containerLookup))
                {
                    currentContainerLoaderObject = currentLoaderObject.LoaderObjects.GetItemByLookup(containerLookup);
                }
                bool containerContainsMatchingProperties = false;

                // A row is considered only for bracketed elements that actually contain the
                // container; others simply have no row.
                if (currentContainerLoaderObject != null && currentLoaderObject.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture))
                {
                    for (int propertyIndex = 0; propertyIndex < subPropertyCount; propertyIndex++)
                    {
                        var currentSubPropertyName = subPropertyNameAndTypes[propertyIndex].Item1;
                        LoaderObject currentPropertyLoaderObject = null;
                        if (currentContainerLoaderObject.LoaderObjects.ExistsLookup(currentSubPropertyName))
                        {
                            currentPropertyLoaderObject = currentContainerLoaderObject.LoaderObjects.GetItemByLookup(currentSubPropertyName);
                        }
                        if (currentPropertyLoaderObject != null)
                        {
                            var currentSubPropertyLoaderObjectValue = currentPropertyLoaderObject.PropertyObject;
                            var currentSubPropertyLoaderObjectValueType = currentSubPropertyLoaderObjectValue.Type.ValueType;
                            //check is any property present inside current loader object of type string, number or boolean
                            //Export only those loader object which has atleast one property of these type
                            if (currentSubPropertyLoaderObjectValueType == PropertyValueTypes.PropValType_Boolean ||
                                currentSubPropertyLoaderObjectValueType == PropertyValueTypes.PropValType_String ||
                                currentSubPropertyLoaderObjectValueType == PropertyValueTypes.PropValType_Number ||
                                currentSubPropertyLoaderObjectValueType == PropertyValueTypes.PropValType_Enumeration)
                            {
                                containerContainsMatchingProperties = true;
                                break;
                            }
                        }
                    }
                }
                // Elements whose container the helper flags as lying under an aliased container
                // inside the array are skipped here.
                if (containerContainsMatchingProperties &&
                    currentContainerLoaderObject != null &&
                    ExportDataHelper.DoesParentContainersInsideArrayContainsAlias(currentContainerLoaderObject))
                {
                    continue;
                }
                if (containerContainsMatchingProperties)
                {
                    List<CellData> containerTitleRow = new List<CellData>();
                    if (mAddSequenceInformation)
                    {
                        containerTitleRow.Add(new CellData(mCurrentSequenceLoader != null ? mCurrentSequenceLoader.Sequence.Name : "", CellDataType.String));
                    }
                    if (mAddCategoryInformation)
                    {
                        containerTitleRow.Add(new CellData(mCurrentCategoryVal, CellDataType.String));
                    }
                    // Each row is named by array, element and container, e.g. Arr[0].Cfg, with the
                    // container's type in braces when enabled.
                    string arrayElementContainerTitle = currentPropertyLookupVal + currentLoaderObject.LookupString + "." + containerLookup;
                    if (mAddTypeInformation)
                    {
                        arrayElementContainerTitle = arrayElementContainerTitle + " {" + MiscUtil.GetTypeName(currentContainerLoaderObject.PropertyObject) + "}";
                    }
                    containerTitleRow.Add(new CellData(arrayElementContainerTitle, CellDataType.String));
                    // Column filling follows the same rules as the array-of-containers table: one
                    // cell per column, empty on a missing member, alias mismatch or type mismatch.
                    for (int propertyIndex = 0; propertyIndex < subPropertyCount; propertyIndex++)
                    {
                        var currentSubPropertyName = subPropertyNameAndTypes[propertyIndex].Item1;
                        LoaderObject currentSubPropertyLoaderObject = null;
                        if (currentContainerLoaderObject.LoaderObjects.ExistsLookup(currentSubPropertyName))
                        {
                            currentSubPropertyLoaderObject = currentContainerLoaderObject.LoaderObjects.GetItemByLookup(currentSubPropertyName);
                        }
                        if (currentSubPropertyLoaderObject != null)
                        {
                            bool shouldAddSubPropertyDataToContainer = true;
                            if (!string.IsNullOrEmpty(currentSubPropertyLoaderObject.AliasName))
                            {
                                if (mPluginOptions.UseAliasNameColumn)
                                {
                                    if (!MiscUtil.StringEqualsIgnoreCase(currentSubPropertyLoaderObject.AliasName, subPropertyNameAndTypes[propertyIndex].Item3))
                                    {
                                        shouldAddSubPropertyDataToContainer = false;
                                    }
                                }
                                else
                                {
                                    if (!MiscUtil.StringEqualsIgnoreCase("<" + currentSubPropertyLoaderObject.AliasName + ">", subPropertyNameAndTypes[propertyIndex].Item3))
                                    {
                                        shouldAddSubPropertyDataToContainer = false;
                                    }
                                }
                            }
                            if (shouldAddSubPropertyDataToContainer)
                            {
                                var currentSubPropertyLoaderObjectValue = currentSubPropertyLoaderObject.PropertyObject;
                                var currentSubPropertyLoaderObjValueType = currentSubPropertyLoaderObjectValue.Type.ValueType;
                                if (!mAddTypeInformation || MiscUtil.StringEqualsIgnoreCase(subPropertyNameAndTypes[propertyIndex].Item2, MiscUtil.GetTypeName(currentSubPropertyLoaderObjectValue)))
                                {
                                    if (currentSubPropertyLoaderObjValueType == PropertyValueTypes.PropValType_String ||
                                        currentSubPropertyLoaderObjValueType == PropertyValueTypes.PropValType_Boolean)
                                    {
                                        containerTitleRow.Add(new CellData(currentSubPropertyLoaderObjectValue.GetValString("", (int)PropertyOptions.PropOption_AllowCoercion), GetCellDataTypeForPropertyObject(currentSubPropertyLoaderObjValueType)));
                                    }
                                    else if (currentSubPropertyLoaderObjValueType == PropertyValueTypes.PropValType_Enumeration)
                                    {
                                        CellData enumerationPropertyValue = GetCellDataForEnumPropertyObject(currentSubPropertyLoaderObject);
                                        containerTitleRow.Add(enumerationPropertyValue);
                                    }
                                    else if (currentSubPropertyLoaderObjValueType == PropertyValueTypes.PropValType_Number)
                                    {
                                        string propertyValue = currentSubPropertyLoaderObjectValue.GetValString("", (int)PropertyOptions.PropOption_AllowCoercion);
                                        if (mPluginOptions.DecimalPoint != '.')
                                        {
                                            propertyValue = propertyValue.Replace('.', mPluginOptions.DecimalPoint);
                                        }
                                        containerTitleRow.Add(new CellData(propertyValue, CellDataType.Number));
                                    }
                                    else
                                    {
                                        containerTitleRow.Add(new CellData("", CellDataType.String));
                                    }
                                }
                                else
                                {
                                    containerTitleRow.Add(new CellData("", CellDataType.String));
                                }
                            }
                            else
                            {
                                containerTitleRow.Add(new CellData("", CellDataType.String));
                            }
                        }
                        else
                        {
                            //add "" whenever sub property doesn't exist in current container
                            containerTitleRow.Add(new CellData("", CellDataType.String));
                        }
                    }
                    // Line comments are taken from the nested container's loader object, not from
                    // the element.
                    var lineComments = GetLineCommentsForLoaderObject(currentContainerLoaderObject);
                    containerTitleRow.AddRange(lineComments);
                    content.AddLast(containerTitleRow);
                }
            }
            return content;
        }

        /// <summary>
        /// Exports arrays nested in the elements of an array of containers by resolving each
        /// collected relative lookup inside each element and recursing into the dispatcher.
        /// </summary>
        private LinkedList<List<CellData>> GetContentForArraysUnderArrayOfContainerType(PropertyLoaderObjectData arrayPropertyLoaderObjectData)
        {
            LinkedList<List<CellData>> content = new LinkedList<List<CellData>>();
            // Passing a null list tells the collector not to gather aliased objects, which this
            // method has no use for.
            List<LoaderObject> unused = null;
            //Array can exist only inside container and for each element of container is a loader object, but after container navigation added there will not be any loader object ,
            //Hence for getting all lookups under container at each index we are calling GetPropertyLookupUnderArray
            var arrayUnderArrayOfContainerLookups = GetPropertyLookupUnderArray(arrayPropertyLoaderObjectData.LoaderObject, PropertyValueTypes.PropValType_Array, true, ref unused);
            var totalArrayUnderArrayOfContainerCount = arrayUnderArrayOfContainerLookups.Count;
            // With no nested arrays found there is nothing to do, and the element loop is skipped.
            if (totalArrayUnderArrayOfContainerCount == 0)
            {
                return content;
            }
            var loaderObject = arrayPropertyLoaderObjectData.LoaderObject;
            var arrayElementLoaderObjectCount = loaderObject.LoaderObjects.Count;
            for (int loaderObjectIndex = 0; loaderObjectIndex < arrayElementLoaderObjectCount; loaderObjectIndex++)
            {
                var currentLoaderObject = loaderObject.LoaderObjects[loaderObjectIndex];
                if (!currentLoaderObject.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture))
                {
                    continue;
                }
                for (int arrayElementIndex = 0; arrayElementIndex < totalArrayUnderArrayOfContainerCount; arrayElementIndex++)
                {
                    LoaderObject arrayElementLoaderObj = null;
                    if (currentLoaderObject.LoaderObjects.ExistsLookup(arrayUnderArrayOfContainerLookups[arrayElementIndex]))
                    {
                        arrayElementLoaderObj = currentLoaderObject.LoaderObjects.GetItemByLookup(arrayUnderArrayOfContainerLookups[arrayElementIndex]);
                    }
                    // Elements lacking the lookup, or where it resolves to something other than an
                    // array, are skipped for that lookup.
                    if(arrayElementLoaderObj == null || arrayElementLoaderObj.PropertyObject.Type.ValueType != PropertyValueTypes.PropValType_Array)
                    {
                        continue;
                    }
                    PropertyLoaderObjectData childPropertyLoaderObjectData = new PropertyLoaderObjectData(arrayPropertyLoaderObjectData);
                    childPropertyLoaderObjectData.LoaderObject = arrayElementLoaderObj;
                    // The element lookup is appended without a dot, e.g. Arr plus [1] gives
                    // Arr[1].
                    childPropertyLoaderObjectData.ParentPropertyLookupVal += currentLoaderObject.LookupString;
                    // The arithmetic treats the found object's LookupString as the last segment of
                    // the relative lookup: for Cfg.Vals with lookup Vals, 8 is greater than 5, so
                    // Cfg is appended, giving Arr[1].Cfg; the array builder then adds .Vals.
                    if (arrayUnderArrayOfContainerLookups[arrayElementIndex].Length > (arrayElementLoaderObj.LookupString.Length + 1))
                    {
                        childPropertyLoaderObjectData.ParentPropertyLookupVal = childPropertyLoaderObjectData.ParentPropertyLookupVal + "." + arrayUnderArrayOfContainerLookups[arrayElementIndex].Substring(0, arrayUnderArrayOfContainerLookups[arrayElementIndex].Length - (arrayElementLoaderObj.LookupString.Length + 1));
                    }
                    var arrayLinkedList = GetContentForPropertyLoaderObjectData(childPropertyLoaderObjectData);
                    AppendLinkedList(content, arrayLinkedList);
                }                                
            }
            return content;
        }

        /// <summary>
        /// Turns an enumeration property into one cell; an invalid value aborts the export with an
        /// error naming the full lookup.
        /// </summary>
        private CellData GetCellDataForEnumPropertyObject(LoaderObject loaderObject)
        {
            var currentEnumPropertyLoaderObject = loaderObject.PropertyObject;
            if (!currentEnumPropertyLoaderObject.EnumIsValid())
            {
                string loaderObjectLookup = ExportDataHelper.GetCompleteLookup(loaderObject, mCurrentCategory, mCurrentSequenceLoader, mCurrentStepLoader);
                try
                {
                    // The coerced read is tried only to obtain the error message when it throws;
                    // if it succeeds, execution falls through to the normal read below.
                    currentEnumPropertyLoaderObject.GetValString("", (int)PropertyOptions.PropOption_AllowCoercion);
                }
                catch (Exception invalidValueException)
                {
                    string errorMessage = ErrorStringHelper.GetErrorDescription(mPropertyLoaderContext.Engine,
                                                               "INVALID_ENUM_EXPORT",
                                                               loaderObjectLookup);
                    // The underlying exception message is added on a new line after the localized
                    // description.
                    errorMessage += Environment.NewLine + invalidValueException.Message;
                    throw new InvalidDataException(errorMessage);
                }
            }
            // A non-empty result is written as a quoted String cell, e.g. Red becomes "Red"; an
            // empty result falls back to the numeric value as a Number cell.
            string valueString = currentEnumPropertyLoaderObject.GetValString("", (int)PropertyOptions.PropOption_DontAllowCoercion);
            var valueType = CellDataType.String;
            if (string.IsNullOrEmpty(valueString))
            {
                // The number is read in the width the enumeration's representation calls for and
                // formatted with the invariant culture, so the decimal point option is not applied
                // here.
                var enumRepresentation = currentEnumPropertyLoaderObject.Type.Representation;
                if (enumRepresentation == PropertyRepresentations.PropRepresentation_SLongLong)
                {
                    valueString = Convert.ToString(currentEnumPropertyLoaderObject.GetValInteger64("", (int)PropertyOptions.PropOption_AllowCoercion), CultureInfo.InvariantCulture);
                }
                else if (enumRepresentation == PropertyRepresentations.PropRepresentation_ULongLong)
                {
                    valueString = Convert.ToString(currentEnumPropertyLoaderObject.GetValUnsignedInteger64("", (int)PropertyOptions.PropOption_AllowCoercion), CultureInfo.InvariantCulture);
                }
                else
                {
                    valueString = Convert.ToString(currentEnumPropertyLoaderObject.GetValNumber("", (int)PropertyOptions.PropOption_AllowCoercion), CultureInfo.InvariantCulture);
                }
                valueType = CellDataType.Number;
            }
            else
            {
                valueString = "\"" + valueString + "\"";
            }
            return new CellData(valueString, valueType);
        }

        /// <summary>
        /// Maps Boolean to a Boolean cell and Number to a Number cell; every other type,
        /// Enumeration included, maps to String.
        /// </summary>
        private static CellDataType GetCellDataTypeForPropertyObject(PropertyValueTypes propertyObjectType)
        {
            CellDataType cellDataType = CellDataType.String;

            switch (propertyObjectType)
            {
                case PropertyValueTypes.PropValType_Boolean:
                    cellDataType = CellDataType.Boolean;
                    break;
                case PropertyValueTypes.PropValType_Number:
                    cellDataType = CellDataType.Number;
                    break;
            }
            return cellDataType;
        }
        /// <summary>
        /// Splits a group comment block into one single-cell row per line on Environment.NewLine,
        /// dropping empty lines, so a blank line between two comments disappears; commentVal must
        /// not be null, since Split is called on it.
        /// </summary>
        private static LinkedList<List<CellData>> GetComments(string commentVal)
        {
            LinkedList<List<CellData>> comments = new LinkedList<List<CellData>>();
            List<string> commentLines = new List<string>(commentVal.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            var commentLinesCount = commentLines.Count;
            for (int commentLineIndex = 0; commentLineIndex < commentLinesCount; commentLineIndex++)
            {
                var currentLine = commentLines[commentLineIndex];
                List<CellData> currentCommentRow = new List<CellData>();
                currentCommentRow.Add(new CellData(currentLine, CellDataType.String));
                comments.AddLast(currentCommentRow);
            }

            return comments;
        }
        /// <summary>
        /// Returns the line comments as cells to append after a row's values; an object without the
        /// expected user object or without line comments yields an empty list.
        /// </summary>
        private static List<CellData> GetLineCommentsForLoaderObject(LoaderObject loaderObject)
        {
            List<CellData> comments = new List<CellData>();
            var userObject = loaderObject.UserObject as UserObjectForLoaderObject;
            if (userObject != null && userObject.LineComments != null)
            {
                foreach (var lineComment in userObject.LineComments)
                {
                    comments.Add(new CellData(lineComment, CellDataType.String));
                }
            }
            return comments;
        }
        /// <summary>
        /// Returns one single-cell row per header comment; the result is empty when the object has
        /// no such user object or no header comments.
        /// </summary>
        private static LinkedList<List<CellData>> GetHeaderCommentsForLoaderObject(LoaderObject loaderObject)
        {
            LinkedList<List<CellData>> comments = new LinkedList<List<CellData>>();
            var userObject = loaderObject.UserObject as UserObjectForLoaderObject;
            if (userObject != null && userObject.HeaderComments != null)
            {
                foreach (var headerComment in userObject.HeaderComments)
                {
                    comments.AddLast(new List<CellData>() { new CellData(headerComment, CellDataType.String) });
                }
            }
            return comments;
        }
        /// <summary>
        /// Adds each row of source to the end of destination; the row lists themselves are shared,
        /// not copied, and source is left as it was.
        /// </summary>
        private static void AppendLinkedList(LinkedList<List<CellData>> destination, LinkedList<List<CellData>> source)
        {
            foreach (var row in source)
            {
                destination.AddLast(row);
            }
        }
        /// <summary>
        /// Maps the current category to its category cell text; for Step the step's unique id is
        /// used, so mCurrentStepLoader must be set first, and any category not listed gives an
        /// empty string.
        /// </summary>
        private string CalculateCategoryVal()
        {
            string categoryVal = "";
            switch (mCurrentCategory)
            {
                case Category.StationGlobal:
                    categoryVal = FileFormatConstants.StationGlobalCategoryPrefix;
                    break;
                case Category.FileGlobal:
                    categoryVal = FileFormatConstants.FileGlobalCategoryPrefix;
                    break;
                case Category.Local:
                    categoryVal = FileFormatConstants.SequenceLocalCategoryPrefix;
                    break;
                case Category.Parameter:
                    categoryVal = FileFormatConstants.SequenceParameterCategoryPrefix;
                    break;
                case Category.Step:
                    categoryVal = mCurrentStepLoader.UniqueStepId;
                    break;
                case Category.SequenceFileAttribute:
                case Category.SequenceAttribute:
                    categoryVal = FileFormatConstants.AttributePrefix;
                    break;
            }
            return categoryVal;
        }
        /// <summary>
        /// Column order here is sequence, category, name, value; every row builder writes its
        /// leading cells under the same conditions so data lines up under these headings.
        /// </summary>
        private List<CellData> GetColHeader()
        {
            List<CellData> colHeaderRow = new List<CellData>();
            if (mAddSequenceInformation)
            {
                colHeaderRow.Add(new CellData(FileFormatConstants.SequenceColHeader, CellDataType.String));
            }
            if (mAddCategoryInformation)
            {
                colHeaderRow.Add(new CellData(FileFormatConstants.CategoryColHeader, CellDataType.String));
            }
            // The name column heading follows the alias-column option that GetDataToInsertInFile
            // computed before rows are built.
            if (!mPluginOptions.UseAliasNameColumn)
            {
                colHeaderRow.Add(new CellData(FileFormatConstants.PropertyLookupColHeader, CellDataType.String));
            }
            else
            {
                colHeaderRow.Add(new CellData(FileFormatConstants.AliasNameColHeader, CellDataType.String));
            }
            colHeaderRow.Add(new CellData(FileFormatConstants.ValueColHeader, CellDataType.String));

            return colHeaderRow;
        }

        /// <summary>
        /// Builds the opening tag with only the attributes that are non-empty, e.g. name G1, no id
        /// and description d give &lt;PropertyGroup name='G1' description='d'&gt;.
        /// </summary>
        private static string GetGroupStartMarker(PropertyLoaderGroup propertyLoaderGroup)
        {
            string groupStartMarker = "<PropertyGroup";
            if (!string.IsNullOrEmpty(propertyLoaderGroup.Name))
            {
                groupStartMarker = groupStartMarker + " name='" + propertyLoaderGroup.Name + "'";
            }
            if (!string.IsNullOrEmpty(propertyLoaderGroup.ID))
            {
                groupStartMarker = groupStartMarker + " id='" + propertyLoaderGroup.ID + "'";
            }
            if (!string.IsNullOrEmpty(propertyLoaderGroup.Description))
            {
                groupStartMarker = groupStartMarker + " description='" + propertyLoaderGroup.Description + "'";
            }
            groupStartMarker += ">";
            return groupStartMarker;
        }

        private static string GetGroupEndMarker()
        {
            return "</PropertyGroup>";
        }

        /// <summary>
        /// Collects, for all bracketed elements of an array, the distinct relative lookups of
        /// children whose type matches matchingPropertyObjectType, walking nested containers with
        /// an explicit stack of path and object pairs.
        /// </summary>
        private static List<string> GetPropertyLookupUnderArray(LoaderObject arrayPropertyLoaderObject, PropertyValueTypes matchingPropertyObjectType, bool includeMatchingPropertiesWithAlias, ref List<LoaderObject> containerLoaderObjectsHavingAlias)
        {
            List<string> propertyLookups = new List<string>();
            var objectCount = arrayPropertyLoaderObject.LoaderObjects.Count;
            for (int objIndex = 0; objIndex < objectCount; objIndex++)
            {
                var currentLoaderObject = arrayPropertyLoaderObject.LoaderObjects[objIndex];
                Stack<Tuple<string, LoaderObject>> loaderObjectStack = new Stack<Tuple<string, LoaderObject>>();
                // Each element starts its own walk with an empty path; non-bracketed children of
                // the array are never walked.
                if (currentLoaderObject.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture))
                {
                    loaderObjectStack.Push(new Tuple<string, LoaderObject>("", currentLoaderObject));
                }
                while (loaderObjectStack.Count > 0)
                {
                    string lookupVal = loaderObjectStack.Peek().Item1;
                    if (!string.IsNullOrEmpty(lookupVal))
                    {
                        lookupVal += ".";
                    }
                    var currentObject = loaderObjectStack.Peek().Item2;
                    loaderObjectStack.Pop();
                    //if container don't export the children, collect it for exporting later
                    if (!string.IsNullOrEmpty(currentObject.AliasName))
                    {
                        if (containerLoaderObjectsHavingAlias != null)
                        {
                            containerLoaderObjectsHavingAlias.Add(currentObject);
                        }
                        continue;
                    }
                    var objectChildCount = currentObject.LoaderObjects.Count;
                    for (int childObjIndex = 0; childObjIndex < objectChildCount; childObjIndex++)
                    {
                        var childLoaderObject = currentObject.LoaderObjects[childObjIndex];
                        var propertyObject = childLoaderObject.PropertyObject;
                        var childValueType = propertyObject.Type.ValueType;
                        // A matching child is added by its relative path, deduplicated
                        // case-insensitively; aliased matches are added only when
                        // includeMatchingPropertiesWithAlias is true, e.g. element with Cfg
                        // holding array Vals gives Cfg.Vals.
                        if (childValueType == matchingPropertyObjectType)
                        {
                            bool hasAliasName = !string.IsNullOrEmpty(childLoaderObject.AliasName);
                            if (!hasAliasName || includeMatchingPropertiesWithAlias)
                            {
                                string subPropertyName = lookupVal + childLoaderObject.LookupString;
                                if (!propertyLookups.Exists(name => MiscUtil.StringEqualsIgnoreCase(name, subPropertyName)))
                                {
                                    propertyLookups.Add(subPropertyName);
                                }
                            }
                        }
                        // Containers are pushed with their extended path so their members are
                        // examined later; the type test above is separate, so a container can be
                        // both collected and walked.
                        if (childValueType == PropertyValueTypes.PropValType_Container)
                        {
                            loaderObjectStack.Push(new Tuple<string, LoaderObject>(lookupVal + childLoaderObject.LookupString, childLoaderObject));
                        }
                        else if (childValueType == PropertyValueTypes.PropValType_Boolean ||
                                 childValueType == PropertyValueTypes.PropValType_String ||
                                 childValueType == PropertyValueTypes.PropValType_Number ||
                                 childValueType == PropertyValueTypes.PropValType_Enumeration)
                        {
                            // A basic child with attribute objects has its first attribute pushed
                            // under child.attribute; when searching for containers that combined
                            // path is also collected as a container lookup.
                            if (childLoaderObject.LoaderObjects.Count == 0)
                            {
                                continue;
                            }
                            var attributeLoaderObject = childLoaderObject.LoaderObjects[0];
                            var attributeContainerLookup = lookupVal + childLoaderObject.LookupString + "." + attributeLoaderObject.LookupString;
                            loaderObjectStack.Push(new Tuple<string, LoaderObject>(attributeContainerLookup, attributeLoaderObject));
                            if (matchingPropertyObjectType == PropertyValueTypes.PropValType_Container)
                            {
                                if (!propertyLookups.Exists(name => MiscUtil.StringEqualsIgnoreCase(name, attributeContainerLookup)))
                                {
                                    propertyLookups.Add(attributeContainerLookup);
                                }
                            }
                            continue;
                        }
                    }
                }
            }
            return propertyLookups;
        }

        /// <summary>
        /// Lists the distinct basic members, as lookup, type name and display name triples, of the
        /// container at containerLookup across all bracketed elements of the array; elements
        /// lacking it are skipped.
        /// </summary>
        private List<Tuple<string, string, string>> GetPropertyNameAndTypeUnderContainerInArrayOfContainer(LoaderObject arrayLoaderObject, string containerLookup)
        {
            List<Tuple<string, string, string>> subPropertyNameAndType = new List<Tuple<string, string, string>>();
            int arrayElementLookupCount = arrayLoaderObject.LoaderObjects.Count;
            for (int loaderObjectIndex = 0; loaderObjectIndex < arrayElementLookupCount; loaderObjectIndex++)
            {
                var currentLoaderObject = arrayLoaderObject.LoaderObjects[loaderObjectIndex];
                if (currentLoaderObject.LookupString.StartsWith("[", true, CultureInfo.InvariantCulture) && currentLoaderObject.LoaderObjects.ExistsLookup(containerLookup))
                {
                    currentLoaderObject = currentLoaderObject.LoaderObjects.GetItemByLookup(containerLookup);
                }
                else
                {
                    currentLoaderObject = null;
                }
                if (currentLoaderObject == null)
                {
                    continue;
                }
                int loaderObjectChildCount = currentLoaderObject.LoaderObjects.Count;
                for (int loaderObjectChildIndex = 0; loaderObjectChildIndex < loaderObjectChildCount; loaderObjectChildIndex++)
                {
                    var currentLoaderObjectChild = currentLoaderObject.LoaderObjects[loaderObjectChildIndex];
                    var currentLoaderObjectChildValue = currentLoaderObjectChild.PropertyObject;
                    var currentLoaderObjChildValueType = currentLoaderObjectChildValue.Type.ValueType;
                    if (currentLoaderObjChildValueType == PropertyValueTypes.PropValType_Boolean ||
                        currentLoaderObjChildValueType == PropertyValueTypes.PropValType_Number ||
                        currentLoaderObjChildValueType == PropertyValueTypes.PropValType_String||
                        currentLoaderObjChildValueType == PropertyValueTypes.PropValType_Enumeration)
                    {
                        //Store Property Name, Type and DisplayName 
                        string subPropertyTypeName = "";
                        if (mAddTypeInformation)
                        {
                            subPropertyTypeName = MiscUtil.GetTypeName(currentLoaderObjectChildValue);
                        }
                        string subPropertyName = currentLoaderObjectChild.LookupString;
                        // The display name is the lookup unless an alias exists, in which case it
                        // is the alias, bare or in angle brackets according to the alias-column
                        // option.
                        string subPropertyDisplayName = subPropertyName;
                        if (!string.IsNullOrEmpty(currentLoaderObjectChild.AliasName))
                        {
                            if (mPluginOptions.UseAliasNameColumn)
                            {
                                subPropertyDisplayName = currentLoaderObjectChild.AliasName;
                            }
                            else
                            {
                                subPropertyDisplayName = "<" + currentLoaderObjectChild.AliasName + ">";
                            }
                        }
                        // Deduplication is case-insensitive over all three parts, so the same
                        // member with different aliases in different elements yields separate
                        // columns.
                        if (!subPropertyNameAndType.Exists(name => MiscUtil.StringEqualsIgnoreCase(name.Item1, subPropertyName) && MiscUtil.StringEqualsIgnoreCase(name.Item2, subPropertyTypeName) && MiscUtil.StringEqualsIgnoreCase(name.Item3, subPropertyDisplayName)))
                        {
                            subPropertyNameAndType.Add(new Tuple<string, string, string>(subPropertyName, subPropertyTypeName, subPropertyDisplayName));
                        }
                    }
                }
            }
            return subPropertyNameAndType;
        }
        /// <summary>
        /// The sequence column appears only if the option asks for it and the current group has
        /// sequence data, so groups without sequence data omit that column even when it is
        /// requested.
        /// </summary>
        private bool mAddSequenceInformation
        {
            get
            {
                return mPluginOptions.AddSequenceInformation && mCurrentPropertyGroupContainsSequenceData;
            }
        }

        /// <summary>
        /// Read on every use, so it reflects the options object as it stands at that moment.
        /// </summary>
        private bool mAddCategoryInformation
        {
            get
            {
                return mPluginOptions.AddCategoryInformation;
            }
        }

        private bool mAddTypeInformation
        {
            get
            {
                return mPluginOptions.AddTypeInformation;
            }
        }
        PropertyLoaderContext mPropertyLoaderContext;
        ExportPluginOptions mPluginOptions;
        SequenceFileLoader mSequenceFileLoader;
        /// <summary>
        /// Set per group by GetContentForPropertyLoaderGroup and read through
        /// mAddSequenceInformation by the header and every row builder.
        /// </summary>
        bool mCurrentPropertyGroupContainsSequenceData;
        /// <summary>
        /// Cursor fields: set by the group and sequence walkers before each batch, copied into each
        /// top-level object's data, and read directly by the row builders for the sequence and
        /// category cells.
        /// </summary>
        Category mCurrentCategory;
        string mCurrentCategoryVal;
        SequenceLoader mCurrentSequenceLoader;
        StepLoader mCurrentStepLoader;
    }
}
