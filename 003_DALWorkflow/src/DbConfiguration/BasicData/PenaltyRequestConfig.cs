/*
 * Maps PenaltyRequest to dbo.WF_PenaltyRequest keyed by PenaltyRequestCode and wires its
 * references: eight many-to-one links, to two approval statuses, a penalties list entry, the
 * employee, three users and a track, each through its own foreign key column, plus one collection
 * of signature rows.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class PenaltyRequestConfig : IEntityTypeConfiguration<PenaltyRequest>
    {
        public void Configure(EntityTypeBuilder<PenaltyRequest> builder)
        {
            builder.HasKey(e => e.PenaltyRequestCode);

            builder.ToTable("WF_PenaltyRequest", "dbo");

            // WithMany() takes no argument here and in the seven lines below, so the referenced
            // side keeps no collection of penalty requests; only the foreign key columns on this
            // table carry the link.
            builder.HasOne(e => e.DepartmentApprovalStatusNavigation).WithMany().HasForeignKey(e => e.DepartmentApproval);
            builder.HasOne(e => e.HRApprovalStatusNavigation).WithMany().HasForeignKey(e => e.HRApproval);
            builder.HasOne(e => e.PenaltiesListNavigation).WithMany().HasForeignKey(e => e.PenaltyCode);
            builder.HasOne(e => e.EmployeesCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeCode);
            builder.HasOne(e => e.HRApprovalUserNavigation).WithMany().HasForeignKey(e => e.HRApprovalUser);
            builder.HasOne(e => e.TrackCodeNavigation).WithMany().HasForeignKey(e => e.TrackCode);
            builder.HasOne(e => e.CreatorUserNavigation).WithMany().HasForeignKey(e => e.CreatorUser);
            builder.HasOne(e => e.ModifierUserNavigation).WithMany().HasForeignKey(e => e.ModifierUser);
            // Signature rows hold PenaltyRequestCode as their foreign key and have no navigation
            // back to the request.
            builder.HasMany(e => e.WFPenaltyRequestSignature).WithOne().HasForeignKey(p => p.PenaltyRequestCode);
        }
    }
}
