/*
 * Tests how PropertyLoaderFileDataCreator turns a sequence file structure into rows, built and
 * exported through TestData helpers; each expected row shows its cells joined with '|'. They cover
 * group markers and columns, category and sequence columns, the type column and decimal point,
 * attributes, comments, containers and arrays nested or flattened, enumerations and aliases.
 * Slices taken with GetRange skip the group start tag and column header row, and, where the count
 * is Count - 3, the end tag too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.PropertyLoader.Utility;
using Xunit;
using static TestData;

public class ExportTests
{
    [Fact]
    public void Export_WritesEachGroupBetweenItsMarkers_WithColumnsAndStepIdAsCategory()
    {
        var globals = Group("GlobalProperties");
        globals.ID = "1";
        globals.Description = "globals";
        globals.StationGlobalLoaders.Add(Loader("Station", Number(7)));
        globals.FileGlobalLoaders.Add(Loader("Operator", Text("Ann")));
        var sequence = Sequence("Main", Loader("Gain", Number(2.5)), Loader("Enabled", Boolean(true)));
        sequence.ParameterLoaders.Add(Loader("Mode", Text("fast")));
        var step = new StepLoader(new Step("Measure", StepGroups.StepGroup_Main), "ID#:1");
        step.LoaderObjects.Add(Loader("Limit", Number(10)));
        sequence.StepLoaders.Add(step);

        // Within the globals group the file globals come before the station globals although added
        // after; within a sequence the step rows come first, then locals, then parameters, each
        // led by the sequence name. The group without ID or description writes only its name.
        var rows = Export(Options(sequence: true, category: true), globals, Group("Test", sequence));

        Assert.Equal(new[]
        {
            "<PropertyGroup name='GlobalProperties' id='1' description='globals'>",
            "<Category>|<PropertyLookup>|<Value>",
            "{FileGlobals}|Operator|Ann",
            "{StationGlobals}|Station|7",
            "</PropertyGroup>",
            "<PropertyGroup name='Test'>",
            "<Sequence>|<Category>|<PropertyLookup>|<Value>",
            "Main|ID#:1|Limit|10",
            "Main|{Locals}|Gain|2.5",
            "Main|{Locals}|Enabled|True",
            "Main|{Parameters}|Mode|fast",
            "</PropertyGroup>"
        }, rows);
    }

    [Fact]
    public void Export_EndMarkerIsNotReadBackAsAGroupStart()
    {
        var rows = Export(Options(), Group("G", Sequence("S", Loader("x", Number(1)))));

        // PropertyGroupTagRegEx must match the start tag only, so exactly one row matches and the
        // last row is the end tag.
        Assert.Single(rows, row => System.Text.RegularExpressions.Regex.IsMatch(row, FileFormatConstants.PropertyGroupTagRegEx));
        Assert.Equal("</PropertyGroup>", rows[rows.Count - 1]);
    }

    [Fact]
    public void Export_TypeColumnAndDecimalPoint_ApplyToNumbersOnly()
    {
        var rows = Export(Options(type: true, decimalPoint: ','),
            Group("G", Sequence("S", Loader("Gain", Number(2.5)), Loader("Label", Text("a.b")))));

        // The type is added to the lookup in braces, and ',' replaces the decimal point in 2.5 but
        // leaves the string "a.b" alone.
        Assert.Equal(new[] { "<PropertyGroup name='G'>", "<PropertyLookup>|<Value>", "Gain {Number}|2,5", "Label {String}|a.b", "</PropertyGroup>" }, rows);
    }

    [Fact]
    public void Export_FileAndSequenceAttributes_CarryAttributesCategory()
    {
        var globals = Group("GlobalProperties");
        globals.SequenceFileAttributeLoaders.Add(Loader("Revision", Text("B")));
        globals.StationGlobalLoaders.Add(Loader("Station", Number(7)));
        var sequence = Sequence("S");
        sequence.AttributeLoaders.Add(Loader("Owner", Text("me")));
        // Differs from "GlobalProperties" only in case, yet its file attributes still export with
        // the {Attributes} category.
        var second = Group("GLOBALPROPERTIES");
        second.SequenceFileAttributeLoaders.Add(Loader("Title", Text("T")));

        var rows = Export(Options(category: true), globals, Group("Seq", sequence), second);

        Assert.Contains("{Attributes}|Revision|B", rows);
        Assert.Contains("{Attributes}|Owner|me", rows);
        Assert.Contains("{Attributes}|Title|T", rows);
    }

    [Fact]
    public void Export_WritesGroupHeaderAndFooterAndPropertyComments()
    {
        var group = Group("G", Sequence("S", Loader("x", Number(1))));
        group.UserObject = new SequenceFileLoaderCustomObject { Header = "// head1" + Environment.NewLine + "// head2", Footer = "// foot" };
        group.SequenceLoaders[0].LocalLoaders[0].UserObject = new UserObjectForLoaderObject
        {
            HeaderComments = new List<string> { "// about x" },
            LineComments = new List<string> { "// note" }
        };

        var rows = Export(Options(), group);

        // Header and footer text is split at line breaks into one row each around the markers;
        // header comments precede the property row and line comments follow its value as an extra
        // cell.
        Assert.Equal(new[] { "// head1", "// head2", "<PropertyGroup name='G'>", "<PropertyLookup>|<Value>", "// about x", "x|1|// note", "</PropertyGroup>", "// foot" }, rows);
    }

    private static LoaderObject Config()
    {
        return Loader("Cfg", Of(PropertyValueTypes.PropValType_Container),
            Loader("Port", Number(3)), Loader("Mode", Text("fast")),
            Loader("Inner", Of(PropertyValueTypes.PropValType_Container), Loader("Depth", Number(2))));
    }

    [Fact]
    public void Export_Container_TwoRowsUnlessFlattened()
    {
        var nested = Export(Options(), Group("G", Sequence("S", Config())));
        var flattened = Export(Options(flatten: FlattenPropertyLoaderFile.All), Group("G", Sequence("S", Config())));

        // Unflattened, a container writes a title row of child names and a {ContainerValues} row,
        // and the inner container gets its own pair under "Cfg.Inner"; flattened, each leaf is one
        // row with its full dotted lookup.
        Assert.Equal(new[] { "Cfg|Port|Mode", "{ContainerValues}|3|fast", "Cfg.Inner|Depth", "{ContainerValues}|2" }, nested.GetRange(2, 4));
        Assert.Equal(new[] { "Cfg.Port|3", "Cfg.Mode|fast", "Cfg.Inner.Depth|2" }, flattened.GetRange(2, 3));
    }

    [Fact]
    public void Export_ArrayOfNumbers_TitleHoldsTypeAndBounds()
    {
        var array = Loader("Arr", ArrayOf(PropertyValueTypes.PropValType_Number, 3),
            Loader("[0]", Number(1)), Loader("[1]", Number(2.5)), Loader("[2]", Number(-3)));

        var rows = Export(Options(type: true), Group("G", Sequence("S", array)));

        // With the type column, the title row carries element type and bounds; each element
        // follows as its own row.
        Assert.Equal(new[] { "Arr {Number [0] .. [2]}", "Arr[0]|1", "Arr[1]|2.5", "Arr[2]|-3" }, rows.GetRange(2, 4));
    }

    private static LoaderObject Points()
    {
        return Loader("Pts", ArrayOf(PropertyValueTypes.PropValType_Container, 2),
            Loader("[0]", Of(PropertyValueTypes.PropValType_Container), Loader("X", Number(1)), Loader("Y", Number(2)),
                Loader("Inner", Of(PropertyValueTypes.PropValType_Container), Loader("Z", Number(5)),
                    Loader("Vals", ArrayOf(PropertyValueTypes.PropValType_Number, 2), Loader("[0]", Number(7)), Loader("[1]", Number(8))))),
            Loader("[1]", Of(PropertyValueTypes.PropValType_Container), Loader("X", Number(3)), Loader("Y", Number(4))));
    }

    [Fact]
    public void Export_ArrayOfContainers_AsTablesOrFlattened()
    {
        var tables = Export(Options(), Group("G", Sequence("S", Points())));
        var flattened = Export(Options(flatten: FlattenPropertyLoaderFile.All), Group("G", Sequence("S", Points())));

        // As tables, each element is a row under the X and Y header; Pts[0].Inner appears under
        // "Pts[].Inner", and since Pts[1] has no Inner no row follows for it. Flattened, every
        // leaf of Pts[0] is written before Pts[1].
        Assert.Equal(new[]
        {
            "Pts {[0] .. [1]}|X|Y", "Pts[0]|1|2", "Pts[1]|3|4",
            "Pts[].Inner|Z", "Pts[0].Inner|5",
            "Pts[0].Inner.Vals {[0] .. [1]}", "Pts[0].Inner.Vals[0]|7", "Pts[0].Inner.Vals[1]|8"
        }, tables.GetRange(2, tables.Count - 3));
        Assert.Equal(new[]
        {
            "Pts {[0] .. [1]}", "Pts[0].X|1", "Pts[0].Y|2", "Pts[0].Inner.Z|5",
            "Pts[0].Inner.Vals {[0] .. [1]}", "Pts[0].Inner.Vals[0]|7", "Pts[0].Inner.Vals[1]|8",
            "Pts[1].X|3", "Pts[1].Y|4"
        }, flattened.GetRange(2, flattened.Count - 3));
    }

    [Fact]
    public void Export_Enumerations_NameQuotedOtherValueAsNumberInvalidRefused()
    {
        var color = new PropertyObjectType("Color", false, "Red", "Green", "Blue");
        var level = new PropertyObjectType("Level", true, "Low", "High");

        // Green has value 1 and is written quoted by name; Level allows other values, so 7 is
        // written as a number. Color value 5 names no enumerator and Color allows none, so the
        // test expects an InvalidDataException naming the property by its full path.
        var rows = Export(Options(), Group("G", Sequence("S",
            Loader("C", new PropertyObject(color, 1)), Loader("L", new PropertyObject(level, 7)))));
        var invalid = Sequence("S");
        invalid.AttributeLoaders.Add(Loader("Bad", new PropertyObject(color, 5)));
        var error = Assert.Throws<InvalidDataException>(() => Export(Options(), Group("G", invalid)));

        Assert.Equal(new[] { "C|\"Green\"", "L|7" }, rows.GetRange(2, 2));
        Assert.StartsWith("Property Sequence[\"S\"].Attributes.Bad holds a value that is not valid for its enumeration." + Environment.NewLine, error.Message);
    }

    [Fact]
    public void Export_Aliases_InLookupColumnOrInTheirOwnColumn()
    {
        var someAliased = Export(Options(), Group("G", Sequence("S", Aliased("G", Loader("Gain", Number(2.5))), Loader("Plain", Number(1)))));
        var allAliased = Export(Options(), Group("G", Sequence("S", Aliased("G", Loader("Gain", Number(2.5))),
            Aliased("A", Loader("Arr", ArrayOf(PropertyValueTypes.PropValType_Number, 2), Loader("[0]", Number(1)), Loader("[1]", Number(2)))))));

        // When only some properties have an alias, the alias appears as "<G>" in the lookup
        // column; when every property has one, the header becomes <AliasName> and aliases stand
        // bare, with array elements indexed on the alias.
        Assert.Equal(new[] { "<PropertyLookup>|<Value>", "<G>|2.5", "Plain|1" }, someAliased.GetRange(1, 3));
        Assert.Equal(new[] { "<AliasName>|<Value>", "G|2.5", "A {[0] .. [1]}", "A[0]|1", "A[1]|2" }, allAliased.GetRange(1, 5));
    }

    [Fact]
    public void DoesEntireIntermediateStructureHasAliasName_CountsIndexEntriesAsCovered()
    {
        var covered = new SequenceFileLoader();
        covered.PropertyLoaderGroups.Add(Group("G", Sequence("S",
            Aliased("A", Loader("Arr", ArrayOf(PropertyValueTypes.PropValType_Number, 1), Loader("[0]", Number(1)))))));
        var uncovered = new SequenceFileLoader();
        uncovered.PropertyLoaderGroups.Add(Group("G", Sequence("S",
            Aliased("C", Loader("Cfg", Of(PropertyValueTypes.PropValType_Container), Loader("Port", Number(3)))))));

        // The array's "[0]" element counts as covered by its parent's alias, but the container's
        // Port does not.
        Assert.True(ExportDataHelper.DoesEntireIntermediateStructureHasAliasName(covered));
        Assert.False(ExportDataHelper.DoesEntireIntermediateStructureHasAliasName(uncovered));
    }
}
