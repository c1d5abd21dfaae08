using BusinessEntities.PasswordEntities;

namespace BusinessLogicLayer.Common
{
    /// <summary>
    /// Le fichier de données distant a été modifié depuis son dernier chargement. Il porte les deux
    /// versions, pour que l'utilisateur choisisse le fichier à garder comme pour une incohérence.
    /// </summary>
    public class ConflictRemotePasswordDataFileChangedException : InconsistencyPasswordDataFileException
    {
        public ConflictRemotePasswordDataFileChangedException(string message, DataVersionEntity localVersion, DataVersionEntity remoteVersion)
            : base(message, VersionInconsistencyType.NO_INCONSISTENCY, localVersion, remoteVersion)
        {
        }
    }
}
