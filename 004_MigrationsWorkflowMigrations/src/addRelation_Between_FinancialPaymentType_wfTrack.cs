using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    [DbContext(typeof(WorkflowContext))]
    [Migration("20260406133036_addRelation_ Between_FinancialPaymentType_wfTrack")]
    public partial class addRelation_Between_FinancialPaymentType_wfTrack : Migration
    {
    }
}
