/*
 * Update window whose install button only closes it; InstallUpdateSuccess is a plain property that
 * callers can set and read.
 */
using System.Windows;


namespace Home.Views
{
    /// <summary>
    /// AppUpdateView.xaml の相互作用ロジック
    /// </summary>
    public partial class AppUpdateView : Window
    {
        public bool InstallUpdateSuccess {
            get;
            set;
        }

        public AppUpdateView()
        {
            this.InitializeComponent();
        }

        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
