using System;
using System.Windows;
using System.Windows.Media.Imaging;
using Home.Common;

namespace Home.DialogBox
{
    /// <summary>
    /// Interaction logic for MyMessageBox.xaml
    /// </summary>
    public partial class MyMessageBox : Window
    {
        /// <summary>
        /// Set by switchButton, the click handlers use it to map the clicked button to a result.
        /// </summary>
        private MessageBoxButton buttonState;
        /// <summary>
        /// Stays Cancel unless a click handler overrides it, so closing from the title bar also
        /// yields Cancel.
        /// </summary>
        private MessageBoxResult returnResult = MessageBoxResult.Cancel;

        /// <summary>
        /// Initializes a new instance of the <see cref="MyMessageBox"/> class.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        public MyMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            // InitializeComponent must run first because switchButton and setText use the named
            // controls it creates.
            InitializeComponent();
            switchButton(button);      // Set the amount of buttons
            setText(messageBoxText, caption);    // Set the contents of the message box
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MyMessageBox"/> class.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="icon">The icon.</param>
        public MyMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            InitializeComponent();
            switchButton(button);      // Set the amount of buttons
            switchIcon(icon);          // Set the used icon
            setText(messageBoxText, caption);    // Set the contents of the message box
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <returns></returns>
        public new MessageBoxResult ShowDialog()
        {
            base.ShowDialog();
            return returnResult;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The right button is visible in every mode. It is OK for OK, Cancel for OKCancel and
            // YesNoCancel, and No for YesNo.
            this.btnRight.Focus();
        }

        /// <summary>
        /// The left button is visible only for YesNoCancel.
        /// </summary>
        private void btnLeft_Click(object sender, RoutedEventArgs e)
        {
            switch (buttonState)
            {
                // if YesNoCancel, then return Yes
                case MessageBoxButton.YesNoCancel:
                    returnResult = MessageBoxResult.Yes;
                    break;
            }
            Close();
        }

        /// <summary>
        /// The center button is hidden for OK. Otherwise it is OK, No or Yes, matching the captions
        /// set in switchButton.
        /// </summary>
        private void btnCenter_Click(object sender, RoutedEventArgs e)
        {
            switch (buttonState)
            {
                //if OKCancel, then return OK
                case MessageBoxButton.OKCancel:
                    returnResult = MessageBoxResult.OK;
                    break;

                //if YesNoCancel, then return no
                case MessageBoxButton.YesNoCancel:
                    returnResult = MessageBoxResult.No;
                    break;

                //if YesNo, then return Yes
                case MessageBoxButton.YesNo:
                    returnResult = MessageBoxResult.Yes;
                    break;

                default:
                    break;
            }
            Close();
        }

        /// <summary>
        /// For OKCancel and YesNoCancel no case matches, so the Cancel default is returned.
        /// </summary>
        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
            switch (buttonState)
            {
                //if OK return OK
                case MessageBoxButton.OK:
                    returnResult = MessageBoxResult.OK;
                    break;

                //if YesNo, then return no
                case MessageBoxButton.YesNo:
                    returnResult = MessageBoxResult.No;
                    break;
            }

            Close();
        }

        /// <summary>
        /// Switches the button to shown, depends on the buttons enum given.
        /// </summary>
        /// <param name="button">The button.</param>
        private void switchButton(MessageBoxButton button)
        {
            // Stored first, because each click handler's mapping must agree with the captions
            // assigned here.
            this.buttonState = button;

            // Buttons are hidden, not collapsed, so the row keeps room for all three and the
            // visible buttons hold fixed positions on the right.
            switch (button)
            {
                //OK, so only show the right button with OK as caption
                case MessageBoxButton.OK:
                    this.btnLeft.Visibility = Visibility.Hidden;
                    this.btnCenter.Visibility = Visibility.Hidden;
                    this.btnRight.Content = ResourceDictionaryHelper.GetResourceString("msgbCommandOk");
                    break;

                // OKCancel, so hide the left button, put "OK" caption on the center button
                // and "cancel" caption on the right button
                case MessageBoxButton.OKCancel:
                    btnLeft.Visibility = Visibility.Hidden;
                    btnCenter.Content = ResourceDictionaryHelper.GetResourceString("msgbCommandOk");
                    btnRight.Content = ResourceDictionaryHelper.GetResourceString("msgbCommandCancel");
                    break;

                // YesNoCancel so switch caption of the buttons accordingly
                case MessageBoxButton.YesNoCancel:
                    btnLeft.Content = ResourceDictionaryHelper.GetResourceString("msgbCommandYes");
                    btnCenter.Content = ResourceDictionaryHelper.GetResourceString("msgbCommandNo");
                    btnRight.Content = ResourceDictionaryHelper.GetResourceString("msgbCommandCancel");
                    break;

                //YesNo so only show the center button with Yes as caption and the right button with No as caption
                case MessageBoxButton.YesNo:
                    btnLeft.Visibility = Visibility.Hidden;
                    btnCenter.Content = ResourceDictionaryHelper.GetResourceString("msgbCommandYes");
                    btnRight.Content = ResourceDictionaryHelper.GetResourceString("msgbCommandNo");
                    break;
            }
        }

        /// <summary>
        /// Switches the icon to shown, depends on the icon enum given.
        /// </summary>
        /// <param name="icon">The icon.</param>
        private void switchIcon(MessageBoxImage icon)
        {
            // These four cases also cover Error/Stop, Warning and Information, which share their
            // enum values.
            switch (icon)
            {
                case MessageBoxImage.Hand:
                    // Pack URIs resolve against the assembly named Kipipass, so renaming that
                    // assembly breaks these images.
                    imgIcon.Source = new BitmapImage(new Uri(@"/Kipipass;component/Resources/Images/iconError.png", UriKind.Relative));
                    break;
                case MessageBoxImage.Question:
                    imgIcon.Source = new BitmapImage(new Uri(@"/Kipipass;component/Resources/Images/iconQuestion.png", UriKind.Relative));
                    break;
                case MessageBoxImage.Exclamation:
                    imgIcon.Source = new BitmapImage(new Uri(@"/Kipipass;component/Resources/Images/iconExclamation.png", UriKind.Relative));
                    break;
                case MessageBoxImage.Asterisk:
                    imgIcon.Source = new BitmapImage(new Uri(@"/Kipipass;component/Resources/Images/iconInformation.png", UriKind.Relative));
                    break;
                // None lands here. Hidden keeps the image's 32x32 space, so the message text does
                // not shift.
                default:
                    imgIcon.Visibility = Visibility.Hidden;
                    break;
            }
        }

        /// <summary>
        /// Setters for all the text in the box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        private void setText(string messageBoxText, string caption)
        {
            lblCaption.Text = caption;
            lblMessage.Text = messageBoxText;
        }
    }
}
