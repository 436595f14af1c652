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
    }
}
