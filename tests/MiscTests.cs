/*
 * Exercises the MiscUtil and MiscHelper helpers through the shared HostEngine: parsing column
 * headers, naming property types, formatting resource strings, naming backup files, checking
 * extensions and absolute paths, and the duplicate-refusing StringKeyedCollection. Failures are
 * checked by exception type and exact message text.
 */
using System;
using System.IO;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.PropertyLoader.Utility;
using Xunit;
using static TestData;

public class MiscTests
{
    [Fact]
    public void GetPropertyInformation_SplitsNameTypeAndBounds()
    {
        // The header "Arr {Number [0] .. [3]}" splits into the name, the type inside the braces
        // and both bounds with their brackets kept. The ".." separator is dropped.
        MiscUtil.GetPropertyInformation(HostEngine, 2, "Arr {Number [0] .. [3]}", out string name, out string type, out string lower, out string upper);
        // A header that is only a braced word is taken whole as the name, with an empty type.
        MiscUtil.GetPropertyInformation(HostEngine, 2, "{containervalues}", out string valuesName, out string valuesType, out _, out _);

        Assert.Equal(new[] { "Arr", "Number", "[0]", "[3]" }, new[] { name, type, lower, upper });
        Assert.Equal(new[] { "{containervalues}", "" }, new[] { valuesName, valuesType });
    }

    [Theory]
    [InlineData("Arr {Number [0] [3]", "The header of column 4 has no closing brace.")]
    [InlineData("Arr {Number [0] [3]}", "The array bounds in the header of column 4 have no '..' between them.")]
    public void GetPropertyInformation_RefusesMalformedHeader(string header, string message)
    {
        // The column number passed in, 4 here, is the one the message reports.
        var error = Assert.Throws<InvalidDataException>(() => MiscUtil.GetPropertyInformation(HostEngine, 4, header, out _, out _, out _, out _));

        Assert.Equal(message, error.Message);
    }

    [Fact]
    public void GetTypeName_NamesTypesAndArraysByElement()
    {
        // Builds a property of any value type, with an optional type name and a numeric
        // representation that defaults to double.
        PropertyObject Typed(PropertyValueTypes valueType, string typeName = "", PropertyRepresentations representation = PropertyRepresentations.PropRepresentation_Double) =>
            new PropertyObject(new PropertyObjectType(valueType, typeName, representation));

        // A named container reports its type name instead of "Container".
        Assert.Equal("Point", MiscUtil.GetTypeName(Typed(PropertyValueTypes.PropValType_Container, "Point")));
        Assert.Equal("Number", MiscUtil.GetTypeName(Number(1)));
        // Only the 64-bit integer representations add a braced suffix; plain Number objects built
        // as doubles get none.
        Assert.Equal("Number {Signed 64-bit Integer}", MiscUtil.GetTypeName(Typed(PropertyValueTypes.PropValType_Number, "", PropertyRepresentations.PropRepresentation_SLongLong)));
        Assert.Equal("Number {Unsigned 64-bit Integer}", MiscUtil.GetTypeName(Typed(PropertyValueTypes.PropValType_Number, "", PropertyRepresentations.PropRepresentation_ULongLong)));
        Assert.Equal("String", MiscUtil.GetTypeName(Text("")));
        Assert.Equal("Boolean", MiscUtil.GetTypeName(Boolean(false)));
        Assert.Equal("Container", MiscUtil.GetTypeName(Of(PropertyValueTypes.PropValType_Container)));
        // Arrays are named by their element type, so a Boolean array of length 2 is just
        // "Boolean".
        Assert.Equal("Boolean", MiscUtil.GetTypeName(ArrayOf(PropertyValueTypes.PropValType_Boolean, 2)));
        // Array bounds 0 to 1 of a named container type give the container's name, "Point".
        Assert.Equal("Point", MiscUtil.GetTypeName(new PropertyObject(new PropertyObjectType(new PropertyObjectType(PropertyValueTypes.PropValType_Container, "Point"), 0, 1))));
    }

    [Fact]
    public void RStringFormat_FormatsFoundMessageAndGivesKeyWhenMissing()
    {
        // A found key is formatted with its arguments in order, so x, A and B fill the variable
        // and the two sequence names.
        string message = MiscUtil.RStringFormat(HostEngine, "PL_PLUGIN", "EXPORT_TYPE_MISMATCH", out bool found, "x", "A", "B");
        // A missing key returns the key itself, with found set to false.
        string missing = MiscUtil.RStringFormat(HostEngine, "PL_PLUGIN", "NO_SUCH_KEY", out bool missingFound, "x");

        Assert.True(found);
        Assert.Equal("Variable x has different types in sequences A and B.", message);
        Assert.False(missingFound);
        Assert.Equal("NO_SUCH_KEY", missing);
    }

    [Fact]
    public void BackupFile_NeverOverwritesAnEarlierBackup()
    {
        // A fresh folder under the temp path keeps the backup names free of leftovers. The finally
        // block removes it even when an assertion fails.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            string path = Path.Combine(folder, "a.csv");
            File.WriteAllText(path, "one");
            MiscHelper.BackupFile(path);
            File.WriteAllText(path, "two");
            // The second backup goes to a_backup1.csv because a_backup.csv already exists, so the
            // first copy still holds "one".
            MiscHelper.BackupFile(path);

            Assert.Equal("one", File.ReadAllText(Path.Combine(folder, "a_backup.csv")));
            Assert.Equal("two", File.ReadAllText(Path.Combine(folder, "a_backup1.csv")));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void ValidateFileExtension_IgnoresCaseAndNamesFileThenExtension()
    {
        // The upper-case ".CSV" passes against ".csv".
        MiscHelper.ValidateFileExtension(HostEngine, "/data/values.CSV", ".csv");

        var error = Assert.Throws<InvalidDataException>(() => MiscHelper.ValidateFileExtension(HostEngine, "/data/values.txt", ".csv"));

        Assert.Equal("File extension for file /data/values.txt is invalid. Valid extension is .csv", error.Message);
    }

    [Fact]
    public void ValidateIfAbsolutePath_RefusesRelativePath()
    {
        MiscHelper.ValidateIfAbsolutePath(HostEngine, Path.GetTempPath());

        // A relative path fails with ArgumentException, not the InvalidDataException used by the
        // other checks.
        var error = Assert.Throws<ArgumentException>(() => MiscHelper.ValidateIfAbsolutePath(HostEngine, "data/values.csv"));

        Assert.Equal("The path must be an absolute path.", error.Message);
    }

    [Fact]
    public void StringKeyedCollection_RefusesDuplicatesAndCopiesIndependently()
    {
        var source = new StringKeyedCollection();
        source.AddRange(new[] { "a", "b" });
        // The copy is built from source, then changed only by adding "c", which leaves source
        // unchanged.
        var copy = new StringKeyedCollection(source);
        copy.Add("c");

        // Adding an existing string throws ArgumentException, and the failed add leaves the source
        // with its original two items.
        Assert.Throws<ArgumentException>(() => source.Add("a"));
        Assert.Equal(new[] { "a", "b" }, source);
        Assert.Equal(new[] { "a", "b", "c" }, copy);
    }
}
