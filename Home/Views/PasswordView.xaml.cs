/*
 * Code-behind for a WPF password view that connects control events to the PasswordViewModel held
 * in DataContext. On load it focuses the user name box, and its two expanders behave as a pair
 * where only one is open at a time. The password text is copied into the view model, and grid
 * columns re-fit whenever a bound value reaches the list. Links open through the system shell, and
 * clicking a letter moves the list to entries for that letter. Failures in these paths show a
 * MyMessageBox dialog instead of leaving the event handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Navigation;
using System.Windows.Input;
using System.Diagnostics;
using Home.ViewModels;
using Home.DialogBox;

namespace Home.Views
{
    public partial class PasswordView : UserControl
    {
        public PasswordView()
        {
            this.InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtEnterUserName.Focus();
            // Clearing the decorations removes the default hyperlink underline.
            this.hlGoWebsite.TextDecorations = null;
        }

        private void expEncryptKey_Expanded(object sender, RoutedEventArgs e)
        {
            this.expEncryptKey.IsExpanded = true;
            // Collapsing the other expander raises its Collapsed event, not Expanded, so the two
            // handlers do not trigger each other.
            this.expData.IsExpanded = false;
        }

        /// <summary>
        /// A field edited in the list selects its entry, for the copy buttons and the website link.
        /// </summary>
        private void listViewItem_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ((ListViewItem)sender).IsSelected = true;
        }

        /// <summary>
        /// A PasswordBox cannot bind: its text is handed to the view model.
        /// </summary>
        private void txtEnterPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordViewModel pwdViewModel = this.DataContext as PasswordViewModel;
            // Before a PasswordViewModel is set as DataContext, the change is dropped.
            if (pwdViewModel != null)
            {
                pwdViewModel.MasterPassword = this.txtEnterPassword.Password;
            }
        }

        private void expData_Expanded(object sender, RoutedEventArgs e)
        {
            this.expEncryptKey.IsExpanded = false;
            this.expData.IsExpanded = true;
        }


        /// <summary>
        /// TargetUpdated only fires for bindings marked NotifyOnTargetUpdated, so columns re-fit
        /// after new data arrives.
        /// </summary>
        private void listViewPassword_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            GridView gridView = this.listPassword.View as GridView;
            PasswordView.AutoResizeGridViewsColumns(gridView);
        }

        private static void AutoResizeGridViewsColumns(GridView view)
        {
            if (view == null || view.Columns.Count < 1)
                return;

            foreach (GridViewColumn column in view.Columns)
            {
                // Assigning NaN to a column that is already NaN changes nothing and causes no
                // remeasure, so it is set to 1 first. For example, NaN becomes 1 and then NaN
                // again, and the column auto-sizes to the new content.
                if (double.IsNaN(column.Width))
                    column.Width = 1;
                column.Width = double.NaN;
            }
        }

        void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(e.Uri.OriginalString))
                {
                    // AbsoluteUri throws InvalidOperationException for a relative Uri, which sends
                    // a bare host name to the catch below.
                    Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                    e.Handled = true;
                }
            }
            catch (InvalidOperationException)
            {
                // A bare host name is retried with an http scheme added; text that already
                // contains "http" is not retried.
                if (!e.Uri.OriginalString.Contains("http"))
                {
                    try
                    {
                        Process.Start(new ProcessStartInfo(@"http://" + e.Uri.OriginalString));
                        e.Handled = true;
                    }
                    catch (Exception)
                    {
                        new MyMessageBox("Impossible de naviguer vers cette url.", "Navigation impossible", MessageBoxButton.OK, MessageBoxImage.Exclamation) { ShowInTaskbar = true }.ShowDialog();
                    }
                }
                else
                {
                    new MyMessageBox ("Impossible de naviguer vers cette url.", "Navigation impossible", MessageBoxButton.OK, MessageBoxImage.Exclamation) { ShowInTaskbar = true }.ShowDialog();
                }
            }
            catch (Exception)
            {
                new MyMessageBox ("Impossible de naviguer vers cette url.", "Navigation impossible", MessageBoxButton.OK, MessageBoxImage.Exclamation) { ShowInTaskbar = true }.ShowDialog();    
            }
        }

        /// <summary>
        /// The letter clicked becomes AlphaAnchor. The scroll runs after Execute, so it uses
        /// whatever selection the command leaves.
        /// </summary>
        private void TextBlockAlpha_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBlock textBlockAlpha = sender as TextBlock;
                if (textBlockAlpha != null)
                {
                    PasswordViewModel pwdViewModel = this.DataContext as PasswordViewModel;
                    pwdViewModel.AlphaAnchor = textBlockAlpha.Text;
                    if (pwdViewModel.MoveToAlphaAnchorCommand.CanExecute(null))
                    {
                        pwdViewModel.MoveToAlphaAnchorCommand.Execute(null);
                        this.listPassword.ScrollIntoView(this.listPassword.SelectedItem);
                    }
                }
            }
            catch (Exception)
            {
                new MyMessageBox("Impossible de se déplacer vers cette lettre", "Déplacement impossible", MessageBoxButton.OK, MessageBoxImage.Hand) { ShowInTaskbar = true }.ShowDialog();                
            }
        }
    }
}
