using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260408111937_ReAddFingerPrintTypeDepartmentsTable")]

    public partial class ReAddFingerPrintTypeDepartmentsTable : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            AddFingerPrintTypeDepartmentsTable.CreateFingerPrintTypeDepartments(migrationBuilder);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "FingerPrintTypeDepartments", schema: "dbo");
        }
    }
}
