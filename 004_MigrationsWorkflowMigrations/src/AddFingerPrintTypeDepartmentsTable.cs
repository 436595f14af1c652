using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Workflow.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260408072409_AddFingerPrintTypeDepartmentsTable")]
    public partial class AddFingerPrintTypeDepartmentsTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            CreateFingerPrintTypeDepartments(migrationBuilder);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "FingerPrintTypeDepartments", schema: "dbo");
        }

        /// <summary>
        /// The departments a finger print type is tied to: one row per type and department, removed
        /// with its type.
        /// </summary>
        internal static void CreateFingerPrintTypeDepartments(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "FingerPrintTypeDepartments",
                schema: "dbo",
                columns: table => new
                {
                    FingerPrintTypeCode = table.Column<int>(type: "int", nullable: false),
                    DepartmentCode = table.Column<string>(type: "nvarchar(450)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_FingerPrintTypeDepartments", x => new { x.FingerPrintTypeCode, x.DepartmentCode });
                    table.ForeignKey(
                        name: "FK_FingerPrintTypeDepartments_FingerPrintTypes_FingerPrintTypeCode",
                        column: x => x.FingerPrintTypeCode,
                        principalSchema: "dbo",
                        principalTable: "FingerPrintTypes",
                        principalColumn: "FingerPrintTypeCode",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
