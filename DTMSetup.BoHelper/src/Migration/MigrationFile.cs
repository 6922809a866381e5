/*
 * Manages a text file of migration entries in the machine-wide application data folder. The
 * constructor fixes the path and creates its folder. The other methods test for the file, delete
 * it, read it line by line, append lines, report its creation time, and widen its permissions
 * through ScannerFile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DTMSetup.BoHelper.XML.Status;

namespace DTMSetup.Migration
{
    public class MigrationFile
    {
        private const string subFolder = "Landezo+Dradalio\\DTM Library";
        private const string migrationFileName = "MigrationList.txt";

        private string migrationFilePath;
        public string MigrationFilePath
        {
            get { return migrationFilePath; }
        }

        public MigrationFile()
        {
            // The folder is CommonApplicationData plus the fixed subfolder; it is created here, so
            // just constructing the object can write to disk.
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), subFolder);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            migrationFilePath = Path.Combine(path, migrationFileName);           
        }

        public bool Exists()
        {
            return File.Exists(migrationFilePath);
        }

        public void Remove()
        {
            if (this.Exists())
            {
                File.Delete(migrationFilePath);
            }
        }

        public void GrantAccessRights()
        {
            if (this.Exists())
            {
                try
                {
                    var fi = new FileInfo(migrationFilePath);
                    ScannerFile.SetFullAccessRightsForAuthenticatedUsers(fi);
                }
                catch { }
            }
        }

        public string GetDate(CultureInfo ci)
        {
            var date = string.Empty;
            if (this.Exists())
            {
                // Uses the creation time, not the last write time, formatted with day and month
                // names in the given culture; empty when the file does not exist.
                date = File.GetCreationTime(migrationFilePath).ToString("dddd, dd. MMMM yyyy HH:mm:ss", ci);
            }
            return date;
        }

        public List<string> ReadList()
        {
            List<string> list = new List<string>();
            try
            {
                using (StreamReader sr = new StreamReader(migrationFilePath))
                {
                    // Reading continues while Peek reports another character; Peek returns -1 at
                    // the end of the stream.
                    while (sr.Peek() > 0)
                    {
                        list.Add(sr.ReadLine());
                    }
                }
            }
            catch{
                // Any read error, including a missing file, is rethrown and the partial list is
                // discarded.
                list.Clear();
                throw;
            }

            return list;
        }

        public bool WriteList(List<string> list)
        {
            var result = false;

            // The file is opened in append mode and created if needed, so repeated calls add to
            // earlier entries. A null list still opens the file but returns false.
            using (StreamWriter sw = new StreamWriter(migrationFilePath, true))
            {
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        sw.WriteLine(item);
                    }
                    result = true;
                }
            }

            return result;
        }
    }
}
