/*
 * Holds a version number and a timestamp as plain get/set properties; a new instance has 0 and
 * DateTime.MinValue until the caller sets them.
 */
using System;

namespace BusinessEntities.PasswordEntities
{
    public class DataVersionEntity
    {
        private int _versionNumber;
        private DateTime _versionDateTime;

        public DataVersionEntity() { }

        public int VersionNumber
        {
            get { return _versionNumber; }
            set { _versionNumber = value; }
        }
        public DateTime VersionDateTime
        {
            get { return _versionDateTime; }
            set { _versionDateTime = value; }
        }
    }
}
