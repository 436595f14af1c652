// Stands in for the maker's rule-violation exception (SST.Exceptions): a check failed, and the
// message tells the user which.
using System;

namespace SST.Exceptions
{
    public class CustomException : Exception
    {
        public CustomException(string message) : base(message)
        {
        }
    }
}
