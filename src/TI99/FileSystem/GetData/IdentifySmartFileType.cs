/*
 * Passes raw file bytes to BasicParsing.ParseBasic and returns its result, possibly null.
 */
using Web99.TI99.FileTypes;

namespace Web99.TI99.FileSystem.GetData
{
    public static class IdentifySmartFileType
    {
        public static FileTypeBase GetFileType(byte[] binary)
        {
            return BasicParsing.ParseBasic(binary);
        }
    }
}
