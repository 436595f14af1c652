/*
 * Adds two nullable tinyint columns to WF_PromotionRequest, indexes GeneralTypeCode and links it
 * by foreign key to GeneralTypes; Down undoes these steps in reverse order.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
  [DbContext(typeof(WorkflowContext))]
  [Migration("20260329101303_addGeneralTypeToPromotion")]
  public partial class addGeneralTypeToPromotion : Migration
  {
    protected override void Up(MigrationBuilder migrationBuilder)
    {
      // Being nullable, existing rows need no value, and a byte code ranges from 0 to 255.
      migrationBuilder.AddColumn<byte>(name: "GeneralTypeCode", table: "WF_PromotionRequest", type: "tinyint", nullable: true);

      // OldGeneralTypeCode gets no index or foreign key, so it may hold codes absent from
      // GeneralTypes.
      migrationBuilder.AddColumn<byte>(name: "OldGeneralTypeCode", table: "WF_PromotionRequest", type: "tinyint", nullable: true);

      migrationBuilder.CreateIndex(name: "IX_WF_PromotionRequest_GeneralTypeCode", table: "WF_PromotionRequest", column: "GeneralTypeCode");

      // Restrict blocks deleting a GeneralTypes row while any request references its code.
      migrationBuilder.AddForeignKey(name: "FK_WF_PromotionRequest_GeneralTypes", table: "WF_PromotionRequest", column: "GeneralTypeCode", principalTable: "GeneralTypes", principalColumn: "GeneralTypeCode", onDelete: ReferentialAction.Restrict);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
      // The key and index are dropped before the column they depend on.
      migrationBuilder.DropForeignKey(name: "FK_WF_PromotionRequest_GeneralTypes", table: "WF_PromotionRequest");

      migrationBuilder.DropIndex(name: "IX_WF_PromotionRequest_GeneralTypeCode", table: "WF_PromotionRequest");

      migrationBuilder.DropColumn(name: "GeneralTypeCode", table: "WF_PromotionRequest");

      migrationBuilder.DropColumn(name: "OldGeneralTypeCode", table: "WF_PromotionRequest");
    }
  }
}
