/*
 * Lets the user pick a .bin or .img file and hands its path to the native upgrade API when the
 * upgrade button is pressed. The titled constructor resets the shared package counters in
 * commonData to zero. Starting an upgrade sends the file name before the pre-upgrade call, then
 * sets the percentage display to 0%.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;

///MCU升级模块
namespace TorbeLio
{
    /// <summary>
    /// McuUpgrade.xaml 的交互逻辑
    /// </summary>
    public partial class McuUpgrade : Window
    {
        ///构造函数，用于初始化窗口
        public McuUpgrade()
        {
            InitializeComponent();
        }
        ///构造函数，带参数，参数title显示窗口的标题
        public McuUpgrade(string title, string icon)
        {
            InitializeComponent();
            label_McuUpgrade.Content = title;
            // Clears progress counts left in the shared settings by an earlier upgrade before this
            // window shows any.
            commonData.settingData.mcuUpgradeData.curPackageNum = 0;
            commonData.settingData.mcuUpgradeData.totalPackageNum = 0;
        }
        ///按钮\a McuUpgradeFileBrowser \brief MCU升级文件浏览
        private void McuUpgradeFileBrowser(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = "bin|img";
            // Bin is the first filter, so the dialog opens listing .bin files.
            dlg.Filter = "Bin Files(*.bin)|*.bin|Img Files(*.img)|*.img|All Files(*.*)|*.*";
            // Cancelling keeps the path chosen before.
            if (dlg.ShowDialog() == true)
                tb_fileUpgrade.Text = dlg.FileName;
        }
        ///解析升级包
        private void ParseUpgradeFile()
        {
            // The path is passed as raw bytes in the runtime's default encoding, and it is set
            // before APIPreMcuUpgrade is called with 0.
            SelsaVikDSPToolAPI.APISetMcuUpgradeFileName(System.Text.Encoding.Default.GetBytes(tb_fileUpgrade.Text));
            SelsaVikDSPToolAPI.APIPreMcuUpgrade(0);
            ///更新升级状态
            tb_upgradePercent.Text = "0%";
        }
        ///按钮\a btn_upgrade \brief 点击MCU升级按钮
        private void btn_upgrade(object sender, RoutedEventArgs e)
        {
            // With an empty path box nothing happens; any non-empty text is passed on unchanged.
            if (tb_fileUpgrade.Text.Length > 0)
            {
                ParseUpgradeFile();
            }
        }
        ///按钮\a btn_exit \brief 点击升级页面返回按钮
        private void btn_exit(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
