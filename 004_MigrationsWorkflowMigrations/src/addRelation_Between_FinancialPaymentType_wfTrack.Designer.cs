namespace Migrations.Workflow.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DAL.Workflow.ApplicationContext.WorkflowContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20260406133036_addRelation_ Between_FinancialPaymentType_wfTrack")]
    public partial class addRelation_Between_FinancialPaymentType_wfTrack : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "TrackId",
                table: "WF_FinancialPaymentType",
                type: "int",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_WF_FinancialPaymentType_TrackId",
                table: "WF_FinancialPaymentType",
                column: "TrackId");

            migrationBuilder.AddForeignKey(
                name: "FK_WF_FinancialPaymentType_WF_Track_TrackId",
                table: "WF_FinancialPaymentType",
                column: "TrackId",
                principalTable: "WF_Track",
                principalColumn: "TrackId",
                onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.SetNull);
        }

        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_WF_FinancialPaymentType_WF_Track_TrackId",
                table: "WF_FinancialPaymentType");

            migrationBuilder.DropIndex(
                name: "IX_WF_FinancialPaymentType_TrackId",
                table: "WF_FinancialPaymentType");

            migrationBuilder.DropColumn(
                name: "TrackId",
                table: "WF_FinancialPaymentType");
        }
    }
}
