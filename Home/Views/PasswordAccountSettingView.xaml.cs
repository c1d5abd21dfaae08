/*
 * Modal confirmation window that reports OK only when the validate button is clicked, and Cancel
 * on any other close.
 */
using System.Windows;

namespace Home.Views
{
    /// <summary>
    /// Interaction logic for PasswordAccountSettingView.xaml
    /// </summary>
    public partial class PasswordAccountSettingView : Window
    {
        private MessageBoxResult returnResult = MessageBoxResult.Cancel;

        public PasswordAccountSettingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides Window.ShowDialog with new, so a caller holding this view through a Window
        /// reference gets the base bool? result instead.
        /// </summary>
        public new MessageBoxResult ShowDialog()
        {
            base.ShowDialog();
            return returnResult;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            btnCancel.Focus();
        }

        private void btnValid_Click(object sender, RoutedEventArgs e)
        {
            this.returnResult = MessageBoxResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
