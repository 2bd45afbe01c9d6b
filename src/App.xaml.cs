/*
 * At startup, the app fixes the channel count at 8, selects the DRADETIA product type and opens
 * MainWindow; static accessors then let other code read or change the MCU type, read a version
 * value and get a display model name for the current type.
 */
using System;
using System.Windows;
using HaokeControl;

namespace TorbeLio
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The settings are made before StartupUri is assigned, so they are already in place when
        /// MainWindow loads.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            //设置通道模式
            Model.GridChannel.CH_MAX = 8;

            //设置产品类型
            mType = MCUTYPE.DRADETIA;

            //设置应用启动时打开MainWindow.xaml
            Application.Current.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// MCUTYPE_MAX has the same value as VALTEDOR, so it marks the highest valid type.
        /// </summary>
        public enum MCUTYPE {IDEL=0,MBQ=1, DRADETIA=2 ,DRADETIA_2544 = 3 ,INFINITY_4425 = 4 , VALTEDOR = 5, MCUTYPE_MAX = 5};
        private static MCUTYPE mType;
        private static int mVersion;

        public static MCUTYPE getMcuType()
        {
            return mType;
        }

        public static void setMcuTyep(int mcuType)
        {
            // Only the upper bound is checked: for example, 6 leaves the current type unchanged,
            // while 5 becomes VALTEDOR.
            if (mcuType > (int)MCUTYPE.MCUTYPE_MAX)
                return;

            mType = (MCUTYPE)mcuType;
        }

        public static int getVersion()
        {
            return mVersion;
        }

        public static string getModel()
        {
            // IDEL and any value without its own branch fall through to "DSP 4086", the same name
            // DRADETIA shows.
            if (MCUTYPE.DRADETIA_2544 == mType)
                return "DSP 2544";
            else if (MCUTYPE.DRADETIA == mType)
                return "DSP 4086";
            else if (MCUTYPE.MBQ == mType)
                return "MSDP";
            else if (MCUTYPE.INFINITY_4425 == mType)
                return "DSP 4425";
            else
                return "DSP 4086";
        }

    }
}
