/*
 * Exception for a disk name outside its expected format; like the base Exception, it can carry a
 * message and an inner exception.
 */
using System;

namespace Web99.TI99.FileSystem.Exceptions
{
    public class DiskNameOutOfSpecificationException : Exception
    {
        public DiskNameOutOfSpecificationException()
        {
        }

        public DiskNameOutOfSpecificationException(string message)
            : base(message)
        {
        }
        public DiskNameOutOfSpecificationException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
