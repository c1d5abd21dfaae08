namespace BusinessLogicLayer.Common
{
    /// <summary>
    /// Etat d'une connexion au serveur FTP.
    /// </summary>
    public enum ConnectionState
    {
        NO_INITIALIZED,
        CONNECTED,
        NO_EXIST_REMOTE_PASSWORD_DATAFILE,
        SERVER_UNAVAILABLE,
        CONNECTION_FAILED,
        AUTHENTICATE_FAIL,
        UNKNOWN_CONNECT_STATUS
    }
}
