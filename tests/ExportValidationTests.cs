/*
 * Checks that exporting loader groups into row data refuses properties, attributes and shared
 * variables that cannot be written, and allows them where the options permit. Each test builds a
 * tree from TestData's Group, Sequence and Loader helpers and runs Export. It then either expects
 * an InvalidDataException with an exact message or compares the exported rows from index 2 onward.
 * Export rows come back as cells joined by '|', so a row such as "x|1" is a lookup cell followed
 * by a value cell.
 */
using System.IO;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.PropertyLoader.Utility;
using Xunit;
using static TestData;

public class ExportValidationTests
{
    [Theory]
    [InlineData("missing", "Property Sequence[\"S\"].Locals.Cfg.gone does not exist.")]
    [InlineData("reference", "Property Sequence[\"S\"].Locals.Cfg.ref is an object reference and can't be exported.")]
    [InlineData("references", "Property Sequence[\"S\"].Locals.Cfg.refs is an array of object references and can't be exported.")]
    public void Export_RefusesPropertiesThatCannotBeExported(string kind, string message)
    {
        // Chooses the child that sits under Cfg. "missing" passes a null property object, so the
        // loader has a lookup with nothing behind it. ArrayOf with length 2 gives an array with
        // bounds 0 to 1.
        LoaderObject property = kind switch
        {
            "missing" => Loader("gone", null),
            "reference" => Loader("ref", Of(PropertyValueTypes.PropValType_Reference)),
            _ => Loader("refs", ArrayOf(PropertyValueTypes.PropValType_Reference, 2)),
        };
        // Placing the child under container Cfg in the locals of sequence S is what makes the
        // expected messages name the path Sequence["S"].Locals.Cfg.<lookup>.
        var group = Group("G", Sequence("S", Loader("Cfg", Of(PropertyValueTypes.PropValType_Container), property)));

        var error = Assert.Throws<InvalidDataException>(() => Export(Options(), group));

        Assert.Equal(message, error.Message);
    }

    [Fact]
    public void Export_KeepsSequenceAttributesOutOfGlobalGroupAndFileAttributesInIt()
    {
        var sequence = Sequence("S");
        // A sequence attribute is put in a group named in lowercase "globalproperties". The
        // expected message still calls it the GlobalProperties group, so the name matches
        // regardless of case.
        sequence.AttributeLoaders.Add(Loader("Owner", Text("me")));
        var other = Group("Other");
        // A sequence file attribute is put in a group that is not the global one, which is refused
        // the other way round.
        other.SequenceFileAttributeLoaders.Add(Loader("Revision", Text("B")));

        var inGlobal = Assert.Throws<InvalidDataException>(() => Export(Options(), Group("globalproperties", sequence)));
        var outside = Assert.Throws<InvalidDataException>(() => Export(Options(), other));

        Assert.Equal("Sequence attributes can't be exported in the GlobalProperties group.", inGlobal.Message);
        Assert.Equal("Sequence file attributes can be exported only in the GlobalProperties group, not in group Other.", outside.Message);
    }

    [Fact]
    public void Export_SameVariableInTwoSequences_MustAgreeInTypeAndValue()
    {
        // The same lookup x is a Number in A and a String in B, which is a type conflict.
        var type = Assert.Throws<InvalidDataException>(() => Export(Options(),
            Group("G", Sequence("A", Loader("x", Number(1))), Sequence("B", Loader("x", Text("1"))))));
        // The same nested path Cfg.x holds 1 in A and 2 in B. The message names the dotted path
        // from the locals root.
        var value = Assert.Throws<InvalidDataException>(() => Export(Options(),
            Group("G", Sequence("A", Loader("Cfg", Of(PropertyValueTypes.PropValType_Container), Loader("x", Number(1)))),
                Sequence("B", Loader("Cfg", Of(PropertyValueTypes.PropValType_Container), Loader("x", Number(2)))))));
        // Equal type and value pass, and both rows are kept rather than merged into one.
        var same = Export(Options(), Group("G", Sequence("A", Loader("x", Number(1))), Sequence("B", Loader("x", Number(1)))));

        Assert.Equal("Variable x has different types in sequences A and B.", type.Message);
        Assert.Equal("Variable Cfg.x has different values in sequences A and B.", value.Message);
        Assert.Equal(new[] { "x|1", "x|1" }, same.GetRange(2, 2));
    }

    [Fact]
    public void Export_SameVariableConflict_IsNotHiddenByAStepOfTheSequenceBefore()
    {
        var first = Sequence("A", Loader("x", Number(1)));
        // The step with its own Limit loader is added to A after the locals. The test shows that
        // this step does not reset or hide the comparison of x with sequence B.
        var step = new StepLoader(new Step("Measure", StepGroups.StepGroup_Main), "ID#:1");
        step.LoaderObjects.Add(Loader("Limit", Number(10)));
        first.StepLoaders.Add(step);

        var error = Assert.Throws<InvalidDataException>(() => Export(Options(), Group("G", first, Sequence("B", Loader("x", Number(2))))));

        Assert.Equal("Variable x has different values in sequences A and B.", error.Message);
    }

    [Fact]
    public void Export_SameVariableConflict_IsSkippedWithSequenceColumnOrAliases()
    {
        // The sequence column puts the sequence name first in each row, so x can hold different
        // values in A and B.
        var withSequence = Export(Options(sequence: true), Group("G", Sequence("A", Loader("x", Number(1))), Sequence("B", Loader("x", Number(2)))));
        var aliasOptions = Options();
        aliasOptions.UseAliasNameColumn = true;
        // With the alias column on, each row starts with the alias instead of the lookup, so the
        // values 1 and 2 of x no longer conflict.
        var withAliases = Export(aliasOptions, Group("G", Sequence("A", Aliased("AX", Loader("x", Number(1)))), Sequence("B", Aliased("BX", Loader("x", Number(2))))));

        Assert.Equal(new[] { "A|x|1", "B|x|2" }, withSequence.GetRange(2, 2));
        Assert.Equal(new[] { "AX|1", "BX|2" }, withAliases.GetRange(2, 2));
    }
}
