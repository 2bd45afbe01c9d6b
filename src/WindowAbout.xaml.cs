/*
 * Backs a centered dialog used for the about box, error notices and prompts, its layout chosen by
 * the WType passed to the constructor. The one-argument constructor lays out fixed resource texts
 * through initUI(), and the two-argument one shows caller text through initUI(tips). Button
 * handlers store a WindowResult code in mResult and close the window, so a caller that opens it
 * with ShowDialog reads the choice afterwards through getResult. A window closed without passing
 * through a handler keeps mResult at 0, which equals CANCEL.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TorbeLio
{
    /// <summary>
    /// Numeric codes stored in mResult and compared by callers against getResult; CANCEL is 0, so
    /// it is also the default value.
    /// </summary>
    public enum WindowResult { CANCEL = 0, YES = 1, NO = 2 }

    public partial class WindowAbout : Window
    {
        private WType mType;
        private int mResult;

        public enum WType
        {
            ABOUT,   // about信息：Mcu
            ERROR,   // 提示错误信息
            TIPS,    // 提示：连接或者断开，恢复出厂设置
            TIPS2,    // 提示：静音时候首次打开
            TIPS3,    // 提示：只剩下播放模式指示信息
            TIPS4    // 提示：只剩下播放模式指示信息带有cancel
        }

        public WindowAbout(WType type)
        {
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.mType = type;
            initUI();
        }
        public WindowAbout(WType type, String tips)
        {
            this.InitializeComponent();

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.mType = type;
            initUI(tips);
        }

        /// <summary>
        /// Hides every button and the firmware version first, then shows only the buttons the type
        /// needs: OK for TIPS3, OK and Cancel for TIPS4. Any other type passed with text gets no
        /// visible buttons.
        /// </summary>
        private void initUI(String tips)
        {
            box_btn_cancel.Visibility = System.Windows.Visibility.Hidden;
            box_btn_empty.Visibility = System.Windows.Visibility.Hidden;
            box_btn_ok.Visibility = System.Windows.Visibility.Hidden;
            mcu_version.Visibility = System.Windows.Visibility.Hidden;

            this.About_title.Content = this.TryFindResource("box_btn_tips");
            this.box_content.Text = tips;
            if (mType == WType.TIPS3)
            {
                // 播放切换，只携带了指示信息
                this.box_btn_ok.Content = this.TryFindResource("box_btn_ok");
                this.box_btn_ok.Visibility = Visibility.Visible;

            }
            else if (mType == WType.TIPS4)
            {
                // 播放切换，只携带了指示信息，但是还有一个ok cancel，所以又是一种重载
                this.box_btn_ok.Content = this.TryFindResource("box_btn_ok");
                this.box_btn_ok.Visibility = Visibility.Visible;
                this.box_btn_cancel.Content = this.TryFindResource("box_btn_cancel");
                this.box_btn_cancel.Visibility = Visibility.Visible;

            }
        }


        /// <summary>
        /// TIPS2 and TIPS3 have no branch here, so this method changes nothing for them.
        /// </summary>
        private void initUI()
        {

            if (this.mType == WType.ABOUT)
            {
                this.box_btn_cancel.Visibility = System.Windows.Visibility.Hidden;
                this.box_btn_empty.Visibility = System.Windows.Visibility.Hidden;
                this.mcu_version.Visibility = System.Windows.Visibility.Visible;
                this.mcu_model.Visibility = System.Windows.Visibility.Visible;
                // mcuVer is held in hundredths: 123 gives 1.23, which the 0.00 format shows as
                // V1.23.
                double mcuversion = commonData.settingData.mcuVer / 100.0;
                this.box_btn_ok.Content = this.TryFindResource("box_btn_ok");

                this.About_title.Content = TryFindResource("window_about");
                this.mcu_version.Text = TryFindResource("device_ver") + " V" + mcuversion.ToString("0.00");
                // The PC version is the ProductVersion of the running application's assembly file.
                this.app_version.Text = TryFindResource("pc_ver") + System.Diagnostics.FileVersionInfo.GetVersionInfo(Application.ResourceAssembly.Location).ProductVersion;
                this.mcu_model.Text = "Device Model: " + App.getModel();
            }
            else if (this.mType == WType.TIPS)
            {
                this.About_title.Content = this.TryFindResource("box_btn_tips");
                this.box_content.Text = this.TryFindResource("box_btn_tip_content") as string;
            }
            else if (this.mType == WType.ERROR)
            {
                this.About_title.Content = this.TryFindResource("error_title");
                this.box_content.Text = this.TryFindResource("error_box_empty") as string;
                this.box_btn_cancel.Visibility = System.Windows.Visibility.Hidden;
                this.box_btn_empty.Visibility = System.Windows.Visibility.Hidden;
                this.box_btn_ok.Visibility = System.Windows.Visibility.Visible;
                this.box_btn_ok.Content = this.TryFindResource("box_btn_ok");
            }

        }

        /// <summary>
        /// Hides the device version and model rows when no device is connected, then opens the
        /// window modelessly with Show, so the call returns at once.
        /// </summary>
        public void showMcuVersion(bool isConnected)
        {

            if (!isConnected)
            {
                this.mcu_version.Visibility = System.Windows.Visibility.Hidden;
                this.mcu_model.Visibility = System.Windows.Visibility.Hidden;
            }

            this.Show();
        }

        public void ShowAndFocus()
        {
            this.Show();
            this.box_btn_ok.Focus();
        }

        /// <summary>
        /// content is a resource key, not display text; if no string resource matches, the text box
        /// is left empty.
        /// </summary>
        public void ShowErrorContent(string content)
        {
            this.box_content.Text = this.TryFindResource(content) as string;
            this.Show();
            this.box_btn_ok.Focus();
        }

        private void WinClose(object sender, RoutedEventArgs e)
        {
            // Closing through this handler always reports CANCEL and overwrites any earlier value.
            mResult = (int)WindowResult.CANCEL;
            this.Close();
        }

        /// <summary>
        /// Shared by the dialog buttons and keyed on the sender's Name. For TIPS4 the button named
        /// box_btn_ok yields YES and any other CANCEL; for every other type box_btn_empty yields
        /// YES and any other button NO.
        /// </summary>
        private void box_ok(object sender, RoutedEventArgs e)
        {
            String name = (sender as Button).Name;

            if (mType == WType.TIPS4)
            {
                if (string.Compare(name, "box_btn_ok") == 0)
                {
                    mResult = (int)WindowResult.YES;
                }
                else
                {
                    mResult = (int)WindowResult.CANCEL;
                }
            }
            else
            {
                if (string.Compare(name, "box_btn_empty") == 0)
                {
                    mResult = (int)WindowResult.YES;
                }
                else
                {
                    mResult = (int)WindowResult.NO;
                }
            }


            this.Close();
        }

        public int getResult()
        {
            return mResult;
        }
    }
}
