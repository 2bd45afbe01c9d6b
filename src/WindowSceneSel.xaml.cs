/*
 * Backs a centered dialog where the user picks the slot to save a scene into; it is bound to a
 * GlobalDevice through setDataContext. Clicking a slot may first ask for overwrite confirmation
 * and then for a name. The 1-based slot and YES are stored for the caller only when naming
 * succeeds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorbeLio.Model;

namespace TorbeLio
{
    public partial class WindowSceneSel : Window
    {
        private GlobalDevice mDevice;
        /// <summary>
        /// Stays 0 (CANCEL) when the window closes without a successful save.
        /// </summary>
        private int mResult;
        private int mSelectPos;
        public WindowSceneSel()
        {
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        // 窗口关闭
        private void WinClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        // Set Data Context
        public void setDataContext(GlobalDevice data)
        {
            this.scenGrid.DataContext = data;
            mDevice = data;
        }

        // 点击了场景名称，进行场景保存位置选择
        void ScenePosClick(object sender, MouseButtonEventArgs e)
        {
            // The row of the clicked TextBox's parent Border, minus one, is the 0-based scene
            // index: row 3 gives index 2, which is saved as slot 3.
            int iclick = Grid.GetRow((sender as TextBox).Parent as Border) - 1;
            if (mDevice.Scenes[iclick].HasScene)
            {
                string str = this.TryFindResource("wind_scene_tip") as string;
                str = string.Format(str, iclick + 1);
                // An occupied slot first asks for confirmation, with the slot number formatted
                // into the tip; only the OK button of a TIPS4 box returns YES.
                WindowAbout window = new WindowAbout(WindowAbout.WType.TIPS4, str);
                window.ShowDialog();
                if (window.getResult() == (int)WindowResult.YES)
                {
                    InputMessageWindow inputWindow = new InputMessageWindow();
                    inputWindow.showRenameSceneBox("rename_scene", mDevice, iclick + 1);
                    if (inputWindow.getResult() == 1)
                    {
                        this.Close();
                        mSelectPos = iclick + 1;
                        mResult = (int)WindowResult.YES;
                    }
                }
            }
            else
            {
                InputMessageWindow inputWindow = new InputMessageWindow();
                inputWindow.showRenameSceneBox("rename_scene", mDevice, iclick + 1);
                if (inputWindow.getResult() == 1)
                {
                    this.Close();
                    mSelectPos = iclick + 1;
                    mResult = (int)WindowResult.YES;
                }
            }
        }

        public int getResult()
        {
            return mResult;
        }

        //保存场景要保存的位置
        public int getSelectScenePos()
        {
            return mSelectPos;
        }

    }
}
