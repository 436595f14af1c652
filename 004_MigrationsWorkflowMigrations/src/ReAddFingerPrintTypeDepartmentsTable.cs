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

    }
}
