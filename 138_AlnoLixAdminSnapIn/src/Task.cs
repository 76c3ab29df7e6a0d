namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// One task link of a ctlTaskView: its name, description and the tag the click hands back.
    /// </summary>
    public class Task
    {
        public Task(string name, string description, object tag)
        {
            Name = name;
            Description = description;
            Tag = tag;
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public object Tag { get; private set; }
    }
}
