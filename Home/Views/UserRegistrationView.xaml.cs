/*
 * Modal registration window that returns OK when the validate button is clicked, and Cancel after
 * the cancel button or any other close.
 */
using System.Windows;
using System.Xml.Serialization;

namespace Home.Views
{
    /// <summary>
    /// Interaction logic for UserRegistrationView.xaml
    /// </summary>
    public partial class UserRegistrationView : Window
    {
        /// <summary>
        /// Stays Cancel unless btnValid_Click runs, which also covers closing from the title bar.
        /// </summary>
        private MessageBoxResult returnResult = MessageBoxResult.Cancel;

        public UserRegistrationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Blocks until the window closes, then returns the stored result.
        /// </summary>
        public new MessageBoxResult ShowDialog()
        {
            base.ShowDialog();
            return returnResult;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.btnCancel.Focus();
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
