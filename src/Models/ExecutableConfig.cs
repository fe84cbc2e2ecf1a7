namespace DashBoardEvent.Models
{
    /// <summary>
    /// A program that the launcher starts at start-up when enabled.
    /// </summary>
    public sealed class ExecutableConfig
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public bool Enabled { get; set; }
    }
}
