namespace Home.Views {
    using BusinessLogicLayer;
    using Common;
    using System.Windows;

    /// <summary>
    /// Interaction logic for PasswordParametersSettingView.xaml
    /// </summary>
    public partial class PasswordParametersSettingView : Window {

        #region Atributes

        public enum TabItemType {
            GENERAL,
            FTP
        }

        /// <summary>
        /// Stays Cancel unless Valider is clicked, so closing with Annuler or the title-bar close
        /// button reports Cancel.
        /// </summary>
        private MessageBoxResult returnResult = MessageBoxResult.Cancel;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="initialTabItemSelected">onglet sélectionné à l'ouverture</param>
        public PasswordParametersSettingView(PasswordParametersSettingView.TabItemType initialTabItemSelected) {
            this.InitializeComponent();
            // Both flags are assigned so that exactly one tab is selected for either enum value.
            this.tabItGeneral.IsSelected = initialTabItemSelected == TabItemType.GENERAL;
            this.tabItFtp.IsSelected = initialTabItemSelected == TabItemType.FTP;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Affiche la fenetre puis retourne le résultat
        /// </summary>
        /// <returns>OK si validé, Cancel sinon</returns>
        public new MessageBoxResult ShowDialog() {
            // The bool? from the base dialog is ignored. Calling ShowDialog through a Window
            // reference reaches the base method and skips this result.
            base.ShowDialog();
            return this.returnResult;
        }
        #endregion

        #region Private event methods

        /// <summary>
        /// Lorsque la nouvelle fenetre est chargé (et juste avant qu'elle apparait)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // A keyboard activation right after opening hits Annuler rather than Valider.
            this.btnCancel.Focus();
        }

        /// <summary>
        /// Lorsque l'on clique sur le bouton de validation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnValid_Click(object sender, RoutedEventArgs e) {
            // This must be set before Close, because ShowDialog returns as soon as the window
            // closes and reads this field.
            this.returnResult = MessageBoxResult.OK;
            this.Close();
        }

        /// <summary>
        /// Lorsque l'on clique sur le bouton d'annulation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }
        #endregion

    }
}
