/*
 * An Entity Framework Core migration for WorkflowContext whose steps contain no operations, so
 * applying it changes no schema and only records it as applied.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20220727130322_updateTargetAchievementStatus")]
    public partial class updateTargetAchievementStatus : Migration
    {
        /// <summary>
        /// Emits no operations when migrating forward.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Emits nothing on rollback, so reverting undoes nothing.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
