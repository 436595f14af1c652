// Stands in for the maker's exception-to-response helper (SharedKernel.Global.Exceptions): a
// missing record answers 404, a broken rule 400, anything else 500, each with the message.
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using SST.Exceptions;
using System;
using System.Threading.Tasks;

namespace SharedKernel.Global.Exceptions
{
    public static class SSTException
    {
        public static Task<IActionResult> GetException(Exception exception)
        {
            int statusCode = exception is NotExistException ? StatusCodes.Status404NotFound
                : exception is CustomException ? StatusCodes.Status400BadRequest
                : StatusCodes.Status500InternalServerError;
            IActionResult result = new ObjectResult(new { exception.Message }) { StatusCode = statusCode };
            return Task.FromResult(result);
        }
    }
}
