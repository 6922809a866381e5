/*
 * Holds a drive's name, the disk space an install needs on it, and its free space.
 */
using System;

namespace DTMSetup.Ui
{
    public class InstallDrive
    {
        public String DriveName { get; set; }
        public Double RequiredSize { get; set; }
        public Double FreeDiskSpace { get; set; }

        public InstallDrive()
        {
        }
    }
}
