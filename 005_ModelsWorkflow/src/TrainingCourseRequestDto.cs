namespace Models.Workflow
{
    /// <summary>
    /// A course that a training request asks for.
    /// </summary>
    public class TrainingCourseRequestDto
    {
        public int MasterRequestCode { get; set; }
        public int CourseCode { get; set; }
        public LookupNamesDto CourseNavigation { get; set; }
    }
}
