/*
 * Converts paging requests, request searches and overtime final signatures between the layers'
 * types. A signature's time is a nullable TimeSpan on the entity and an "hh:mm:ss" string on the
 * DTO, and it is converted in each direction.
 */
using AutoMapper;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using System;

namespace BLL.Workflow.Mapping
{
    /// <summary>
    /// The maps of the overtime final signatures, and of a request search into the repositories'
    /// search model (its SST page request into the DALTATO one).
    /// </summary>
    public class OverTimeFinalSignaturesProfile : Profile
    {
        public OverTimeFinalSignaturesProfile()
        {
            // The two paging libraries name the sort members differently. Descending becomes DESC,
            // and every other direction becomes ASC.
            CreateMap<SST.ExtensionMethods.Paging.PagingRequest, DALTATO.ExtensionMethods.Paging.PagingRequest>()
                .ForMember(d => d.SortColumn, o => o.MapFrom(s => s.SortBy))
                .ForMember(d => d.SortDirection, o => o.MapFrom(s => s.SortDirection == SST.ExtensionMethods.Paging.SortDirection.Descending
                    ? DALTATO.ExtensionMethods.Paging.SortDirection.DESC : DALTATO.ExtensionMethods.Paging.SortDirection.ASC));
            // These two members keep their defaults instead of being taken from the search DTO.
            CreateMap<RequestSearchDto, RequestSearchModel>()
                .ForMember(d => d.SrcOvertimeEffectCode, o => o.Ignore())
                .ForMember(d => d.SrchDivisionList, o => o.Ignore());
            CreateMap<OverTimeRequestFinalSignature, OverTimeRequestFinalSignatureDto>()
                .ForMember(d => d.SignatureTime, o => o.MapFrom(s => s.SignatureTime.HasValue ? s.SignatureTime.Value.ToString(@"hh\:mm\:ss") : null));
            // A null id becomes 0. A null or empty time string gives a null TimeSpan, and any
            // other string goes through TimeSpan.Parse, so "08:30:00" becomes 8 h 30 min and
            // unreadable text throws.
            CreateMap<OverTimeRequestFinalSignatureDto, OverTimeRequestFinalSignature>()
                .ForMember(d => d.OverTimeRequestFinalSignatureId, o => o.MapFrom(s => s.OverTimeRequestFinalSignatureId ?? 0))
                .ForMember(d => d.SignatureTime, o => o.MapFrom(s => string.IsNullOrEmpty(s.SignatureTime) ? (TimeSpan?)null : TimeSpan.Parse(s.SignatureTime)));
            CreateMap<OverTimeRequestCalculateEmpOvertimeModel, OverTimeRequestCalculateEmpOvertimeView>();
        }
    }
}
