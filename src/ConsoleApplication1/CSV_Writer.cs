/*
 * Writes the CSV text produced by a GenericConstraintLine or a Grid into one file, whose path
 * joins a directory and a file name. If no directory is given, the shared static default is used,
 * read once at construction.
 */
using System.IO;

namespace ConsoleApplication1
{
    public class CSV_Writer
    {
        /// <summary>
        /// Changing this static affects only writers constructed afterwards, because each
        /// constructor copies its value into the instance.
        /// </summary>
        static public string defaultDirectoryName = @"C:\Downloads\CoolIt_Thermo\Matlab_Stuff";

        public CSV_Writer(string fileName, string directoryName = null)
        {
            if (directoryName == null)
            {
                this.directoryName = CSV_Writer.defaultDirectoryName;
            }
            else
            {
                this.directoryName = directoryName;
            }

            this.fileName = fileName;
        }

        public string directoryName;
        public string fileName;

        public void writeToCSVFile(GenericConstraintLine line)
        {
            writeToCSVFile(line.ToCSV());
        }

        public void writeToCSVFile(Grid grid)
        {
            writeToCSVFile(grid.ToCSV());
        }

        private void writeToCSVFile(string data)
        {
            string theFileName = Path.Combine(directoryName, fileName);
            // StreamWriter opened on a path creates the file or overwrites it, so each call
            // replaces what an earlier call wrote rather than appending.
            using (TextWriter theWriter = new StreamWriter(theFileName))
            {
                theWriter.WriteLine(data);

                theWriter.Flush();
                theWriter.Close();
            }
        }
    }
}
