using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260405093126_AddColumn_IsCommentMandatory_Table_FinancialPaymentType")]
    public partial class AddColumn_IsCommentMandatory_Table_FinancialPaymentType : Migration
    {
    }
}
