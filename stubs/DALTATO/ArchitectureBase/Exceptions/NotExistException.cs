// Stands in for DALTATO's "record not found" exception: the same as SST's, which the API answers
// with 404.
namespace DALTATO.ArchitectureBase.Exceptions
{
    public class NotExistException : SST.Exceptions.NotExistException
    {
        public NotExistException(string message) : base(message)
        {
        }
    }
}
