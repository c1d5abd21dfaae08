namespace BusinessLogicLayer.Utils
{
    /// <summary>
    /// Partie de l'application qui écrit dans le journal (nom du logger).
    /// </summary>
    public enum LogModule
    {
        Application,
        Transverse,
        PASSWORDSLIST,
        AUTO_UPDATE
    }
}
