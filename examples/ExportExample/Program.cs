/*
 * Builds a sequence file structure in memory, exports it through PropertyLoaderFileDataCreator
 * into rows of CellData, writes those rows to the single path given on the command line, then
 * reads the same file back with DelimitedFileReader and prints each row with its cells joined by "
 * | ". The structure has a "GlobalProperties" group with one station global and one file global,
 * and a "Settings" group whose one sequence holds a number, a string, a Boolean, a number array, a
 * container, an enumeration and one step property. Writing must finish before the reader opens the
 * path. Returns 1 after the usage message when the argument count is not one, else 0.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.PropertyLoader.Utility;

namespace ExportExample
{
    /// <summary>
    /// Builds a small structure over stand-in property objects, exports it to the file named on
    /// the command line, then reads the file back and prints each row.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: ExportExample <file.csv>");
                return 1;
            }

            var engine = new Engine();
            var sequenceFileLoader = new SequenceFileLoader();

            var globalGroup = new PropertyLoaderGroup { Name = "GlobalProperties" };
            globalGroup.StationGlobalLoaders.Add(new LoaderObject("StationId", Number(7)));
            globalGroup.FileGlobalLoaders.Add(new LoaderObject("Operator", String("Ann")));
            sequenceFileLoader.PropertyLoaderGroups.Add(globalGroup);

            var sequenceLoader = new SequenceLoader(new Sequence("MainSequence"));
            sequenceLoader.LocalLoaders.Add(new LoaderObject("Gain", Number(2.5)));
            // The comma and double quotes mean the written cell needs quoting, with its quotes
            // doubled, to read back as one cell.
            sequenceLoader.LocalLoaders.Add(new LoaderObject("Label", String("DUT, \"A\"")));
            sequenceLoader.LocalLoaders.Add(new LoaderObject("Enabled", new PropertyObject(new PropertyObjectType(PropertyValueTypes.PropValType_Boolean), true)));

            var numberType = new PropertyObjectType(PropertyValueTypes.PropValType_Number);
            // A number array with bounds 0 and 2; its elements are child loader objects named by
            // index, "[0]" to "[2]".
            var limits = new LoaderObject("Limits", new PropertyObject(new PropertyObjectType(numberType, 0, 2)));
            limits.LoaderObjects.Add(new LoaderObject("[0]", Number(1)));
            limits.LoaderObjects.Add(new LoaderObject("[1]", Number(2.25)));
            limits.LoaderObjects.Add(new LoaderObject("[2]", Number(-3)));
            sequenceLoader.LocalLoaders.Add(limits);

            // A container holds no value of its own; Port and Mode below carry the values.
            var config = new LoaderObject("Config", new PropertyObject(new PropertyObjectType(PropertyValueTypes.PropValType_Container)));
            config.LoaderObjects.Add(new LoaderObject("Port", Number(3)));
            config.LoaderObjects.Add(new LoaderObject("Mode", String("fast")));
            sequenceLoader.LocalLoaders.Add(config);

            var colorType = new PropertyObjectType("Color", false, "Red", "Green", "Blue");
            // Value 1 names the second enumerator, "Green"; this type allows no other values.
            sequenceLoader.LocalLoaders.Add(new LoaderObject("Color", new PropertyObject(colorType, 1)));

            // The unique step id, not a scope name, goes in the category column for this step's
            // rows.
            var stepLoader = new StepLoader(new Step("Measure", StepGroups.StepGroup_Main), "ID#:Measure1");
            stepLoader.LoaderObjects.Add(new LoaderObject("Limits.High", Number(10)));
            sequenceLoader.StepLoaders.Add(stepLoader);

            var settingsGroup = new PropertyLoaderGroup { Name = "Settings" };
            settingsGroup.SequenceLoaders.Add(sequenceLoader);
            sequenceFileLoader.PropertyLoaderGroups.Add(settingsGroup);

            // Sequence and category information add those two columns before the lookup and value
            // columns.
            var options = new ExportPluginOptions
            {
                DecimalPoint = '.',
                AddSequenceInformation = true,
                AddCategoryInformation = true
            };
            var creator = new PropertyLoaderFileDataCreator(new PropertyLoaderContext(engine), sequenceFileLoader, options);
            LinkedList<List<CellData>> rows = creator.GetDataToInsertInFile();
            // false writes a new file over any existing one; true would append.
            new DelimitedFileWriter(args[0], false).WriteLines(rows);

            using (var reader = new DelimitedFileReader(engine, args[0]))
            {
                for (IList<string> row = reader.ReadLine(); row != null; row = reader.ReadLine())
                {
                    Console.WriteLine(string.Join(" | ", row));
                }
            }

            return 0;
        }

        private static PropertyObject Number(double value)
        {
            return new PropertyObject(new PropertyObjectType(PropertyValueTypes.PropValType_Number), value);
        }

        private static PropertyObject String(string value)
        {
            return new PropertyObject(new PropertyObjectType(PropertyValueTypes.PropValType_String), value);
        }
    }
}
