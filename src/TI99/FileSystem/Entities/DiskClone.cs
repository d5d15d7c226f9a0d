using System.IO;
using Web99.ByteOperations;
using Web99.Diagnostics;
using Web99.TI99.FileSystem.Exceptions;
using Web99.TI99.FileSystem.GetData;

namespace Web99.TI99.FileSystem.Entities
{
    public class DiskClone
    {
        public string DiskPath;
        public Disk Disk;

        public DiskClone(FileInfo file)
        {
            Assert.ArgumentNotNull(file, "file");

            // The stream stays open after construction because Disk keeps reading from it.
            var fileStream = file.OpenRead();

            this.DiskPath = file.FullName; 
            this.Disk = new Disk(fileStream);
        }
    }
}
