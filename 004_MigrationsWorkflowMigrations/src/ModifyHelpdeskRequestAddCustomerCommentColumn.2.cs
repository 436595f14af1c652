using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DAL.Workflow.ApplicationContext;

#nullable disable

namespace Migrations.Workflow.Migrations
{
    public partial class ModifyHelpdeskRequestAddCustomerCommentColumn : Migration
    {
       
    }
}
