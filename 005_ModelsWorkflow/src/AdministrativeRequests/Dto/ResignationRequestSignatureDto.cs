namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A signature of a resignation request: the signer, the step and the signer's decision.
    /// </summary>
    public class ResignationRequestSignatureDto
    {
        public int ResignationRequestSignatureCode { get; set; }
        public int UserCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
    }
}
