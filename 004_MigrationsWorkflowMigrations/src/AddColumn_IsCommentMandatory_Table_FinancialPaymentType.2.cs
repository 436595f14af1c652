using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.Workflow.Migrations
{
    public partial class AddColumn_IsCommentMandatory_Table_FinancialPaymentType : Migration
    {
    }
}
