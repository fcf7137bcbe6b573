/*
 * Nests the test inputs from the bottom up: property objects of each value type feed Loader, which
 * can take child loaders, and Sequence places loaders in a sequence's locals. Group collects
 * sequences, and Export wraps the groups in a sequence file loader and runs the data creator over
 * them with the given options. One Engine serves every helper and every test class that imports
 * this one.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.PropertyLoader.Utility;

/// <summary>
/// Builds stand-in property objects and loader structures, and runs the export as a caller does.
/// </summary>
internal static class TestData
{
    /// <summary>
    /// Created once and shared, so every property object and context in the tests uses the same
    /// engine.
    /// </summary>
    internal static readonly Engine HostEngine = new Engine();

    internal static PropertyObject Number(double value)
    {
        return new PropertyObject(new PropertyObjectType(PropertyValueTypes.PropValType_Number), value);
    }

    internal static PropertyObject Text(string value)
    {
        return new PropertyObject(new PropertyObjectType(PropertyValueTypes.PropValType_String), value);
    }

    internal static PropertyObject Boolean(bool value)
    {
        return new PropertyObject(new PropertyObjectType(PropertyValueTypes.PropValType_Boolean), value);
    }

    /// <summary>A property with no value of its own, such as a container or a reference.</summary>
    internal static PropertyObject Of(PropertyValueTypes valueType)
    {
        return new PropertyObject(new PropertyObjectType(valueType));
    }

    internal static PropertyObject ArrayOf(PropertyValueTypes elementType, int length)
    {
        // Bounds are zero-based with an inclusive upper index, so a length of 2 becomes bounds 0
        // to 1.
        return new PropertyObject(new PropertyObjectType(new PropertyObjectType(elementType), 0, length - 1));
    }

    internal static LoaderObject Loader(string lookup, PropertyObject propertyObject, params LoaderObject[] children)
    {
        var loaderObject = new LoaderObject(lookup, propertyObject);
        // Children are added in the order given, which is the order they reach the export.
        foreach (var child in children)
        {
            loaderObject.LoaderObjects.Add(child);
        }
        return loaderObject;
    }

    internal static LoaderObject Aliased(string alias, LoaderObject loaderObject)
    {
        // Sets the alias on the same loader and returns it, so the call can wrap a Loader call
        // inline.
        loaderObject.AliasName = alias;
        return loaderObject;
    }

    internal static SequenceLoader Sequence(string name, params LoaderObject[] locals)
    {
        var sequenceLoader = new SequenceLoader(new Sequence(name));
        foreach (var local in locals)
        {
            sequenceLoader.LocalLoaders.Add(local);
        }
        return sequenceLoader;
    }

    internal static PropertyLoaderGroup Group(string name, params SequenceLoader[] sequenceLoaders)
    {
        var group = new PropertyLoaderGroup { Name = name };
        foreach (var sequenceLoader in sequenceLoaders)
        {
            group.SequenceLoaders.Add(sequenceLoader);
        }
        return group;
    }

    /// <summary>
    /// Every flag is off, nothing is flattened and the decimal point is '.', unless a test names
    /// the option it needs.
    /// </summary>
    internal static ExportPluginOptions Options(bool sequence = false, bool category = false, bool type = false,
        FlattenPropertyLoaderFile flatten = FlattenPropertyLoaderFile.None, char decimalPoint = '.')
    {
        return new ExportPluginOptions
        {
            AddSequenceInformation = sequence,
            AddCategoryInformation = category,
            AddTypeInformation = type,
            FlattenPropertyLoaderFile = flatten,
            DecimalPoint = decimalPoint
        };
    }

    /// <summary>Exports the groups and returns each row as its cells joined by '|'.</summary>
    internal static List<string> Export(ExportPluginOptions options, params PropertyLoaderGroup[] groups)
    {
        var sequenceFileLoader = new SequenceFileLoader();
        foreach (var group in groups)
        {
            // Groups are added in argument order.
            sequenceFileLoader.PropertyLoaderGroups.Add(group);
        }
        var creator = new PropertyLoaderFileDataCreator(new PropertyLoaderContext(HostEngine), sequenceFileLoader, options);
        // ToList runs the creator once and gives an indexable list for GetRange.
        return creator.GetDataToInsertInFile().Select(row => string.Join("|", row.Select(cell => cell.CellValue))).ToList();
    }
}
