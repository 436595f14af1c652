/*
 * An Entity Framework Core migration for the workflow context that adds a required boolean
 * IsCommentMandatory column to WF_FinancialPaymentType, and drops it on rollback.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Migrations.Workflow;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(DAL.Workflow.ApplicationContext.WorkflowContext))]
    [Migration("20260405093126_AddColumn_IsCommentMandatory_Table_FinancialPaymentType")]
    public partial class AddColumn_IsCommentMandatory_Table_FinancialPaymentType : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of false fills every existing row;
            // without it, adding the column to a populated table would fail.
            migrationBuilder.AddColumn<bool>(
                name: "IsCommentMandatory",
                table: "WF_FinancialPaymentType",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every value stored in the column.
            migrationBuilder.DropColumn(
                name: "IsCommentMandatory",
                table: "WF_FinancialPaymentType");
        }
    }
}
