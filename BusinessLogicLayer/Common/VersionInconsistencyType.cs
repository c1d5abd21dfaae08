namespace BusinessLogicLayer.Common
{
    /// <summary>
    /// Résultat de la comparaison des versions (numéro et date) de deux fichiers de données.
    /// </summary>
    public enum VersionInconsistencyType
    {
        NO_INCONSISTENCY,
        NUMBER_KO_DATE_KO,
        NUMBER_KO_DATE_OK,
        NUMBER_OK_DATE_KO
    }
}
