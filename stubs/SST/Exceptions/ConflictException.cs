// Stands in for SST's exception for a change that conflicts with the record's state (e.g. deleting
// a request that has been acted on): a rule the code checks, which the API answers with 400.
namespace SST.Exceptions
{
    public class ConflictException : CustomException
    {
        public ConflictException(string message) : base(message)
        {
        }
    }
}
