/*
 * Shows a countdown of a given number of seconds with a progress bar and a cancel button, and
 * closes itself when the countdown ends or is cancelled. A BackgroundWorker created with the
 * window runs the countdown and starts in the constructor. Progress reports carry a percentage and
 * a "seconds left" label to the UI thread. Exceptions stay inside the dialog, and the caller gets
 * no indication of how the wait ended.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Threading;
using Home.Common;
using Home.Properties;


namespace Home.DialogBox
{
    /// <summary>
    /// MyWaitingBox.xaml の相互作用ロジック
    /// </summary>
    public partial class MyWaitingBox : Window
    {
        #region メンバ
        private BackgroundWorker _bw = new BackgroundWorker();
        private int _waitingSeconds;
        #endregion


        /// <summary>
        /// コンストラクタ。
        /// クライアントからインスタンス生成した時点で待機処理を開始する。
        /// 待機処理中の例外はクライアントで処理できないので、本DialogBoxクラス内で処理している。
        /// </summary>
        /// <param name="waitingText"></param>
        /// <param name="waitingSeconds"></param>
        /// <param name="cancelText"></param>
        public MyWaitingBox(string waitingText, int waitingSeconds, string cancelText)
        {
            this.InitializeComponent();

            _waitingSeconds     = waitingSeconds;
            this.lblWaitingText.Text = waitingText;
            this.btnCancel.Content   = "  " + cancelText + "  ";

            _bw.WorkerReportsProgress      = true;
            _bw.WorkerSupportsCancellation = true;
            _bw.DoWork                    += new DoWorkEventHandler(bw_DoWork);
            _bw.ProgressChanged           += new ProgressChangedEventHandler(bw_ProgressChanged);
            _bw.RunWorkerCompleted        += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            // The countdown starts here, before the caller shows the window.
            _bw.RunWorkerAsync();
        }


        /// <summary>
        /// 待機強制中止ボタンのクリックイベント。
        /// 中止の場合、Result はクライアント側に返らないので、待機も中止の結果も知ることはできない。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Once the worker has finished, a click does nothing; otherwise the button is disabled
            // so cancellation is requested only once.
            if( _bw.IsBusy == true )        // バックグラウンド処理中
            {
                _bw.CancelAsync();
                this.btnCancel.IsEnabled = false;
                this.lblWaitingState.Text = ResourceDictionaryHelper.GetResourceString("waibMsgCancelingProgress");
            }
        }


        /// <summary>
        /// 待機処理本体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Cancellation is checked once per second, before each sleep, so the window can
                // take up to about a second to close. Zero or negative seconds skip the loop and
                // its division entirely, and the dialog closes at once.
                for( int i = 0; i < _waitingSeconds; i++ )
                {
                    if( _bw.CancellationPending == true )   // 中止ボタンが押下された
                    {
                        e.Cancel = true;
                        return;
                    }
                    else
                    { 
                        // For 4 seconds each step adds 25, so the reports are 25, 50, 75 and 100
                        // percent, with labels 4, 3, 2 and 1 seconds.
                        decimal percent        = (decimal)100 / _waitingSeconds;
                        decimal progressPercent = (i + 1) * percent;
                        string progressValue    = (_waitingSeconds - i).ToString() + " " + ResourceDictionaryHelper.GetResourceString("waibMsgSecondsUnity");
                        _bw.ReportProgress((int)progressPercent, progressValue);
                        Thread.Sleep(1000 * 1);
                    }
                }
            }
            catch( Exception ex )
            {
                // The exception is only stored; the completion handler closes the window without
                // reading it.
                e.Result = ex;
            }
        }


        /// <summary>
        /// 進捗通知メソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBarWainting.Value = e.ProgressPercentage;

            // After a cancel request the "cancelling" text set by the button stays in place
            // instead of being replaced by the countdown.
            if( _bw.CancellationPending == false )   // 待機処理中で、かつ待機強制中止ボタンが押下されていない場合
            {
                this.lblWaitingState.Text = ( e.UserState ) as string ?? string.Empty;
            }
        }


        /// <summary>
        /// 処理完了時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The window closes in the same way on normal end, cancellation or exception.
            this.Close();
        }
    }
}
