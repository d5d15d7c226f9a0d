/*
 * Names three seed values, each fitting in sixteen bits, for a CRC register.
 */
namespace Web99.TI99.RS232
{
    public enum InitialCrcValue
    {
        Zeros = 0,
        NonZero1 = 0xFFFF,
        NonZero2 = 0x1D0F,
    }
}
