/*
 * Runs a small dialog with two working modes: TIME edits the power-on and power-off seconds, and
 * RENAME edits one scene name, each sent to the device when OK is pressed. Both constructors
 * select TIME, while the show methods switch to INPUT or RENAME, hide the time grid and reveal the
 * text box. For TIME the caller fills the boxes through InitPowerOnOffTime before showing the
 * window. box_ok then writes the values into commonData.settingData and passes them to
 * SelsaVikDSPToolAPI. In INPUT mode OK only closes the window, and getResult reports how the
 * dialog ended.
 */
using System;
using System.Windows;
using System.Windows.Input;
using TorbeLio.Model;
using System.Text.RegularExpressions;
using System.Windows.Controls;
namespace TorbeLio
{
    /// <summary>
    /// InputMessageWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InputMessageWindow : Window
    {
        public enum INPUT_TYPE
        {
            TIME, //设置时间框
            INPUT, //输入框
            RENAME, //重命名
        }

        /// <summary>
        /// These hold seconds as ints. The plus and minus buttons keep them within 0 to 300, but
        /// box_ok takes typed text as parsed, with no clamping.
        /// </summary>
        private int powerOnTime = 0;
        private int powerOffTime = 0;

        INPUT_TYPE mType = INPUT_TYPE.TIME;
        private GlobalDevice mDevice;

        /// <summary>
        /// A zero-based index, derived from the 1-based pos passed to showRenameSceneBox.
        /// </summary>
        private int mScenePos = 0;

        /// <summary>
        /// Stays -1 until a rename sets it to 1 or Cancel sets it to 0. OK in TIME or INPUT mode,
        /// or OK with an empty name, leaves it at -1.
        /// </summary>
        private int mResult = -1;

        public InputMessageWindow()
        {
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            mType = INPUT_TYPE.TIME;
        }

        public InputMessageWindow(string title, string icon)
        {
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            titleLable.Content = title;
            Title = title;
            mType = INPUT_TYPE.TIME;
        }

        public void showInputBox(string titleRes, string inputTips)
        {
            mType = INPUT_TYPE.INPUT;
            string title = TryFindResource(titleRes) as string;
            Title = title;
            titleLable.Content = title;
            tipLable.Visibility = Visibility.Hidden;
            Grid_Time.Visibility = Visibility.Hidden;
            Wp_Input.Visibility = Visibility.Visible;
            if (!string.IsNullOrEmpty(inputTips))
            {
                inputTb.Text = inputTips;
                inputTb.SelectionStart = inputTips.Length;
            }
            // Show is modeless and returns at once, so the caller gets no result here. The rename
            // box uses ShowDialog instead.
            this.Show();
        }

        public void showRenameSceneBox(string titleRes, GlobalDevice device, int pos)
        {
            mType = INPUT_TYPE.RENAME;
            string title = TryFindResource(titleRes) as string;
            Title = title;
            titleLable.Content = title;
            tipLable.Visibility = Visibility.Hidden;
            Grid_Time.Visibility = Visibility.Hidden;
            Wp_Input.Visibility = Visibility.Visible;
            mDevice = device;
            // pos is 1-based and must be at least 1. For example, pos 3 reads Scenes[2].
            mScenePos = pos - 1;
            string scene = mDevice.Scenes[mScenePos].Name;
            if (!string.IsNullOrEmpty(scene))
            {
                inputTb.Text = scene;
                inputTb.SelectionStart = scene.Length;
            }
            // Limits typing to 10 characters, the same count as the name bytes box_ok sends.
            inputTb.MaxLength = 10;
            // Blocks until box_ok or box_cancle closes the window, so getResult is meaningful
            // right after this returns.
            this.ShowDialog();
        }

        private void box_ok(object sender, RoutedEventArgs e)
        {
            switch (mType)
            {
                case INPUT_TYPE.TIME:
                    {
                        // Empty text gives 0. Text that TryParse rejects, such as "1.5", also
                        // yields 0, because TryParse writes 0 on failure.
                        if (String.IsNullOrEmpty(timeBox.Text))
                        {
                            powerOnTime = 0;
                        }
                        else
                        {
                            int.TryParse(timeBox.Text, out powerOnTime);
                        }
                        if (String.IsNullOrEmpty(timeBox2.Text))
                        {
                            powerOffTime = 0;
                        }
                        else
                        {
                            int.TryParse(timeBox2.Text, out powerOffTime);
                        }

                        // Splits the int into two bytes, so 300 gives H = 0x01 and L = 0x2C. A
                        // value above 65535 keeps only its low 16 bits.
                        commonData.settingData.powerOnTime.powerOnTimeH = (byte)((powerOnTime >> 8) & 0xff);
                        commonData.settingData.powerOnTime.powerOnTimeL = (byte)((powerOnTime >> 0) & 0xff);
                        SelsaVikDSPToolAPI.APISetPowerOnTime(ref commonData.settingData.powerOnTime);

                        // Keeps the two API calls 100 ms apart. This runs on the UI thread, so the
                        // window is frozen for that time.
                        System.Threading.Thread.Sleep(100);
                        commonData.settingData.powerOffTime.powerOffTimeH = (byte)((powerOffTime >> 8) & 0xff);
                        commonData.settingData.powerOffTime.powerOffTimeL = (byte)((powerOffTime >> 0) & 0xff);
                        SelsaVikDSPToolAPI.APISetPowerOffTime(ref commonData.settingData.powerOffTime);

                    }
                    break;
                case INPUT_TYPE.RENAME:
                    {
                        string str = inputTb.Text;
                        if (!string.IsNullOrEmpty(str))
                        {
                            mResult = 1;
                            mDevice.renameScene(mScenePos, str);
                            // The byte count depends on the system default encoding, where one
                            // character can take more than one byte. The 10-byte cut below can
                            // therefore fall inside a character.
                            Byte[] contentArray = System.Text.Encoding.Default.GetBytes(str);
                            // Byte 0 is the 1-based scene number and bytes 1 to 10 are the name,
                            // zero-padded. For example, index 2 named "Hall" becomes 3, 'H', 'a',
                            // 'l', 'l', then six zeros.
                            Byte[] byteArray = new Byte[11];
                            byteArray[0] = (byte)(mScenePos + 1);
                            Array.Copy(contentArray, 0, byteArray, 1, contentArray.Length > 10 ? 10 : contentArray.Length);
                            SelsaVikDSPToolAPI.APISetSceneName(byteArray);
                        }
                    }
                    break;
            }
            Close();
        }

        private void box_cancle(object sender, RoutedEventArgs e)
        {
            mResult = 0;
            Close();
        }

        /// <summary>
        /// 过滤文本框中输入的非法字符
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // 只允许输入数字
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[^0-9.-]+");
            // The pattern matches any run of characters other than digits, '.' and '-'. A match
            // marks the event handled, so that text never reaches the box.
            e.Handled = re.IsMatch(e.Text);
        }

        /// <summary>
        /// 初始化上电和下电时间
        /// </summary>
        /// <param name="pot"></param>
        /// <param name="pft"></param>
        public void InitPowerOnOffTime(ushort pot, ushort pft)
        {
            // The ushort parameters keep both values within 0 to 65535. They are shown as given
            // and are not clamped to 300.
            powerOnTime = pot;
            powerOffTime = pft;
            timeBox.Text = powerOnTime.ToString();
            timeBox2.Text = powerOffTime.ToString();
        }

        /// <summary>
        /// 点下 减号，时间减少1秒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void subTime(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)e.OriginalSource;
            int timeTmp = 0;
            // One handler serves both minus buttons and picks which box to change by the button's
            // name.
            if (String.Compare(btn.Name, "btn_sub") == 0)
            {
                int.TryParse(timeBox.Text, out timeTmp);
                // Unparsable text counts as 0, so it becomes -1 and is then clamped back to 0.
                timeTmp--;
                powerOnTime = timeTmp;
                if (powerOnTime < 0)
                {
                    powerOnTime = 0;
                }
                timeBox.Text = powerOnTime.ToString();
            }
            else if (String.Compare(btn.Name, "btn_sub2") == 0)
            {
                int.TryParse(timeBox2.Text, out timeTmp);
                timeTmp--;
                powerOffTime = timeTmp;
                if (powerOffTime < 0)
                {
                    powerOffTime = 0;
                }
                timeBox2.Text = powerOffTime.ToString();
            }
        }

        /// <summary>
        /// 点击加 加号，时间加1秒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addTime(object sender, RoutedEventArgs e)
        {
            int timeTmp = 0;
            Button btn = (Button)e.OriginalSource;
            if (String.Compare(btn.Name, "btn_add") == 0)
            {
                int.TryParse(timeBox.Text, out timeTmp);
                timeTmp++;
                powerOnTime = timeTmp;
                // Caps the value at 300: both 299 and 300 end at 300, and a typed 500 drops to 300
                // on the next press.
                if (powerOnTime >= 300)
                {
                    powerOnTime = 300;
                }
                timeBox.Text = powerOnTime.ToString();
            }
            else if (String.Compare(btn.Name, "btn_add2") == 0)
            {
                int.TryParse(timeBox2.Text, out timeTmp);
                timeTmp++;
                powerOffTime = timeTmp;
                if (powerOffTime >= 300)
                {
                    powerOffTime = 300;
                }
                timeBox2.Text = powerOffTime.ToString();
            }
        }

        /// <summary>
        /// 选中textbox里面的所有文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextboxGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            tb.SelectAll();
            // Tag marks that focus has just arrived, so the mouse-up of the click that gave focus
            // selects everything again rather than leaving the caret where the click landed.
            tb.Tag = true;
        }

        /// <summary>
        /// 选中textbox里面的所有文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextboxMouseUp(object sender, MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (e.ChangedButton == MouseButton.Left && (bool)(tb.Tag))
            {
                tb.SelectAll();
            }
            // Clearing the flag lets later clicks within the same focus place the caret normally.
            tb.Tag = false;
        }

        public int getResult()
        {
            return mResult;
        }
    }
}
