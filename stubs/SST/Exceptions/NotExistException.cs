// Stands in for the maker's not-found exception (SST.Exceptions): the record asked for does not
// exist.
using System;

namespace SST.Exceptions
{
    public class NotExistException : Exception
    {
        public NotExistException(string message) : base(message)
        {
        }
    }
}
