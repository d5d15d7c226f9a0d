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

            // Disk reads all it needs while it is built, so the stream is closed after it.
            using (var fileStream = file.OpenRead())
            {
                this.DiskPath = file.FullName; 
                this.Disk = new Disk(fileStream);
            }
        }
    }
}
