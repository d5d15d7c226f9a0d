/*
 * Nests the enums that classify disk density and a file's kind, data encoding and record layout;
 * each member has an explicit numeric value.
 */
namespace Web99.TI99.FileSystem.Entities.Definitions
{
    public class Types
    {
        public enum DensityType
        {
            Single = -1,
            Double = 2,
            High = 3,
            Ultra = 4
        }

        public enum FileTypes
        {
            DataFile = 0,
            ProgramFile = 1
        }

        public enum DataTypes
        {
            Display = 0,
            Internal = 1
        }

        public enum RecordTypes
        {
            Fixed = 0,
            Variable = 1
        }
    }
}
