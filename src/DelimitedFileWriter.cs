/*
 * Writes rows of cells to a file as delimited text that DelimitedFileReader can parse back. Each
 * WriteLines overload creates the missing parent directory, then opens the file once, appending or
 * overwriting per the constructor flag, and writes one line per row. A cell is wrapped in escape
 * characters only when it needs it, with inner escape characters doubled. Delimiter and EscapeChar
 * default to comma and double quote and may be changed before writing.
 */
namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    public class DelimitedFileWriter
    {
        private string mPath;
        private bool mAppendToFile;

        public DelimitedFileWriter(string path, bool append)
        {
            mPath = path;
            mAppendToFile = append;
            Delimiter = ',';
            EscapeChar = '"';
        }

        public char Delimiter { get; set; }

        public char EscapeChar { get; set; }

        public void WriteLines(LinkedList<List<CellData>> lines)
        {
            if (lines is null)
            {
                throw new ArgumentNullException(nameof(lines));
            }

            string directoryPath = Path.GetDirectoryName(mPath);
            // For a bare file name the directory part is empty, so no directory is created and the
            // path is used as given.
            if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            // With append false an existing file is truncated; either way a missing file is
            // created.
            using (StreamWriter writer = new (mPath, mAppendToFile))
            {
                foreach (List<CellData> line in lines)
                {
                    string data = GetEscapedLineData(line);
                    writer.WriteLine(data);
                }
            }
        }

        public void WriteLines(LinkedList<List<string>> lines)
        {
            if (lines is null)
            {
                throw new ArgumentNullException(nameof(lines));
            }

            string directoryPath = Path.GetDirectoryName(mPath);
            if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            using (StreamWriter writer = new (mPath, mAppendToFile))
            {
                foreach (List<string> line in lines)
                {
                    string data = GetEscapedLineData(line);
                    writer.WriteLine(data);
                }
            }
        }

        private string GetEscapedLineData(List<string> line)
        {
            StringBuilder sb = new ();
            int lineCount = line.Count;
            for (int i = 0; i < lineCount; i++)
            {
                sb.Append(GetEscapedText(line[i]));
                // The delimiter goes only between cells, so a row of N cells gets N-1 delimiters
                // and an empty row becomes an empty line.
                if (i != lineCount - 1)
                {
                    sb.Append(Delimiter);
                }
            }

            return sb.ToString();
        }

        private string GetEscapedLineData(List<CellData> line)
        {
            StringBuilder sb = new ();
            int lineCount = line.Count;
            for (int i = 0; i < lineCount; i++)
            {
                sb.Append(GetEscapedText(line[i].CellValue));
                if (i != lineCount - 1)
                {
                    sb.Append(Delimiter);
                }
            }

            return sb.ToString();
        }

        private string GetEscapedText(string text)
        {
            bool needEscape = false;
            // Null or empty text comes back unchanged, so an empty cell writes nothing between its
            // delimiters.
            if (!string.IsNullOrEmpty(text))
            {
                // The Trim check catches leading or trailing white space, which the reader drops
                // from cells outside quotes.
                if (text.IndexOfAny(new[] { '\r', '\n' }) >= 0 || text.Contains(Delimiter) || text.Contains(EscapeChar) || text.Length != text.Trim().Length)
                {
                    needEscape = true;
                }

                if (needEscape)
                {
                    string singleEscapeChar = new string(EscapeChar, 1);
                    string doubleEscapeChar = new string(EscapeChar, 2);
                    // With the defaults, a"b becomes a""b and then "a""b", which the reader turns
                    // back into a"b.
                    text = text.Replace(singleEscapeChar, doubleEscapeChar);
                    text = singleEscapeChar + text + singleEscapeChar;
                }
            }

            return text;
        }
    }
}
