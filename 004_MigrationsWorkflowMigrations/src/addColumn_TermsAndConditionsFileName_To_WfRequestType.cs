/*
 * Schema migration tied to WorkflowContext. Up adds two nullable nvarchar(max) text columns,
 * TermsAndConditionsFileNameAr and TermsAndConditionsFileNameEn, to WF_RequestType, and Down drops
 * the same two columns so the change can be rolled back.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    /// <summary>
    /// Migration to add TermsAndConditionsFileName columns to WF_RequestType table.
    /// </summary>
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260329133551_addColumn_TermsAndConditionsFileName_To_WfRequestType")]
    public partial class addColumn_TermsAndConditionsFileName_To_WfRequestType : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, every existing row gets NULL in it, so no default
            // value is needed.
            migrationBuilder.AddColumn<string>(
                name: "TermsAndConditionsFileNameAr",
                table: "WF_RequestType",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "TermsAndConditionsFileNameEn",
                table: "WF_RequestType",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up by dropping both columns, so any values stored in them are lost on rollback.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "TermsAndConditionsFileNameAr",
                table: "WF_RequestType");

            migrationBuilder.DropColumn(
                name: "TermsAndConditionsFileNameEn",
                table: "WF_RequestType");
        }
    }
}
