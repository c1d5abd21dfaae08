using System;
using System.Windows.Controls;
using System.Globalization;

namespace Home.Utils {
    /// <summary>
    /// Checks that typed text parses as an integer in the closed range from Min to Max, inclusive
    /// of both ends.
    /// </summary>
    public class IntRangeRule : ValidationRule {
        public int Min { get; set; }
        public int Max { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            // Null or empty input keeps this 0, so it passes only when Min is 0 or less and Max is
            // 0 or more. With Min 1 and Max 10, an empty field gets the range message.
            int i = 0;
            try {
                //On teste si la chaine n'est pas vide, pour éviter l'affichage de message d'erreur
                //sitout, pour ceux qui n'auraient pas défini de valeurs (null or empty string).
                if(value != null && ((string)value).Length > 0) {
                    i = Int32.Parse((String)value);
                }
            }
            catch(Exception) {
                // A non-string value, non-numeric text and a number beyond the Int32 range all end
                // up here.
                return new ValidationResult(false, "Caractère(s) interdit(s)");
            }
            if(i < Min || i > Max) {
                return new ValidationResult(false, "Entrez une valeur entre : " + Min + " et " + Max + ".");
            }
            else {
                return new ValidationResult(true, null);
            }
        }
    }
}
