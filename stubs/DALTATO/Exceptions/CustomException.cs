// Stands in for the maker's DALTATO rule-violation exception: a check failed, and the message tells
// the user which. It is the SST one under the DALTATO name, so the API answers it alike (400).
namespace DALTATO.Exceptions
{
    public class CustomException : SST.Exceptions.CustomException
    {
        public CustomException(string message) : base(message)
        {
        }
    }
}
