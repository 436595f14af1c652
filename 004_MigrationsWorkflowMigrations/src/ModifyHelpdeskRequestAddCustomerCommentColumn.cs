/*
 * Adds a nullable CustomerComment column to WF_HelpdeskRequests for the workflow context, then
 * runs a SQL script from SystemMenuQuery.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260329095536_ModifyHelpdeskRequestAddCustomerCommentColumn")]
    public partial class ModifyHelpdeskRequestAddCustomerCommentColumn : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no default value.
            migrationBuilder.AddColumn<string>("CustomerComment", "WF_HelpdeskRequests", type: "nvarchar(500)", maxLength: 500, nullable: true);
            // Runs after the column is added, within the same Up step.
            migrationBuilder.Sql(SystemMenuQuery.InsertQueryHelpdeskRequestCustomPrivilege());
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only the column is dropped; the script run in Up has no counterpart here.
            migrationBuilder.DropColumn("CustomerComment", "WF_HelpdeskRequests");
        }
    }
}
