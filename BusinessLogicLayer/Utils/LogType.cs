namespace BusinessLogicLayer.Utils
{
    /// <summary>
    /// Niveau d'un message du journal. INFO et ERROR sont Info et Error sous l'autre écriture.
    /// </summary>
    public enum LogType
    {
        Info,
        INFO = Info,
        Warning,
        Error,
        ERROR = Error,
        Fatal
    }
}
