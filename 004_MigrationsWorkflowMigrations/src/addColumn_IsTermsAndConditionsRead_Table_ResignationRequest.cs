/*
 * An Entity Framework Core migration for the workflow context that adds a required boolean flag to
 * resignation requests in Up and removes it in Down.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260330122926_addColumn_IsTermsAndConditionsRead_Table_ResignationRequest")]
    public partial class addColumn_IsTermsAndConditionsRead_Table_ResignationRequest : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false is needed because the column is non-nullable, so rows that
            // already exist get false when it is added.
            migrationBuilder.AddColumn<bool>(
                name: "IsTermsAndConditionsRead",
                table: "WF_ResignationRequest",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so running Up again resets every row
            // to false.
            migrationBuilder.DropColumn(
                name: "IsTermsAndConditionsRead",
                table: "WF_ResignationRequest");
        }
    }
}
