using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260408111006_RemoveFingerPrintTypeDepartmentsTable")]
    public partial class RemoveFingerPrintTypeDepartmentsTable : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "FingerPrintTypeDepartments", schema: "dbo");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            AddFingerPrintTypeDepartmentsTable.CreateFingerPrintTypeDepartments(migrationBuilder);
        }
    }
}
