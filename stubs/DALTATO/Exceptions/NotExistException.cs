// Stands in for DALTATO's "record not found" exception under DALTATO.Exceptions: the same as SST's,
// which the API answers with 404.
namespace DALTATO.Exceptions
{
    public class NotExistException : SST.Exceptions.NotExistException
    {
        public NotExistException(string message) : base(message)
        {
        }
    }
}
