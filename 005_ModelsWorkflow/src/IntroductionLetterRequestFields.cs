namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of an introduction letter request: the letter type and authority.
    /// </summary>
    public class IntroductionLetterRequestFields : RequestFields
    {
        public string LetterTypeName { get; set; }
        public string LetterTypeNameAr { get; set; }
        public string LetterAuthorityName { get; set; }
        public string LetterAuthorityNameAr { get; set; }
    }
}
