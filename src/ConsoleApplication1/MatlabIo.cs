using System;
using System.IO;
using System.Globalization;

namespace ConsoleApplication1
{
    public class MatlabIo
    {
        public MatlabIo()
        {
        }

        /// <summary>
        /// Writes an Octave text-format scalar struct. Each field follows as a nested variable,
        /// which is why length has to equal the number of fields.
        /// </summary>
        public static void saveStruct(TextWriter tw, String name, params object[] data)
        {
            //based off Figure 2-1 of the GNU Octave 3.2.3 manual


            tw.WriteLine(string.Empty); // Empty line

            tw.WriteLine("# name: {0}", name);                              // Variable name in matlab
            tw.WriteLine("# type: scalar struct");                          // type dealt with
            tw.WriteLine("# ndims: 2");                                     // number of dimensions
            tw.WriteLine(" 1 1");                                           // dimensions (rows, columns)
            // Counts every element, including ones not written by the loop below, which would
            // throw off the field count.
            tw.WriteLine("# length: {0}", data.Length);                    // number of fields in struct


            foreach (Object datum in data)
            {
                if (datum is NameValuePair)
                {
                    NameValuePair theNameValuePair = (NameValuePair)datum;

                    if (theNameValuePair.value is GenericConstraintLine)
                    {
                        GenericConstraintLine gcl = (GenericConstraintLine)theNameValuePair.value;                        
                        gcl.SendToMatlab(tw, theNameValuePair.name);
                    }
                    else if (theNameValuePair.value is double[])
                    {
                        saveVector(tw, theNameValuePair.name, (double[])theNameValuePair.value);
                    }
                    else if (theNameValuePair.value is double[,])
                    {
                        saveMatrix(tw, theNameValuePair.name, (double[,])theNameValuePair.value);
                    }
                    else if (theNameValuePair.value is KnownPoint_JP)
                    {
                        KnownPoint_JP kp = (KnownPoint_JP)theNameValuePair.value;
                        kp.SendToMatlab(theNameValuePair.name, tw);
                    }
                    else
                    {
                        // Any unsupported value type stops the write and leaves a partly written
                        // struct in the file.
                        throw new Exception("Unexpected Value type in NameValuePair");
                    }
                }
                else if (datum is double[])
                {
                    //ideally would never get here because all values will be in name/value pairs

                    saveVector(tw, name, (double[])datum);
                }
            }
        }



        /// <summary>
        /// Writes a column vector, one value per line, in Octave text format.
        /// </summary>
        public static void saveVector(TextWriter tw, String name, double[] data)
        {
            //based off Figure 2-1 of the GNU Octave 3.2.3 manual

            tw.WriteLine(string.Empty); // Empty line

            tw.WriteLine("# name: {0}", name);                              // Variable name in matlab
            tw.WriteLine("# type: matrix");                                 // type dealt with
            tw.WriteLine("# rows {0}", data.Length);                        // number of rows
            tw.WriteLine("# columns: 1");                                   // number of columns

            // Data
            foreach (double value in data)
            {
                // Octave reads a decimal point, whatever the machine's locale.
                tw.WriteLine(value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Writes a two-dimensional array row by row, values separated by spaces.
        /// </summary>
        public static void saveMatrix(TextWriter tw, String name, double[,] data)
        {
            //based off Figure 2-1 of the GNU Octave 3.2.3 manual

            int rowCount = data.GetUpperBound(0) + 1;
            int columnCount = data.GetUpperBound(1) + 1;

            tw.WriteLine(string.Empty); // Empty line

            tw.WriteLine("# name: {0}", name);                              // Variable name in matlab
            tw.WriteLine("# type: matrix");                                 // type dealt with
            tw.WriteLine("# rows {0}", rowCount);                           // number of rows
            tw.WriteLine("# columns: {0}", columnCount);                    // number of columns


            // Data
            for (int r = 0; r < rowCount; r++)
            {
                for (int c = 0; c < columnCount; c++)
                {
                    tw.Write(data[r, c].ToString(CultureInfo.InvariantCulture) + " ");
                }
                tw.WriteLine(string.Empty);
            }
        }

    }
}
