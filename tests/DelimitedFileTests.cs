/*
 * Tests DelimitedFileReader and DelimitedFileWriter against real files in a folder made under the
 * temp path for each test instance and deleted with its contents in Dispose. Reading tests write
 * text through WriteFile, which always uses "in.csv" in that folder, and drain rows with ReadAll
 * until ReadLine returns null. They cover cell splitting, trimming, quoting, line breaks inside
 * cells, a set delimiter, the error messages for bad quotes and missing files, and the writer's
 * escaping, folder creation, overwrite and append.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NationalInstruments.TestStand.PropertyLoader.Utility;
using Xunit;
using static TestData;

public class DelimitedFileTests : IDisposable
{
    private readonly string mFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public DelimitedFileTests()
    {
        Directory.CreateDirectory(mFolder);
    }

    public void Dispose()
    {
        Directory.Delete(mFolder, true);
    }

    private string WriteFile(string text)
    {
        string path = Path.Combine(mFolder, "in.csv");
        File.WriteAllText(path, text);
        return path;
    }

    private static List<IList<string>> ReadAll(DelimitedFileReader reader)
    {
        var rows = new List<IList<string>>();
        for (IList<string> row = reader.ReadLine(); row != null; row = reader.ReadLine())
        {
            rows.Add(row);
        }
        return rows;
    }

    [Fact]
    public void ReadLine_SplitsQuotedTrimmedAndMultiLineCells()
    {
        // Nine physical lines, with CRLF, LF and lone CR breaks, give six rows: blanks around
        // cells are trimmed but inner blanks kept, the empty line is an empty row, and quoted
        // cells keep their line breaks as written, so LineNo ends at 9.
        string path = WriteFile("a, \"b,c\" ,\"say \"\"hi\"\"\"\r\n  x  y  ,z\n\n\"two\r\nlines\",end\n\"lf\nonly\",1\r\"cr\ronly\",2");

        using (var reader = new DelimitedFileReader(HostEngine, path))
        {
            var rows = ReadAll(reader);

            Assert.Equal(new[] { "a", "b,c", "say \"hi\"" }, rows[0]);
            Assert.Equal(new[] { "x  y", "z" }, rows[1]);
            Assert.Empty(rows[2]);
            Assert.Equal(new[] { "two\r\nlines", "end" }, rows[3]);
            Assert.Equal(new[] { "lf\nonly", "1" }, rows[4]);
            Assert.Equal(new[] { "cr\ronly", "2" }, rows[5]);
            Assert.Equal(6, rows.Count);
            Assert.Equal(9, reader.LineNo);
        }
    }

    [Fact]
    public void ReadLine_UsesTheDelimiterSet()
    {
        string path = WriteFile("a\tb c\t\"d\te,f\"");

        using (var reader = new DelimitedFileReader(HostEngine, path) { Delimiter = '\t' })
        {
            Assert.Equal(new[] { "a", "b c", "d\te,f" }, reader.ReadLine());
        }
    }

    [Fact]
    public void ReadLine_TabDelimited_BlankBeforeTabEndsTheCell()
    {
        // With a tab delimiter, blanks before a tab and around the last cell are still trimmed.
        string path = WriteFile("Gain \t2.5\tLabel\t x ");

        using (var reader = new DelimitedFileReader(HostEngine, path) { Delimiter = '\t' })
        {
            Assert.Equal(new[] { "Gain", "2.5", "Label", "x" }, reader.ReadLine());
        }
    }

    /// <summary>
    /// Cells are counted from 1; the unclosed case quotes the text read so far, "x".
    /// </summary>
    [Theory]
    [InlineData("x,ab\"c", "Cell 2 holds a double quote inside unquoted text.")]
    [InlineData("\"ab\"c", "Cell 1 holds text after its closing double quote. Double quotes inside a quoted cell must be doubled.")]
    [InlineData("a,\"x", "Cell 2 is not ended with a double quote: x")]
    public void ReadLine_RefusesMisplacedQuotes(string text, string message)
    {
        using (var reader = new DelimitedFileReader(HostEngine, WriteFile(text)))
        {
            var error = Assert.Throws<InvalidDataException>(() => reader.ReadLine());

            Assert.Equal(message, error.Message);
        }
    }

    [Fact]
    public void Reader_RefusesMissingFile()
    {
        string path = Path.Combine(mFolder, "none.csv");

        var error = Assert.Throws<FileNotFoundException>(() => new DelimitedFileReader(HostEngine, path));

        Assert.Equal("File " + path + " does not exist.", error.Message);
    }

    [Fact]
    public void WriteLines_StringRows_EscapeCellsCreateFolderAndReadBackEqual()
    {
        string path = Path.Combine(mFolder, "new", "out.csv");
        var rows = new LinkedList<List<string>>();
        rows.AddLast(new List<string> { "a,b", "say \"hi\"", " pad ", "plain", "" });
        rows.AddLast(new List<string> { "two" + Environment.NewLine + "lines", "lf\nonly", "cr\ronly" });

        new DelimitedFileWriter(path, false).WriteLines(rows);

        // In the first row, cells with a comma, a double quote or edge blanks are quoted with
        // their quotes doubled, while plain and empty cells are not, so the empty last cell leaves
        // the row ending in a comma.
        Assert.StartsWith("\"a,b\",\"say \"\"hi\"\"\",\" pad \",plain," + Environment.NewLine, File.ReadAllText(path));
        using (var reader = new DelimitedFileReader(HostEngine, path))
        {
            Assert.Equal(rows.ToList(), ReadAll(reader).Select(row => row.ToList()).ToList());
        }
    }

    [Fact]
    public void WriteLines_CellRows_OverwriteOrAppend()
    {
        string path = Path.Combine(mFolder, "out.csv");
        LinkedList<List<CellData>> Rows(string value) =>
            new LinkedList<List<CellData>>(new[] { new List<CellData> { new CellData(value, CellDataType.String), new CellData("1", CellDataType.Number) } });

        // The second writer overwrites the first file and the third appends with ';', so two lines
        // remain; the double quote in the second value forces quoting.
        new DelimitedFileWriter(path, false).WriteLines(Rows("first"));
        new DelimitedFileWriter(path, false).WriteLines(Rows("x;\"y\""));
        new DelimitedFileWriter(path, true) { Delimiter = ';' }.WriteLines(Rows("third"));

        Assert.Equal(new[] { "\"x;\"\"y\"\"\",1", "third;1" }, File.ReadAllLines(path));
    }
}
