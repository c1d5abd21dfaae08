namespace BusinessLogicLayer.Common
{
    /// <summary>
    /// Etat d'une connexion au serveur FTP. Les callers lisent le même état sous plusieurs noms :
    /// chaque alias a la valeur de l'état qu'il désigne.
    /// </summary>
    public enum ConnectionState
    {
        NO_INITIALIZED,
        INIT = NO_INITIALIZED,
        CONNECT_SUCCESS,
        CONNECTION_OK = CONNECT_SUCCESS,
        CONNECTED = CONNECT_SUCCESS,
        CONNECTION_OK_BUT_FILE_NOEXISTS,
        NO_EXIST_REMOTE_PASSWORD_DATAFILE = CONNECTION_OK_BUT_FILE_NOEXISTS,
        SERVER_UNAVAILABLE,
        SERVER_CONNECT_FAIL,
        CONNECTION_FAILED = SERVER_CONNECT_FAIL,
        AUTHENTICATE_FAIL,
        UNKNOWN_CONNECT_STATUS
    }
}
