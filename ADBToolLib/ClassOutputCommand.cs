namespace ADBToolLib
{
    /// <summary>
    /// Output of a command: standard output and standard error, "" rather than null.
    /// </summary>
    public class ClassOutputCommand
    {
        public string StandardOutput { get; internal set; }

        public string StandardError { get; internal set; }

        public ClassOutputCommand(string _StandardOutput = "", string _StandardError = "")
        {
            StandardOutput = _StandardOutput ?? "";
            StandardError = _StandardError ?? "";
        }
    }
}
