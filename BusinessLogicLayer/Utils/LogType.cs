namespace BusinessLogicLayer.Utils
{
    /// <summary>
    /// Niveau d'un message du journal.
    /// </summary>
    public enum LogType
    {
        Info,
        Warning,
        Error,
        Fatal
    }
}
