/*
 * Exception for disk errors, with constructors for no message, a message, or a message with an
 * inner exception.
 */
using System;

namespace Web99.TI99.FileSystem.Exceptions
{
    public class DiskExceptions : Exception
    {
        public DiskExceptions()
        {
        }

        public DiskExceptions(string message)
            : base(message)
        {
        }

        public DiskExceptions(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
