using System.IO;

namespace ConstantLayer
{
    /// <summary>
    /// Constant texts shared by the encryption and logic layers: keys, messages and file names.
    /// </summary>
    public static class Strgs
    {
        #region Keys

        /// <summary>
        /// Starting key of KeyMaterial: none, so KeyValue() refuses until a caller sets its own.
        /// </summary>
        public const string Key = "";

        /// <summary>
        /// Padding used by Encryption to build the 32 characters of the key.
        /// </summary>
        public const string Str1 = "k";
        public const string Str2 = "~";

        /// <summary>
        /// Constant key of the FTP password stored in the general parameters.
        /// </summary>
        public const string Str5 = "Hw6$eJ1%zC9&uL3*";

        /// <summary>
        /// Constant key of the text fields of the users blacklist.
        /// </summary>
        public const string Str6 = "Pm5^aY7!dG2#sX8@";

        /// <summary>
        /// Values XORed in turn with the bytes of a text by KeyMaterial.Scramble.
        /// </summary>
        public static readonly byte[] Tbverbyt = { 23, 91, 7, 64, 115, 38, 82, 11, 99, 54, 120, 3, 71, 46, 88, 29 };

        #endregion

        #region Messages

        public const string Str101 = "La clé de chiffrement est vide.";

        #endregion

        #region Paths and file names

        /// <summary>
        /// Separator between folder names.
        /// </summary>
        public static readonly string Str702 = Path.DirectorySeparatorChar.ToString();

        public const string Str18000 = "GeneralParameters.xml";
        public const string Str18001 = "UserInfos.xml";
        public const string Str18002 = "BetaTesterInfos.xml";
        public const string Str18003 = "UsersBlackList.xml";
        public const string Str18005 = "PasswordsData.xml";
        public const string Str18006 = "PasswordsData.bak";
        public const string Str18007 = "PasswordsData.tmp";

        #endregion
    }
}
