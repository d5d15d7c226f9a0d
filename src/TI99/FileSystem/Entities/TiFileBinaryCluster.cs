/*
 * Holds the bytes of one cluster, read from the disk image stream at the given start address and
 * length by GetTiFileBinaryClusterData.
 */
using System.IO;
using Web99.ByteOperations;
using Web99.Diagnostics;
using Web99.TI99.FileSystem.Exceptions;
using Web99.TI99.FileSystem.GetData;

namespace Web99.TI99.FileSystem.Entities
{
    public class TiFileBinaryCluster
    {
        public int StartAddress;
        public byte[] Binary;

        public TiFileBinaryCluster(FileStream fileStream, int clusterStartAddress, int clusterLength)
        {
            this.Binary = GetTiFileBinaryClusterData.GetClusterBinaryFromFileStream(fileStream, clusterStartAddress, clusterLength);
        }
    }
}
