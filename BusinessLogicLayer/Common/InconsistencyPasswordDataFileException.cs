/*
 * Carries, besides its message, how the local and remote data file versions disagree and both
 * versions, so a handler can show them and let the user keep one file. The three values are set
 * once by the constructor and read back through get-only properties.
 */
using System;
using BusinessEntities.PasswordEntities;

namespace BusinessLogicLayer.Common
{
    /// <summary>
    /// Les versions des fichiers de données local et distant sont incohérentes.
    /// </summary>
    public class InconsistencyPasswordDataFileException : Exception
    {
        /// <summary>
        /// ConflictRemotePasswordDataFileChangedException always passes NO_INCONSISTENCY here, so
        /// this value alone doesn't tell a remote change from matching versions.
        /// </summary>
        private VersionInconsistencyType _inconsistencyType;
        private DataVersionEntity _localVersion;
        private DataVersionEntity _remoteVersion;

        public InconsistencyPasswordDataFileException(string message, VersionInconsistencyType inconsistencyType, DataVersionEntity localVersion, DataVersionEntity remoteVersion)
            : base(message)
        {
            _inconsistencyType = inconsistencyType;
            _localVersion = localVersion;
            _remoteVersion = remoteVersion;
        }

        public VersionInconsistencyType InconsistencyType
        {
            get { return _inconsistencyType; }
        }
        public DataVersionEntity LocalVersion
        {
            get { return _localVersion; }
        }
        public DataVersionEntity RemoteVersion
        {
            get { return _remoteVersion; }
        }
    }
}
