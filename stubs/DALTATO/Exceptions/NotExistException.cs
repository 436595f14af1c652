// Stands in for the maker's DALTATO "record not found" exception: the SST one under the DALTATO
// name, so the API answers it alike (404).
namespace DALTATO.Exceptions
{
    public class NotExistException : SST.Exceptions.NotExistException
    {
        public NotExistException(string message) : base(message)
        {
        }
    }
}
