namespace SureCheck.Models
{
    /// <summary>
    /// The wanted state of a monitoring task.
    /// </summary>
    public class TaskData
    {
        public bool Enabled { get; set; }
    }
}
