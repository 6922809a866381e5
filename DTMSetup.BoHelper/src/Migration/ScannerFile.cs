/*
 * Locates a host-specific folder under the machine-wide application data path. It can test for the
 * folder, delete it with everything inside, or grant the Authenticated Users group full control
 * over it. The static directory overload walks the tree itself, handling the directory, then each
 * file in it, then each subdirectory recursively; the file overload does the same for one file.
 * Failures while changing permissions are swallowed, so callers get no signal when a rule was not
 * applied.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Linq;

namespace DTMSetup.Migration
{
    public class ScannerFile
    {
        private const string subFolder = "Landezo+Dradalio";
        public const string HostName = "DTMSetup2";

        private string scannerFileDir;
        public string ScannerFileDir 
        {
            get { return scannerFileDir; }
        }

        public ScannerFile()
        {
            // Path.Combine joins three parts: CommonApplicationData, the fixed subfolder and
            // HostName.
            scannerFileDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), subFolder, HostName);
        }

        public bool Exists()
        {
            return (Directory.Exists(scannerFileDir));
        }

        public void Remove()
        {
            if (this.Exists())
            {
                // Deletes recursively, including every file and subdirectory.
                Directory.Delete(scannerFileDir, true);
            }
        }

        public void GrantAccessRights()
        {
            if (this.Exists())
            {
                try
                {
                    DirectoryInfo di = new DirectoryInfo(scannerFileDir);
                    SetFullAccessRightsForAuthenticatedUsers(di);
                }
                catch { }
            }
        }

        public static void SetFullAccessRightsForAuthenticatedUsers(DirectoryInfo directoryInfo)
        {
            // A null argument throws before the try; a directory that does not exist is skipped
            // without error.
            if (directoryInfo == null)
            {
                throw new ArgumentNullException("directoryInfo");
            }
            if (directoryInfo.Exists)
            {
                // The rule allows FullControl for the well-known Authenticated Users SID and
                // carries no inheritance flags, so it covers only this directory; that is why
                // files and subdirectories are visited one by one below. AddAccessRule merges it
                // into the existing ACL rather than replacing it. An error reading or writing this
                // ACL, or listing the contents, abandons this directory and everything below it.
                try
                {
                    //security identifier for "Authenticated users" all users with valid account
                    //and password
                    SecurityIdentifier securityIdentifier = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);

                    //Security access rule
                    FileSystemAccessRule acessRule =
                       new FileSystemAccessRule(securityIdentifier,
                       FileSystemRights.FullControl, //Full access rights
                       AccessControlType.Allow);

                    //Current directory rules
                    DirectorySecurity directoryAccessControl = Directory.GetAccessControl(directoryInfo.FullName);

                    //Add new access rule
                    directoryAccessControl.AddAccessRule(acessRule);

                    //Set updated rules
                    Directory.SetAccessControl(directoryInfo.FullName,
                    directoryAccessControl);

                    //Get permissions for all files
                    foreach (FileInfo fileInfo in
                    directoryInfo.GetFiles())
                    {
                        // Each file goes through the FileInfo overload, whose own catch stops one
                        // failing file from halting the rest. Subdirectories follow after all
                        // files, each through a recursive call with its own try, so an error in
                        // one subtree leaves its siblings untouched.
                        SetFullAccessRightsForAuthenticatedUsers(fileInfo);
                    }

                    //Get all sub directories
                    directoryInfo.GetDirectories().ToList().ForEach(
                    delegate(DirectoryInfo subDirectoryInfo)
                    {
                        //Recursive call
                        SetFullAccessRightsForAuthenticatedUsers(subDirectoryInfo);
                    });
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Applies the same rule to a single file: null throws, a missing file is skipped, and any
        /// other error is swallowed.
        /// </summary>
        public static void SetFullAccessRightsForAuthenticatedUsers(FileInfo fileInfo)
        {
            if (fileInfo == null)
            {
                throw new ArgumentNullException("fileInfo");
            }

            if (fileInfo.Exists)
            {
                try
                {
                   //security identifier for "Authenticated users" all users with valid account
                    //and password
                    SecurityIdentifier securityIdentifier = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);

                    //Security access rule
                    FileSystemAccessRule acessRule =
                        new FileSystemAccessRule(securityIdentifier,
                        FileSystemRights.FullControl, //Full access rights
                        AccessControlType.Allow);

                    // Read, modify, write back: the file's ACL is fetched, the rule appended, and
                    // the whole ACL set on the file again.
                    FileSecurity fileAccessControl = fileInfo.GetAccessControl();
                    fileAccessControl.AddAccessRule(acessRule);
                    fileInfo.SetAccessControl(fileAccessControl);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
