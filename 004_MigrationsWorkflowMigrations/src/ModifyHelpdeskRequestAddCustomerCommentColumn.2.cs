using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DAL.Workflow.ApplicationContext;

#nullable disable

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260329095536_ModifyHelpdeskRequestAddCustomerCommentColumn")]
    public partial class ModifyHelpdeskRequestAddCustomerCommentColumn : Migration
    {
       
    }
}
