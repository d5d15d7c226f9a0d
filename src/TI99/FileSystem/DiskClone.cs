using System.IO;
using Web99.Diagnostics;

namespace Web99.TI99.FileSystem
{
    /// <summary>
    /// Have a look at the Lucene.NET API Documentation to understand what a Document is.
    /// This is what we want to implment.
    /// </summary>
    public class DiskClone
    {
        #region Fields

        public string DiskPath;
        public Disk Disk;

        /// <summary>
        /// A Clone of a Diskimage is a seperate Document with different properties
        /// if multiple images of the same TI99.4a Disk
        /// </summary>
        public DiskClone(FileInfo file)
        {
            Assert.ArgumentNotNull(file, "file");

            // Disk reads all it needs while it is built, so the stream is closed after it.
            using (var filestream = file.OpenRead())
            {
                // The full path is the key for spotting an image that was indexed before.
                DiskPath = file.FullName;
                Disk = new Disk(filestream);
            }
        }

        #endregion
    }
}
