using System;

namespace BusinessLogicLayer.Common
{
    /// <summary>
    /// Le fichier de données distant a été modifié depuis son dernier chargement.
    /// </summary>
    public class ConflictRemotePasswordDataFileChangedException : Exception
    {
        public ConflictRemotePasswordDataFileChangedException(string message)
            : base(message)
        {
        }
    }
}
