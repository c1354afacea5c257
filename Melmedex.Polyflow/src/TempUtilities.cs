/*
 * Prepares a run that reads its inputs from a local folder. The data file is copied line by line
 * to transformed.dat, and only C records between a BEGIN OPEN line and the next BEGIN TOPO line
 * are changed: file paths starting with .. are rewritten to temporary/ followed by the bare file
 * name. The pub file is then scanned up to BEGIN INFO, and every file it names with a leading ..
 * is copied into the temporary subfolder of the working directory. The method returns whether any
 * file was copied.
 */
using System;
using Melmedex.Core.Locale;
using System.IO;



namespace Melmedex.Polyflow
{
    /// <summary>
    /// The class keeps no state; its single method opens, writes and closes all of its files within
    /// one call.
    /// </summary>
    public class TempUtilities
    {

        #region Methods (1) 


        #region Public Methods (1) 

        /// <summary>
        /// Writes a copy of the datafile whose upstream file references point to a temporary directory
        /// located in the workarea, and copies there the upstream input files listed in the polydata pub file
        /// </summary>
        public static Boolean CopyDataAndInputFiles(string initialdat, string initialpub, string workingDirectory, out string newdat)
        {
            // copy the datafile changing '..' by 'temporary'
            if (!File.Exists(initialdat))
                throw new Exception(Message.Format("The initial data file does not exist: {0}\n", initialdat));

            // Both inputs are checked before anything is created, so a missing file stops the call
            // before any output is written.
            if (!File.Exists(initialpub))
                throw new Exception(Message.Format("The initial polydata.pub file does not exist: {0}\n", initialpub));

            StreamReader srdat;

            try
            {
                srdat = new StreamReader(initialdat);
            }
            catch (Exception)
            {
                // The open failure is replaced by a new Exception that carries only the path; the
                // original cause is not attached.
                throw new Exception(Message.Format("Unable to open initial data file: {0}\n", initialdat));
            }
            // Both the temporary folder and transformed.dat are created inside this directory, so
            // it must already exist.
            if (!Directory.Exists(workingDirectory))
                throw new Exception(Message.Format("The working directory does not exist: {0}\n Unable to copy the datafile", workingDirectory));

            // create the temporary directory
            String tmpdir = Path.Combine(workingDirectory, "temporary");
            // An existing temporary folder is reused. Files already in it stay there and may be
            // overwritten by the copies below.
            if (!Directory.Exists(tmpdir))
            {
                Directory.CreateDirectory(tmpdir);
            }

            // newdat is a bare file name, not a path, so it must be combined with workingDirectory
            // to reach the file. An existing file of that name is overwritten.
            newdat = "transformed.dat";
            StreamWriter swdat = new StreamWriter(Path.Combine(workingDirectory, newdat));

            string RecordTypeInfo;
            string FileData;

            // Outside a BEGIN OPEN block every line is copied unchanged.
            while ((RecordTypeInfo = srdat.ReadLine()) != null)
            {
                if (RecordTypeInfo.Trim().Contains("BEGIN OPEN"))
                {
                    // write the first line
                    swdat.WriteLine(RecordTypeInfo);
                    bool processNextLine = false;
                    // When processNextLine is true the read in the condition is skipped, so a line
                    // already read ahead is handled on this pass instead of being lost.
                    while (processNextLine || (RecordTypeInfo = srdat.ReadLine()) != null)
                    {
                        processNextLine = false;
                        // copy standard comment
                        if (RecordTypeInfo.Trim().StartsWith("#") || RecordTypeInfo.Trim().StartsWith("."))
                            swdat.WriteLine(RecordTypeInfo);
                        else
                        {
                            // This is a file record. Its header fields sit in columns 0 to 21 and
                            // the path starts at column 22, so the line must be at least 22
                            // characters long for Substring(22).
                            if (RecordTypeInfo.Trim().StartsWith("C"))
                            {
                                // modify files information
                                string path = RecordTypeInfo.Substring(22);
                                int filedatalinenumber = 1;

                                // The next line is read ahead to see whether it continues the
                                // path, so a C record must be followed by another line.
                                string nextline = srdat.ReadLine();
                                if (nextline.Trim().StartsWith("|"))
                                {
                                    filedatalinenumber = 2;
                                    // A continuation line starts with | after its indent. The bar
                                    // is dropped and the rest is appended to the path.
                                    string cut1 = nextline.Trim().Substring(1);
                                    path += cut1;
                                }

                                path = path.Trim();
                                // Only paths beginning with .. are redirected. Any other record is
                                // written back as it was, together with its continuation line if
                                // it had one.
                                if (path.StartsWith(".."))
                                {
                                    // Backslashes become slashes so the last slash marks the file
                                    // name in either convention. For example, ..\in\a.csv yields
                                    // a.csv and the new path temporary/a.csv.
                                    path = path.Replace("\\", "/");
                                    int indexLastSlash = path.LastIndexOf("/");
                                    string filename = path.Substring(indexLastSlash + 1);
                                    string pathrelativetmp = "temporary/" + filename;

                                    // The length field counts the 17 copied header characters plus
                                    // the new path. For temporary/a.csv, which is 15 characters,
                                    // it is 32, written right-aligned in three columns as " 32".
                                    int lengthofChar1toChar22couples = 17 + pathrelativetmp.Trim().Length;
                                    string fileInfoLine = "C";
                                    string len = Convert.ToString(lengthofChar1toChar22couples);
                                    for (int i1 = 0; i1 < 3 - len.Length; i1++)
                                        fileInfoLine += " ";
                                    fileInfoLine += len;

                                    // Columns 5 to 21 of the original line are carried over after
                                    // the bar, which puts the new path back at column 22.
                                    fileInfoLine += "|";
                                    for (int i2 = 5; i2 < 22; i2++)
                                        fileInfoLine += RecordTypeInfo[i2];

                                    // At most 39 path characters fit on the record line. A longer
                                    // path continues on a second line of four spaces, a bar and
                                    // the remainder, the same form the reading code above accepts.
                                    // For example, a 50-character path puts 39 characters on the
                                    // record line and 11 on the second.
                                    int hm = Math.Min(39, pathrelativetmp.Trim().Length);

                                    for (int i3 = 0; i3 < hm; i3++)
                                        fileInfoLine += pathrelativetmp.Trim()[i3];

                                    swdat.WriteLine(fileInfoLine);
                                    if (hm != pathrelativetmp.Trim().Length)
                                    {
                                        string restofName = "    |";
                                        for (int i4 = hm; i4 < pathrelativetmp.Trim().Length; i4++)
                                            restofName += pathrelativetmp.Trim()[i4];
                                        swdat.WriteLine(restofName);
                                    }

                                }
                                else
                                {
                                    swdat.WriteLine(RecordTypeInfo);
                                    if (filedatalinenumber == 2)
                                        swdat.WriteLine(nextline);
                                }
                                // With no continuation, the read-ahead line belongs to whatever
                                // follows. It is handed back to the loop through processNextLine
                                // rather than skipped.
                                if (filedatalinenumber == 1)
                                {
                                    RecordTypeInfo = nextline;
                                    processNextLine = true;
                                    continue;
                                }
                            }
                            else if (RecordTypeInfo.Trim().StartsWith("BEGIN TOPO"))
                            {
                                // BEGIN TOPO ends the rewritten region. It is written out, and the
                                // outer loop goes back to plain copying.
                                swdat.WriteLine(RecordTypeInfo);
                                break;
                            }
                            else
                                swdat.WriteLine(RecordTypeInfo);
                        }

                    }

                }
                else
                    swdat.WriteLine(RecordTypeInfo);
            }

            // Both streams are closed before the pub file is opened, so transformed.dat is
            // complete even if the pub step throws.
            srdat.Close();
            swdat.Close();

            // reads the polydata.pub 
            StreamReader srpub;

            try
            { srpub = new StreamReader(initialpub); }
            catch (Exception)
            {
                throw new Exception(Message.Format("Unable to open initial polydata.pub file: {0}\n", initialpub));
            }


            Boolean datacopied = false;
            // we copy all files that reside inside ../
            while ((RecordTypeInfo = srpub.ReadLine()) != null)
            {
                // Each BEGIN FILE block is expected to hold its file name on the third line after
                // the marker.
                if (RecordTypeInfo.Trim().Contains("BEGIN FILE"))
                {
                    // skip two lines, the third one holds the file name
                    FileData = srpub.ReadLine();
                    FileData = srpub.ReadLine();
                    FileData = srpub.ReadLine();

                    string fullfilename = FileData.Trim();
                    // Only names starting with .. are copied, matching the data-file records
                    // redirected above.
                    if (fullfilename.StartsWith(".."))
                    {
                        // The flag is set before the existence check, but a missing file throws. A
                        // true result therefore means at least one copy completed.
                        datacopied = true;

                        // The name is resolved against workingDirectory, so ../x refers to a file
                        // in its parent directory.
                        string initialfilename = Path.Combine(workingDirectory, fullfilename);
                        if (!File.Exists(initialfilename))
                            throw new Exception(Message.Format("The input file does not exist: {0}\n", initialfilename));

                        string shortfilename = Path.GetFileName(fullfilename);
                        string destinationfilename = Path.Combine(tmpdir, shortfilename);
                        // Files are stored by bare name with overwrite. Two inputs with the same
                        // name from different folders leave only the later one, just as both map
                        // to the same temporary/ path in the data file.
                        File.Copy(initialfilename, destinationfilename, true);
                    }
                }

                else
                    if (RecordTypeInfo.Trim().StartsWith("BEGIN INFO")) break;
                    else continue;
            }
            // The scan ends at BEGIN INFO or at the end of the file; lines outside BEGIN FILE
            // blocks are ignored.
            srpub.Close();
            // Returns false when no entry starts with .., in which case nothing new is placed in
            // the temporary folder.
            return datacopied;
        }

        #endregion Public Methods 

        #endregion Methods 
    }
}
