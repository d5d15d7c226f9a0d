using System;

namespace Web99.TI99.FileSystem
{
    /// <summary>
    /// This Class provides Definition for the different Types that might be in use on the TI99.4a
    /// 
    /// </summary>
    public class Types
    {
        #region Disk Types
        /// <summary>
        /// Enumeration of Supported TI99.4a DataTypes
        /// </summary>
        public enum DataTypes
        {
            Display = 0,
            Internal = 1
        }
        /// <summary>
        /// Enumeration of Supported TI99.4a DiskImage Formats
        /// </summary>
        public enum DensityType
        {
            /// <summary>
            /// This expression evaluates to -1.
            /// </summary>
            Single = ((0) - 1),
            Double = 2,
            High = 3,
            Ultra = 4
        }

        #endregion
        #region File Types

        /// <summary>
        /// Enumeration of Supported TI99.4a FileTypes
        /// </summary>
        public enum FileTypes
        {
            DataFile = 0,
            ProgramFile = 1
        }
        /// <summary>
        /// Enumeration of Supported TI99.4 RecordTypes
        /// </summary>
        public enum RecordTypes
        {
            Fixed = 0,
            Variable = 1
        }
        #endregion

    }
}
