// Stands in for the maker's authorization filter (SharedKernel.Global.Filters), which asks the
// sign-in/authorization server whether the caller may run the action. That server can't be had
// here, so this plain stand-in lets every call run.
using Microsoft.AspNetCore.Mvc.Filters;

namespace SharedKernel.Global.Filters
{
    public class SSTAuthorizationAction : ActionFilterAttribute
    {
    }
}
