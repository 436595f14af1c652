namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of a training course request: the numbered list of courses (HTML).
    /// </summary>
    public class TrainingCourseRequestFields : RequestFields
    {
        public string CourseNameEn { get; set; }
        public string CourseNameAr { get; set; }
    }
}
