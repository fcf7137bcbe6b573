namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    using NationalInstruments.TestStand.Interop.API;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    /// <summary>
    /// This class is used to open a delimited file and make it readable line by line.
    /// </summary>
    public class DelimitedFileReader : IDisposable
    {
        private FileStream mFileStream;
        private StreamReader mFileReader;
        private Engine mEngine;

        // True, if parser encounters start of cell with quotes and hasn't reached end quote of the cell
        private bool mInQuote;

        // True, if current cell in cell starts with quote
        private bool mCellStartedWithEscapeChar;

        /// <summary>
        /// Initializes a new instance of the delimitedFile class.
        /// </summary>
        /// <param name="engine">Instance of the engine class.</param>
        /// <param name="path">The path of the delimited file.</param>
        public DelimitedFileReader(Engine engine, string path)
        {
            if (engine is null)
            {
                throw new ArgumentNullException(nameof(engine));
            }

            mEngine = engine;
            if (!File.Exists(path))
            {
                string errorDescription = ErrorStringHelper.GetErrorDescription(engine, "FILE_NOT_EXISTS", path);
                throw new FileNotFoundException(errorDescription);
            }

            // FileShare.ReadWrite lets the file be opened even while another process holds it open
            // for writing.
            mFileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // True turns on byte order mark detection, so UTF-8, UTF-16 and UTF-32 files with a
            // mark are decoded correctly.
            mFileReader = new StreamReader(mFileStream, true);
            Delimiter = ',';
            EscapeChar = '"';
            LineNo = 0;
        }

        /// <summary>
        /// Gets or sets the delimiter character.
        /// </summary>
        public char Delimiter { get; set; }

        /// <summary>
        /// Gets or sets the escape character.
        /// </summary>
        public char EscapeChar { get; set; }

        /// <summary>
        /// Gets or sets the line number of current line being read in the delimited file.
        /// </summary>
        public int LineNo { get; set; }

        /// <summary>
        /// The line is returned as a collection of strings, each string representing text inside a cell.
        /// </summary>
        public IList<string> ReadLine()
        {
            string endOfLineRepresentation;
            List<string> retValue = ReadLineInternal(out endOfLineRepresentation);
            // A quote left open means the cell runs on past the line break, so following physical
            // lines are merged into this logical row.
            while (mInQuote)
            {
                if (retValue.Count > 0)
                {
                    // The line break consumed by the underlying reader is put back inside the open
                    // cell, so a multi-line value keeps its original CR, LF or CRLF.
                    retValue[retValue.Count - 1] += endOfLineRepresentation;
                }
                else
                {
                    // An empty row with an open quote can only happen when no cell was produced,
                    // so the break becomes the first cell.
                    retValue.Add(endOfLineRepresentation);
                }

                List<string> lastLine = ReadLineInternal(out endOfLineRepresentation);
                if (lastLine is null)
                {
                    string cellValueInProcess = string.Empty;
                    if (retValue.Count > 0)
                    {
                        cellValueInProcess = retValue[retValue.Count - 1];
                    }

                    // Reaching end of file with a quote still open is a format error; the message
                    // carries the partial cell text and its one-based cell number.
                    string exceptionDescription = ErrorStringHelper.GetErrorDescription(mEngine, "NOT_ENDED_WITH_DOUBLE_QUOTE", cellValueInProcess, Convert.ToString(retValue.Count, CultureInfo.CurrentCulture));
                    throw new InvalidDataException(exceptionDescription);
                }

                if (lastLine.Count > 0)
                {
                    // The first cell of the continuation line finishes the open cell; the
                    // remaining cells follow as separate cells. For "a,""x" then "y"",b" the row
                    // becomes [a, x<break>y, b].
                    retValue[retValue.Count - 1] += lastLine[0];
                    lastLine.RemoveAt(0);
                    retValue.AddRange(lastLine);
                }
            }

            return retValue;
        }

        /// <summary>
        /// The line is returned as a collection of strings, each string representing text inside a cell.
        /// </summary>
        /// <param name="endOfLineRepresentation">The end of line representation CRLF, LF or CR, this parameter is valid only if quotes
        /// are still open and the line continues on the next line</param>
        internal List<string> ReadLineInternal(out string endOfLineRepresentation)
        {
            List<string> retValue = null;
            // Returns null at end of file, which ReadLine uses to detect an unterminated quote.
            string line = mFileReader.ReadLine(out endOfLineRepresentation);

            if (line != null)
            {
                retValue = new List<string>();
                LineNo++;
                StringBuilder cellValue = new ();
                int lineLength = line.Length;
                for (int i = 0; i < lineLength; i++)
                {
                    if (line[i] == EscapeChar)
                    {
                        if (mInQuote)
                        {
                            // Inside quotes a doubled escape char stands for one literal escape
                            // char; a single one closes the quote.
                            if (i + 1 < lineLength && line[i + 1] == EscapeChar)
                            {
                                i++;
                                cellValue.Append(EscapeChar);
                            }
                            else
                            {
                                mInQuote = false;
                            }
                        }
                        else if (cellValue.Length == 0)
                        {
                            // A quote opens a quoted cell only as the first non-blank character,
                            // since leading blanks are never added to the cell.
                            mInQuote = true;
                            mCellStartedWithEscapeChar = true;
                        }
                        else
                        {
                            // A quote after unquoted text has started in the cell is rejected
                            // rather than kept literally.
                            throw new InvalidDataException(ErrorStringHelper.GetErrorDescription(mEngine, "DOUBLE_QUOTE_IN_CELL", Convert.ToString(retValue.Count + 1, CultureInfo.CurrentCulture)));
                        }
                    }
                    else if (line[i] == Delimiter)
                    {
                        if (mInQuote)
                        {
                            cellValue.Append(Delimiter);
                        }
                        else
                        {
                            retValue.Add(cellValue.ToString());
                            cellValue.Clear();
                            mCellStartedWithEscapeChar = false;
                        }
                    }
                    else if (char.IsWhiteSpace(line[i]))
                    {
                        if (mInQuote)
                        {
                            cellValue.Append(line[i]);
                        }
                        else if (cellValue.Length != 0)
                        {
                            // Whitespace outside quotes after cell text is kept only if more
                            // non-blank text follows before the delimiter, so trailing blanks are
                            // trimmed. For "a  b  ,c" the first cell is "a  b". The run stops at
                            // the delimiter, which may itself be white space such as a tab.
                            string whiteSpace = new string(line[i], 1);
                            int j = i + 1;
                            char charAfterWhiteSpace = ' ';
                            for (; j < lineLength; j++)
                            {
                                if (char.IsWhiteSpace(line[j]) && line[j] != Delimiter)
                                {
                                    whiteSpace += line[j].ToString();
                                }
                                else
                                {
                                    charAfterWhiteSpace = line[j];
                                    break;
                                }
                            }

                            // If the run reaches the end of the line, j equals lineLength and the
                            // blanks are dropped as trailing.
                            if (charAfterWhiteSpace != Delimiter && j != lineLength)
                            {
                                cellValue.Append(whiteSpace);
                            }

                            // Skips the whole blank run; the loop increment then moves to the
                            // character after it.
                            i += whiteSpace.Length - 1;
                        }
                    }
                    else
                    {
                        // Text after a closing quote is rejected, so "ab"c raises an error; blanks
                        // after the closing quote are allowed.
                        if (mCellStartedWithEscapeChar && !mInQuote)
                        {
                            throw new InvalidDataException(ErrorStringHelper.GetErrorDescription(mEngine, "DOUBLE_QUOTE_NOT_ESCAPED", Convert.ToString(retValue.Count + 1, CultureInfo.CurrentCulture)));
                        }

                        cellValue.Append(line[i]);
                    }
                }

                string cellData = cellValue.ToString();
                // A blank line yields an empty list instead of one empty cell; a line ending in a
                // delimiter still gets its final empty cell.
                if (retValue.Count != 0 || !string.IsNullOrEmpty(cellData))
                {
                    retValue.Add(cellData);
                }

                cellValue.Clear();
                // mInQuote is deliberately not reset here, because an open quote must carry over
                // to the next physical line.
                mCellStartedWithEscapeChar = false;
            }

            return retValue;
        }

        /// <summary>
        /// Dispose the delimited file.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the delimited file.
        /// </summary>
        /// <param name="disposing">Specifies whether this function is called from the Dispose function or finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (mFileReader != null)
                {
                    mFileReader.Dispose();
                    mFileReader = null;
                }

                if (mFileStream != null)
                {
                    mFileStream.Dispose();
                    mFileStream = null;
                }
            }
        }
    }
}
