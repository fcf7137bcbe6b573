using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.API;
using NativeWindow = System.Windows.Forms.NativeWindow;

namespace NationalInstruments.TestStand.PropertyLoader.Utility
{
    /// <summary>
    /// File, window and path helpers shared by the import and export code.
    /// </summary>
    public static class MiscHelper
    {
        /// <summary>
        /// Back up the file by copying its contents to a file at the same location but with 
        /// "_backup" appended to the name
        /// </summary>
        public static void BackupFile(string filePath)
        {
            // A null, empty or missing path makes no backup and throws nothing.
            if ((!string.IsNullOrEmpty(filePath)) && File.Exists(filePath))
            {
                string directory = Path.GetDirectoryName(filePath);
                string extension = Path.GetExtension(filePath);
                string backupFileName = Path.GetFileNameWithoutExtension(filePath) + "_backup";
                string backupFilePath = Path.Combine(directory, backupFileName + extension);

                // Existing backups are never overwritten. For example, if "a_backup.txt" exists
                // the copy goes to "a_backup1.txt", then "a_backup2.txt", and so on.
                int count = 1;
                while (File.Exists(backupFilePath))
                {
                    string backupFileNameNew = backupFileName + Convert.ToString(count, CultureInfo.CurrentCulture);
                    backupFilePath = Path.Combine(directory, backupFileNameNew + extension);
                    count++;
                }
                File.Copy(filePath, backupFilePath);
            }
        }

        /// <summary>
        /// Throws an InvalidDataException with error message "File extension for file {0} is 
        /// invalid. Valid extension is {1}"
        /// </summary>
        /// <param name="engine">
        /// The TestStand object to the engine.
        /// </param>
        /// <param name="filePath">
        /// The path of the input plugin file.
        /// </param>
        /// <param name="requiredFileExtension">
        /// The expected file extension.
        /// </param>
        public static void ValidateFileExtension(Engine engine, string filePath, string requiredFileExtension)
        {
            string extension = Path.GetExtension(filePath);
            // The check ignores case, so ".CSV" is accepted where ".csv" is required.
            if (!(MiscUtil.StringEqualsIgnoreCase(extension, requiredFileExtension)))
            {
                string message = ErrorStringHelper.GetErrorDescription(engine, "INVALID_FILE_EXTENSION",
                    filePath, requiredFileExtension);
                throw new InvalidDataException(message);
            }
        }

        /// <summary>
        /// Creates a native windows interface for the hWnd passed.
        /// </summary>
        public static NativeWindow GetWindowFromHost(long hwnd)
        {
            IntPtr intHandle = new IntPtr(hwnd);
            // AssignHandle only wraps the window and does not create one, so the caller must
            // release the handle when done with it.
            NativeWindow nativeWindow = new NativeWindow();
            // Assign our handle to NativeWindow 
            nativeWindow.AssignHandle(intHandle);
            return nativeWindow;
        }

        /// <summary>
        /// Validates whether the path passed is an absolute path or not.
        /// </summary>
        public static void ValidateIfAbsolutePath(Engine engine, string path)
        {
            // A relative path resolves against the current directory and so differs from its full
            // form. Differences in case alone are ignored.
            string fullPath = Path.GetFullPath(path);
            if (!MiscUtil.StringEqualsIgnoreCase(path, fullPath))
            {
                throw new ArgumentException(ErrorStringHelper.GetErrorDescription(engine, "RELATIVE_PATH_ERROR"));
            }
        }
    }

    /// <summary>
    /// Extension methods used while reading and assembling loader files.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Reads the line from the stream.
        /// </summary>
        public static string ReadLine(this StreamReader stream, out string endOfLineRepresentation)
        {
            endOfLineRepresentation = null;
            StringBuilder sb = null;
            for (int nextChar = stream.Read(); nextChar != -1; nextChar = stream.Read())
            {
                if (sb == null)
                    sb = new StringBuilder();
                char currentChar = (char)nextChar;
                int nextPeek = stream.Peek();
                // A carriage return followed by a line feed counts as one ending, so the line feed
                // is consumed here and not read as an empty line.
                if (currentChar == '\r' && nextPeek == '\n')
                {
                    stream.Read();
                    endOfLineRepresentation = "\r\n";
                    break;
                }
                if (currentChar == '\n')
                {
                    endOfLineRepresentation = "\n";
                    break;
                }
                if (currentChar == '\r')
                {
                    endOfLineRepresentation = "\r";
                    break;
                }
                sb.Append(currentChar);
            }
            return sb?.ToString();
        }

        /// <summary>
        /// Append the list to the linked list
        /// </summary>
        public static void Append(this LinkedList<List<CellData>> list, 
            LinkedList<List<CellData>> listToAppend)
        {
            // The same list instances are added, not copies, so both linked lists share them.
            foreach (var data in listToAppend)
            {
                list.AddLast(data);
            }
        }
    }
}
