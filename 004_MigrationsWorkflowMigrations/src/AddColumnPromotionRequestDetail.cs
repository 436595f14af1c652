/*
 * Schema migration for the WorkflowContext database that adds three nullable currency-related
 * columns to WF_PromotionRequestDetail in Up and removes them again in Down, so the table returns
 * to its prior shape when rolled back.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260330123616_AddColumnPromotionRequestDetail")]
    public partial class AddColumnPromotionRequestDetail : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Mapped as byte to tinyint, so stored codes must fit 0 to 255; nullable lets existing
            // rows keep NULL without a default.
            migrationBuilder.AddColumn<byte>(
                name: "CurrencyCode",
                table: "WF_PromotionRequestDetail",
                type: "tinyint",
                nullable: true);

            // decimal(12,3) keeps 12 digits with 3 after the point, so the largest value is
            // 999999999.999.
            migrationBuilder.AddColumn<decimal>(
                name: "NewAmountCurrency",
                table: "WF_PromotionRequestDetail",
                type: "decimal(12,3)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "OldAmountCurrency",
                table: "WF_PromotionRequestDetail",
                type: "decimal(12,3)",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards any values written since Up ran.
            migrationBuilder.DropColumn(
                name: "CurrencyCode",
                table: "WF_PromotionRequestDetail");

            migrationBuilder.DropColumn(
                name: "NewAmountCurrency",
                table: "WF_PromotionRequestDetail");

            migrationBuilder.DropColumn(
                name: "OldAmountCurrency",
                table: "WF_PromotionRequestDetail");
        }
    }
}
