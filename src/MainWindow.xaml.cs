/*
 * Code-behind for the main DSP window. User actions on the eight channel strips, the crossover
 * boxes, the EQ chart, the scene buttons and the menus become writes to the shared
 * commonData.settingData structures, followed by SelsaVikDSPToolAPI calls. Device reports arrive
 * through IMcuCallback.DLLUpdateUI and flow back into the models and controls. Each channel has a
 * GridChannel in mChModeList indexed from 0, while curChNo counts from 1, and most per-channel
 * structures take a bit mask 1 << (chNo - 1). Channels are linked in fixed pairs 1-2, 3-4, 5-6 and
 * 7-8 through GetLinkedChNo. Calls from other threads are passed to the dispatcher before they
 * touch controls.
 */
using HaokeControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TorbeLio.Control;
using System.Windows.Threading;
using TorbeLio.Model;
using Microsoft.Win32;

namespace TorbeLio
{
    public partial class MainWindow : System.Windows.Window, TorbeLio.Model.IMcuCallback
    {
        /// <summary>
        /// Keeps the DLL callback delegate in a static field, so it stays referenced after
        /// OnContentRendered registers it with APIRegisterCallback.
        /// </summary>
        public static SelsaVikDSPToolAPI.UIDataReceived cbFun = null;

        /// <summary>
        /// Lets the first focus on channel 1 run the channel-change path even though curChNo
        /// already starts at 1. ChGridGetFocus clears the flag after that first run.
        /// </summary>
        private bool isFirstRun = true;
        /// <summary>
        /// Selected channel, counted from 1 to 8. Every mChModeList lookup subtracts 1, and every
        /// single-channel mask uses 1 &lt;&lt; (curChNo - 1). The field is static, so it holds one
        /// value for the whole class.
        /// </summary>
        public static byte curChNo = 1;
        public static byte curMixChNo = 0;
        public static byte curEQChNo = 0;

        /// <summary>
        /// Last file chosen in OnMenuImportCurScene.
        /// </summary>
        private String mStrFileNameCurScene;

        /// <summary>
        /// Delay sliders in centimetres or feet are converted against this raw maximum. For
        /// example, raw 600 in unit 1 shows as 600 * 415 / 1200 = 207.5, which rounds to 208.
        /// </summary>
        public static int MAXDELAY = 1200; //理论上的最大值是2048,但设置给mcu时不能超过1200

        private byte mNextCmd = 0;

        /// <summary>
        /// Car-view label currently drawn in the orange brush. It is set back to white before
        /// another label is highlighted.
        /// </summary>
        private Label mCarColorLabel = null;

        /// <summary>
        /// Never read.
        /// </summary>
        private List<byte> mListCopy = new List<byte> { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05 };
        /// <summary>
        /// One numbered label per channel. inGridChaeUIUpdateCarSpeaker moves these labels between
        /// the car-view WrapPanels. A label whose Parent is null is not placed in the car view yet.
        /// </summary>
        Label[] mCarLabels = new Label[GridChannel.CH_MAX];
        /// <summary>
        /// Speaker-name list loaded from the ch_array resource. A channel's SpeakerSelectIndex
        /// indexes into it, and SwichLanguage reloads it after every language switch.
        /// </summary>
        Array mChComboxArray;

        /// <summary>
        /// Press-and-hold timer pairs, one pair for Down and one for Up. The trigger timer fires
        /// after 2 s, turns itself off and starts the 200 ms repeat timer. Mouse-up stops both
        /// timers.
        /// </summary>
        System.Timers.Timer timerDownTriger;
        System.Timers.Timer timerDown;

        System.Timers.Timer timerUpTriger;
        System.Timers.Timer timerUp;
        /// <summary>
        /// Per-channel models, indices 0 to CH_MAX - 1. initMenuBinding creates them once and sets
        /// them as DataContext of each channel's border, delay slider, phase border and clip image.
        /// </summary>
        List<GridChannel> mChModeList;
        /// <summary>
        /// Helper for offline scene import and export. It is created on first use, and only while
        /// no device is connected.
        /// </summary>
        ToolSaveScene mToolSaveScene;
        /// <summary>
        /// Device-wide model. It is the DataContext of the main, volume, adjust and scene grids,
        /// and holds connection, mute, volume and scene state.
        /// </summary>
        private GlobalDevice mDevice;
        /// <summary>
        /// Draws the crossover and EQ curves. It stays null until OnContentRendered, so
        /// updateChartLine returns early before then.
        /// </summary>
        ChartDrawer chartDraw;
        /// <summary>
        /// Shared non-modal loading box. The DLLUpdateUI cases for link, memory update, factory
        /// reset and port reports close it and set it to null.
        /// </summary>
        WindowAbout winLoading;
        /// <summary>
        /// Port or mismatch warning, kept in a field so that only one is open at a time. A later
        /// successful link can close it.
        /// </summary>
        WindowAbout winNoAvailableCommPort;
        WindowSceneSel mSceneWin;
        /// <summary>
        /// Set by OnBtnSceneDel, so the next cmdSendDeletePreset report clears that scene's bit. A
        /// delete report that does not follow a local delete leaves the scene mask unchanged.
        /// </summary>
        private bool mSendDeleteCmd = false;

        /// <summary>
        /// Each value equals the digit at the end of the language0 to language4 menu item names.
        /// SwichLanguage parses that digit, and inChangeLanguageItem builds the name back from the
        /// value.
        /// </summary>
        public enum LANGUAGE
        {
            ENGLISH = 0,
            CHINESE_CN = 1,
            JAPANESE = 2,
            FRENCH = 3,
            SPANISH = 4
        }
        private LANGUAGE curLanguage = LANGUAGE.ENGLISH;
        /// <summary>
        /// Highlight brush from the Color_Orange resource. It is used for the selected car label,
        /// the connected status background and active overlay buttons.
        /// </summary>
        private SolidColorBrush mColorOrgle;
        /// <summary>
        /// One-shot timer started when a delay slider loses focus. Its callback sets isImportScene
        /// back to true; see ChVolLostFocus.
        /// </summary>
        private System.Threading.Timer timerDelay = null;
        /// <summary>
        /// Selected scene position, counted from 1. It is the preset index passed to the save,
        /// delete, select, import and export calls, and the default export file name.
        /// </summary>
        public static byte curScenePos = 1;
        /// <summary>
        /// Modal tip box shown while a preset command waits for the device. The matching
        /// DLLUpdateUI case closes it and nulls the field, which ends the blocking ShowDialog in
        /// ShowTipBox.
        /// </summary>
        private WindowAbout tipsBox = null;
        /// <summary>
        /// While true, delay values reported by the device move the delay sliders.
        /// SliderDelayValueChanged clears it during a user edit, and setImportSceneValue sets it
        /// again 3 s after focus leaves the slider.
        /// </summary>
        private bool isImportScene = true;

        /// <summary>
        /// Resets the shared settings, then loads the XAML. The order matters: initMenuBinding must
        /// create mChModeList before initBindDevice reads mChModeList[curChNo - 1]. It must also
        /// come before InSetDelaySliderRange, which writes each channel's DelayValue.
        /// </summary>
        public MainWindow()
        {
            // Fills commonData.settingData with its initial values. The factory-reset menu calls
            // the same initializer.
            SelsaVikDSPToolAPI.initCommData();
            // Limits the window height to the primary screen's maximized height.
            this.MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight;

            InitializeComponent();
            inCheckLaungage();
            // A mouse press that reaches the window moves focus to MainGrid, and the focused
            // control gets LostFocus. That LostFocus commits a typed crossover frequency through
            // OnFreqTextBoxLostFocus. On a delay slider it starts the timer in ChVolLostFocus.
            this.MouseDown += new System.Windows.Input.MouseButtonEventHandler((m, n) =>
            {
                MainGrid.Focus();
            });
            initMenuBinding();
            initBindDevice();
            InSetDelaySliderRange();
        }

        /// <summary>
        /// Picks the start-up language from the thread culture. A culture name starting with zh
        /// loads the Chinese dictionary; any other culture stays English. The dictionary goes into
        /// slot 0 of the application's merged dictionaries, so that slot must already exist.
        /// </summary>
        private void inCheckLaungage()
        {
            curLanguage = LANGUAGE.ENGLISH;
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.StartsWith("zh"))
            {
                ResourceDictionary dic = new ResourceDictionary();
                dic.Source = new Uri("Resources/language/CH_ZN.xaml", System.UriKind.Relative);
                Application.Current.Resources.MergedDictionaries[0] = dic;
                curLanguage = LANGUAGE.CHINESE_CN;
            }
        }

        /// <summary>
        /// Builds and binds the eight channel models. For channel i, chBorder{i}, phseBorder{i} and
        /// clipImg{i} use index i, while slider_DelayCh and chCombox use i + 1, as named in the
        /// XAML. Each channel also gets a car-view label showing its 1-based number; the label is
        /// not in any panel yet.
        /// </summary>
        private void initMenuBinding()
        {
            // Both resources are looked up from the window, so their values come from the language
            // dictionary loaded at this point.
            mColorOrgle = TryFindResource("Color_Orange") as SolidColorBrush;
            mChComboxArray = TryFindResource("ch_array") as Array;
            mChModeList = new List<GridChannel>(GridChannel.CH_MAX);
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                GridChannel channel = new GridChannel(i, this);
                mChModeList.Add(channel);
                (midChannelGrid.FindName("chBorder" + i) as Border).DataContext = channel;
                (midChannelGrid.FindName("slider_DelayCh" + (i + 1)) as Slider).DataContext = channel;
                (midChannelGrid.FindName("phseBorder" + i) as Border).DataContext = channel;
                (midChannelGrid.FindName("clipImg" + i) as Image).DataContext = channel;
                (midChannelGrid.FindName("chCombox" + (i + 1)) as ComboBox).ItemsSource = mChComboxArray;
                Label label = new Label();
                label.Content = "" + (i + 1);
                mCarLabels[i] = label;
            }
        }

        /// <summary>
        /// Binds the grids to the device model. The crossover grid, EQ grid and restore button are
        /// bound to the selected channel, and inChannelChanged rebinds those three whenever the
        /// channel changes.
        /// </summary>
        private void initBindDevice()
        {
            mDevice = new GlobalDevice();
            MainGrid.DataContext = mDevice;
            VolGrid.DataContext = mDevice;
            TotalVolumnGrid.DataContext = mDevice;
            Grid_Adjust.DataContext = mDevice;
            Grid_Splite_Freq.DataContext = mChModeList[curChNo - 1];
            EQ_GAIN_grid.DataContext = mChModeList[curChNo - 1];
            btn_RestoreEQ.DataContext = mChModeList[curChNo - 1];
            Grid_Scene.DataContext = mDevice;
        }

        /// <summary>
        /// Runs after the first render. It creates the chart drawer on the two EQ canvases and
        /// marks the current language in the menu. It then registers the DLL callback and starts
        /// the DLL service with this window as IMcuCallback. From this point, device reports can
        /// arrive through DLLUpdateUI on other threads.
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            chartDraw = new ChartDrawer(ChartCanvas, EQ_GAIN_grid);
            inChangeLanguageItem();

            cbFun = new SelsaVikDSPToolAPI.UIDataReceived(SelsaVikDSPToolAPI.UIDataReceivedProcess);
            SelsaVikDSPToolAPI.APIRegisterCallback(cbFun);
            SelsaVikDSPToolAPI.APISelsaVikDSPToolDll_ServiceStart(this);
        }

        /// <summary>
        /// Closes the DLL first, then the window. Any exception is swallowed, and the finally block
        /// still closes the window if it is visible and active.
        /// </summary>
        private void WinClose(object sender, RoutedEventArgs e)
        {
            try
            {
                ToolSaveLog.Warn("WinClose", "start close");
                SelsaVikDSPToolAPI.APISelsaVikDSPToolDll_Close();
                ToolSaveLog.Warn("WinClose", "end close dll");
                this.Close();
            }
            catch { }
            finally
            {
                if (this.IsVisible && this.IsActive)
                {
                    this.Close();
                }
            }
            ToolSaveLog.Warn("WinClose", "end close ok");
        }

        private void WinMin(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Sets all five language items to unchecked, enabled and white. It then checks, disables
        /// and greys the current one. For an int-based enum, GetHashCode returns the underlying
        /// value, so FRENCH selects language3.
        /// </summary>
        private void inChangeLanguageItem()
        {
            for (int i = 0; i < 5; i++)
            {
                MenuItem radio = LanguageMenu.FindName("language" + i) as MenuItem;
                radio.IsChecked = false;
                radio.IsEnabled = true;
                radio.Foreground = System.Windows.Media.Brushes.White;
            }
            MenuItem curRadio = LanguageMenu.FindName("language" + curLanguage.GetHashCode()) as MenuItem;
            curRadio.IsChecked = true;
            curRadio.IsEnabled = false;
            curRadio.Foreground = System.Windows.Media.Brushes.Gray;
        }

        /// <summary>
        /// Switches the UI language from a menu click. Each channel's speaker index is saved first,
        /// because the speaker combo boxes get a new ItemsSource later and replacing it can drop
        /// their selection.
        /// </summary>
        private void SwichLanguage(object sender, RoutedEventArgs e)
        {

            int[] chModeArray = new int[GridChannel.CH_MAX];
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                chModeArray[i] = mChModeList[i].SpeakerSelectIndex;
            }

            ResourceDictionary langRd = new ResourceDictionary();

            MenuItem item = sender as MenuItem;
            // The last character of the item name is the enum number, for example language2 parses
            // to JAPANESE.
            String name = item.Name.Substring(item.Name.Length - 1);
            curLanguage = (MainWindow.LANGUAGE)Enum.Parse(typeof(MainWindow.LANGUAGE), name);
            if (curLanguage == MainWindow.LANGUAGE.ENGLISH)
            {
                langRd.Source = new Uri("Resources/language/EN.xaml", System.UriKind.Relative);
            }
            else if (curLanguage == MainWindow.LANGUAGE.CHINESE_CN)
            {
                langRd.Source = new Uri("Resources/language/CH_ZN.xaml", System.UriKind.Relative);
            }
            else if (curLanguage == MainWindow.LANGUAGE.JAPANESE)
            {
                langRd.Source = new Uri("Resources/language/JAP.xaml", System.UriKind.Relative);
            }
            else if (curLanguage == MainWindow.LANGUAGE.FRENCH)
            {
                langRd.Source = new Uri("Resources/language/FRH.xaml", System.UriKind.Relative);
            }
            else if (curLanguage == MainWindow.LANGUAGE.SPANISH)
            {
                langRd.Source = new Uri("Resources/language/SPA.xaml", System.UriKind.Relative);
            }
            else
            {
                return;
            }
            inChangeLanguageItem();
            Application.Current.Resources.MergedDictionaries[0] = langRd;

            // Tag holds the resource key set by the link-status handler, title_con or
            // title_discon. That lets the status text be looked up again in the new dictionary.
            if (label_connectStatus.Tag != null)
            {
                label_connectStatus.Content = TryFindResource(label_connectStatus.Tag);     //修改状态栏状态文本语言
            }
            // A slope selection at index 0 is moved to 1 and back, so the box shows its item
            // again. Both changes go through SlopComboxSelectChanged. That handler updates the
            // current channel's slope index and stored struct, but sends nothing because the
            // drop-down is closed.
            if (HiPassSlope.SelectedIndex == 0)
            {
                HiPassSlope.SelectedIndex = 1;
                HiPassSlope.SelectedIndex = 0;
            }
            if (LoPassSlope.SelectedIndex == 0)
            {
                LoPassSlope.SelectedIndex = 1;
                LoPassSlope.SelectedIndex = 0;
            }

            mDevice.switchLangage();
            mChComboxArray = TryFindResource("ch_array") as Array;
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                ComboBox comboBox = midChannelGrid.FindName("chCombox" + (i + 1)) as ComboBox;
                comboBox.ItemsSource = mChComboxArray;
                // Restores the index saved at the top of the method. ChComboxSelected ignores this
                // change because the drop-down is closed.
                comboBox.SelectedIndex = chModeArray[i];
                mChModeList[i].switchLangage();
            }
        }

        /// <summary>
        /// Opens the power-timer dialog with the stored on and off times. Each time is rebuilt from
        /// its high and low bytes; for example, H 0x01 and L 0x2C give 300.
        /// </summary>
        private void SetShutTime(object sender, RoutedEventArgs e)
        {
            InputMessageWindow dlg = new InputMessageWindow(TryFindResource("menu_shut").ToString(), null);
            dlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            ushort powerOnTime = (ushort)( ((commonData.settingData.powerOnTime.powerOnTimeH) << 8) | commonData.settingData.powerOnTime.powerOnTimeL);
            ushort powerOffTime = (ushort)(((commonData.settingData.powerOffTime.powerOffTimeH) << 8) | commonData.settingData.powerOffTime.powerOffTimeL);
            dlg.InitPowerOnOffTime(powerOnTime,powerOffTime);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Opens the about box through showMcuVersion and tells it whether the device model reports
        /// a connection.
        /// </summary>
        private void OnMenuAbout(object sender, RoutedEventArgs e)
        {
            WindowAbout dlg = new WindowAbout(WindowAbout.WType.ABOUT);
            dlg.showMcuVersion(mDevice.IsConnected == 1);
        }

        /// <summary>
        /// Opens the mix dialog modally, naming each channel with its current entry from
        /// mChComboxArray. Slider and switch states are loaded only when linkState is non-zero,
        /// that is, when some link bit has been reported.
        /// </summary>
        private void MixClicked(object sender, RoutedEventArgs e)
        {
            MixVolumeWindow mixWin = new MixVolumeWindow();
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                // SpeakerSelectIndex indexes the speaker-name array directly, so index 0 shows the
                // first entry.
                mixWin.setChName(i, (string)mChComboxArray.GetValue(mChModeList[i].SpeakerSelectIndex));
            }

            // Without any link bit set, the mix dialog opens without loading per-channel slider
            // and switch values.
            if (commonData.settingData.linkState != 0)
            {
                for (byte i = 0; i < GridChannel.CH_MAX; ++i)
                {
                    mixWin.MixVolumeUpdateSlider(i);
                    mixWin.MixVolumeInitOnOffSwitch(i);
                }
            }
            mixWin.setInputBtnState();
            mixWin.ShowDialog();
            mixWin = null;
        }

        /// <summary>
        /// Toggles one channel's phase and sends it. The last digit of the button name gives the
        /// channel, so ch_btn3 flips mChModeList[2] between 0 and 1. The matching branch then fills
        /// that channel's phase struct with mask 1 &lt;&lt; (n - 1) and the new state, and calls
        /// APISetChPhase180.
        /// </summary>
        private void CHPhaseClicked(object sender, RoutedEventArgs e)
        {
            String name = ((Button)e.OriginalSource).Name;
            if (!string.IsNullOrEmpty(name))
            {
                int index = int.Parse(name.Substring(name.Length - 1)) - 1;
                mChModeList[index].TogglePhase = mChModeList[index].TogglePhase == 0 ? 1 : 0;
            }

            if (string.Compare(name, "ch_btn1") == 0)
            {
                commonData.settingData.chPhase1801.ChSelected = 0x01;

                commonData.settingData.chPhase1801.Reserve = (byte)0;
                commonData.settingData.chPhase1801.PhaseState = (byte)mChModeList[0].TogglePhase;
                SelsaVikDSPToolAPI.APISetChPhase180(ref commonData.settingData.chPhase1801);
            }
            else if (string.Compare(name, "ch_btn2") == 0)
            {
                commonData.settingData.chPhase1802.ChSelected = 0x02;

                commonData.settingData.chPhase1802.Reserve = (byte)0;
                commonData.settingData.chPhase1802.PhaseState = (byte)mChModeList[1].TogglePhase;
                SelsaVikDSPToolAPI.APISetChPhase180(ref commonData.settingData.chPhase1802);
            }
            else if (string.Compare(name, "ch_btn3") == 0)
            {
                commonData.settingData.chPhase1803.ChSelected = 0x04;

                commonData.settingData.chPhase1803.Reserve = (byte)0;
                commonData.settingData.chPhase1803.PhaseState = (byte)mChModeList[2].TogglePhase;
                SelsaVikDSPToolAPI.APISetChPhase180(ref commonData.settingData.chPhase1803);
            }
            else if (string.Compare(name, "ch_btn4") == 0)
            {
                commonData.settingData.chPhase1804.ChSelected = 0x08;

                commonData.settingData.chPhase1804.Reserve = (byte)0;
                commonData.settingData.chPhase1804.PhaseState = (byte)mChModeList[3].TogglePhase;
                SelsaVikDSPToolAPI.APISetChPhase180(ref commonData.settingData.chPhase1804);
            }
            else if (string.Compare(name, "ch_btn5") == 0)
            {
                commonData.settingData.chPhase1805.ChSelected = 0x10;

                commonData.settingData.chPhase1805.Reserve = (byte)0;
                commonData.settingData.chPhase1805.PhaseState = (byte)mChModeList[4].TogglePhase;
                SelsaVikDSPToolAPI.APISetChPhase180(ref commonData.settingData.chPhase1805);
            }
            else if (string.Compare(name, "ch_btn6") == 0)
            {
                commonData.settingData.chPhase1806.ChSelected = 0x20;

                commonData.settingData.chPhase1806.Reserve = (byte)0;
                commonData.settingData.chPhase1806.PhaseState = (byte)mChModeList[5].TogglePhase;
                SelsaVikDSPToolAPI.APISetChPhase180(ref commonData.settingData.chPhase1806);
            }
            else if (string.Compare(name, "ch_btn7") == 0)
            {
                commonData.settingData.chPhase1807.ChSelected = 0x40;

                commonData.settingData.chPhase1807.Reserve = (byte)0;
                commonData.settingData.chPhase1807.PhaseState = (byte)mChModeList[6].TogglePhase;
                SelsaVikDSPToolAPI.APISetChPhase180(ref commonData.settingData.chPhase1807);
            }
            else if (string.Compare(name, "ch_btn8") == 0)
            {
                commonData.settingData.chPhase1808.ChSelected = 0x80;

                commonData.settingData.chPhase1808.Reserve = (byte)0;
                commonData.settingData.chPhase1808.PhaseState = (byte)mChModeList[7].TogglePhase;
                SelsaVikDSPToolAPI.APISetChPhase180(ref commonData.settingData.chPhase1808);
            }
        }


        /// <summary>
        /// Lets typed text into the crossover boxes only if it is all digits. Any other text is
        /// marked handled and dropped.
        /// </summary>
        private void FreqTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex reg = new Regex("^[0-9]+$");
            e.Handled = !reg.IsMatch(e.Text);
        }

        /// <summary>
        /// Acts only while the drop-down is open, so selections set from code, such as in
        /// SwichLanguage, do not reassign speakers. The choice is applied to curChNo, which
        /// ChGridGetFocus set when focus entered the combo box's border. The delay unit combo box
        /// also matches this style and is filtered out by name.
        /// </summary>
        private void ChComboxSelected(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox.Name.StartsWith("delay"))
            {
                return;
            }

            int curSelectIndex = comboBox.SelectedIndex;
            if (comboBox.IsDropDownOpen)
            {
                System.Console.WriteLine("\r\n ChComboxSelected curChNo:" + curChNo);
                mChModeList[curChNo - 1].setSpeakerTypeBySelectIndex(curSelectIndex);
                inChSpeakerAssing(curChNo);
            }
        }

        /// <summary>
        /// Copies channel chNo's speaker area and type into the shared assignment struct and sends
        /// it. If both values are 0xff, the model holds no assignment, so nothing is written or
        /// sent.
        /// </summary>
        private void inChSpeakerAssing(byte chNo)
        {
            byte SpeakerArea = mChModeList[chNo - 1].getSpeakerPos();
            byte speakerType = mChModeList[chNo - 1].getSpeakerType();
            if (SpeakerArea == 0xff && speakerType == 0xff)
            {
                return;
            }

            switch (chNo)
            {
                case 1:
                    {
                        commonData.settingData.speakerAssign.CH1SpeakerArea = SpeakerArea;
                        commonData.settingData.speakerAssign.CH1SpeakerType = speakerType;
                        break;
                    }
                case 2:
                    {

                        commonData.settingData.speakerAssign.CH2SpeakerArea = SpeakerArea;
                        commonData.settingData.speakerAssign.CH2SpeakerType = speakerType;
                        break;
                    }
                case 3:
                    {
                        commonData.settingData.speakerAssign.CH3SpeakerArea = SpeakerArea;
                        commonData.settingData.speakerAssign.CH3SpeakerType = speakerType;
                        break;
                    }
                case 4:
                    {
                        commonData.settingData.speakerAssign.CH4SpeakerArea = SpeakerArea;
                        commonData.settingData.speakerAssign.CH4SpeakerType = speakerType;
                        break;
                    }
                case 5:
                    {
                        commonData.settingData.speakerAssign.CH5SpeakerArea = SpeakerArea;
                        commonData.settingData.speakerAssign.CH5SpeakerType = speakerType;
                        break;
                    }
                case 6:
                    {
                        commonData.settingData.speakerAssign.CH6SpeakerArea = SpeakerArea;
                        commonData.settingData.speakerAssign.CH6SpeakerType = speakerType;
                        break;
                    }
                case 7:
                    {
                        commonData.settingData.speakerAssign.CH7SpeakerArea = SpeakerArea;
                        commonData.settingData.speakerAssign.CH7SpeakerType = speakerType;
                        break;
                    }
                case 8:
                    {
                        commonData.settingData.speakerAssign.CH8SpeakerArea = SpeakerArea;
                        commonData.settingData.speakerAssign.CH8SpeakerType = speakerType;
                        break;
                    }
            }

            // Loads the default crossover for the new speaker type into the model and the stored
            // structs before the assignment is sent.
            SendHiLoFreqDivider(chNo, true, true);
            SelsaVikDSPToolAPI.APISetSpeakerAssign(ref commonData.settingData.speakerAssign);
        }

        /// <summary>
        /// Focus entering a channel border selects that channel. Its grid row is the 0-based index,
        /// so row 3 makes curChNo 4. The change path runs only when the channel actually changes,
        /// or once for channel 1 on the first run, and then redraws the chart for the new channel.
        /// </summary>
        private void ChGridGetFocus(object sender, RoutedEventArgs e)
        {
            int index = Grid.GetRow((Border)sender);
            if ((curChNo != (index + 1)) || (curChNo == 1 && isFirstRun))
            {
                curChNo = (byte)(index + 1);
                inChannelChanged();
                isFirstRun = false;
                // Redraws the new channel's curve with force. The caller id 0 only appears in the
                // log.
                updateChartLine(curChNo, 0, true);
            }
        }

        private void ChSelecteFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Rebinds the crossover, EQ and restore controls to the new channel and updates the
        /// selection colours. It then reloads every EQ gain from the stored structs. Any exception
        /// is only logged.
        /// </summary>
        private void inChannelChanged()
        {
            try
            {
                System.Console.WriteLine("\r\n OnChannelChanged OnChannelChanged curChNo:" + curChNo);
                btn_RestoreEQ.DataContext = mChModeList[curChNo - 1];
                EQ_GAIN_grid.DataContext = mChModeList[curChNo - 1];
                Grid_Splite_Freq.DataContext = mChModeList[curChNo - 1];
                inChChangeColor(curChNo - 1);
                InUIUpdateEQData();
            }
            catch (Exception)
            {
                System.Console.WriteLine("\r\n OnChannelChanged error! curChNo:" + curChNo);
            }
        }

        /// <summary>
        /// Marks channel chNo (0-based) and its linked partner as selected and every other channel
        /// as unselected. Channels whose LinkNo points at chNo keep their current state. It then
        /// moves the orange car-view highlight to this channel's label, if that label is in a
        /// panel.
        /// </summary>
        private void inChChangeColor(int chNo)
        {
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                if (i == chNo)
                {
                    // A selected channel selects its partner too, so a linked pair is always
                    // highlighted together.
                    mChModeList[i].IsSelected = (int)GridChannel.SelectType.SELECT;
                    if (mChModeList[i].LinkNo != -1)
                    {
                        mChModeList[mChModeList[i].LinkNo].IsSelected = (int)GridChannel.SelectType.SELECT;
                    }
                }
                else if (mChModeList[i].LinkNo != chNo)
                {
                    mChModeList[i].IsSelected = (int)GridChannel.SelectType.UNSELECT;
                }
            }

            //处理Car校区选择样式
            if (mCarColorLabel != null)
            {
                mCarColorLabel.Foreground = Brushes.White;
            }
            // A label that is not in any car panel (Parent null) gets no highlight, and
            // mCarColorLabel keeps its previous value.
            Label label = mCarLabels[chNo];
            if (label.Parent != null)
            {
                label.Foreground = mColorOrgle;
                mCarColorLabel = label;
            }
        }

        /// <summary>
        /// Puts channel chNo's car-view label into wpanel and shows the light image. The label is
        /// first removed from its old panel. If that panel becomes empty, the image named after the
        /// panel plus "l" is hidden, so panel sub1 hides sub1l. The label turns orange when chNo is
        /// the selected channel.
        /// </summary>
        private void inGridChaeUIUpdateCarSpeaker(Image light, WrapPanel wpanel, int chNo, bool isSet)
        {
            // Clears the old highlight, unless the highlighted label belongs to the selected
            // channel.
            if (mCarColorLabel != null && !mCarColorLabel.Content.Equals(curChNo + ""))
            {
                mCarColorLabel.Foreground = Brushes.White;
            }

            Label carLabel = mCarLabels[chNo];
            WrapPanel parentWrapPanel = carLabel.Parent as WrapPanel;
            if (parentWrapPanel != null)
            {
                parentWrapPanel.Children.Remove(carLabel);
                if (parentWrapPanel.Children.Count == 0)
                {
                    String panelName = parentWrapPanel.Name;
                    (CarGrid.FindName(panelName + "l") as Image).Visibility = Visibility.Hidden;
                }
            }
            wpanel.Children.Add(carLabel);
            if ((curChNo) == (chNo + 1))
            {
                carLabel.Foreground = mColorOrgle;
                mCarColorLabel = carLabel;
            }
            light.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Called through IMcuCallback. Off the UI thread, the update runs synchronously through
        /// Dispatcher.Invoke; on the UI thread, it runs directly.
        /// </summary>
        void IMcuCallback.GridChaeUIUpdateCarSpeaker(int chNo, byte speakerPos, byte speadkerType, bool isSet)
        {
            if (this.Dispatcher.Thread != Thread.CurrentThread)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    handGridChaeUIUpdateCarSpeaker(chNo, speakerPos, speadkerType, isSet);
                }));
                return;
            }
            handGridChaeUIUpdateCarSpeaker(chNo, speakerPos, speadkerType, isSet);
        }

        /// <summary>
        /// Maps a speaker type and position pair to the car-view image and panel that show it. Type
        /// 0 with position 0 only removes the channel's label. Type 1, types 2 and 4, and type 3
        /// use positions 2 to 5; type 6 uses 7 and 8; types 7 and 8 use 1 and 6. Any other pair
        /// leaves the label where it is.
        /// </summary>
        private void handGridChaeUIUpdateCarSpeaker(int chNo, byte speakerPos, byte speadkerType, bool isSet)
        {
            switch (speadkerType)
            {
                case 0x00:
                    {
                        if (speakerPos == 0x00)
                        {
                            Label carLabel = mCarLabels[chNo];
                            WrapPanel parentWrapPanel = carLabel.Parent as WrapPanel;
                            if (parentWrapPanel != null)
                            {
                                parentWrapPanel.Children.Remove(carLabel);
                                if (parentWrapPanel.Children.Count == 0)
                                {
                                    String panelName = parentWrapPanel.Name;
                                    (CarGrid.FindName(panelName + "l") as Image).Visibility = Visibility.Hidden;
                                }
                            }
                        }
                        break;
                    }
                case 0x01:
                    {
                        if (speakerPos == 0x02)
                        {
                            inGridChaeUIUpdateCarSpeaker(flwfl, flwf, chNo, isSet);
                        }
                        else if (speakerPos == 0x03)
                        {
                            inGridChaeUIUpdateCarSpeaker(frwfl, frwf, chNo, isSet);
                        }
                        else if (speakerPos == 0x04)
                        {
                            inGridChaeUIUpdateCarSpeaker(rlwfl, rlwf, chNo, isSet);
                        }
                        else if (speakerPos == 0x05)
                        {
                            inGridChaeUIUpdateCarSpeaker(rrwfl, rrwf, chNo, isSet);
                        }
                        break;
                    }
                case 0x02:
                case 0x04:

                    if (speakerPos == 0x02)
                    {
                        inGridChaeUIUpdateCarSpeaker(flmrl, flmr, chNo, isSet);
                    }
                    else if (speakerPos == 0x03)
                    {
                        inGridChaeUIUpdateCarSpeaker(frmrl, frmr, chNo, isSet);
                    }
                    else if (speakerPos == 0x04)
                    {
                        inGridChaeUIUpdateCarSpeaker(rlmrl, rlmr, chNo, isSet);
                    }
                    else if (speakerPos == 0x05)
                    {
                        inGridChaeUIUpdateCarSpeaker(rrmrl, rrmr, chNo, isSet);
                    }
                    break;
                case 0x03:
                    {
                        if (speakerPos == 0x02)
                        {
                            inGridChaeUIUpdateCarSpeaker(fltwl, fltw, chNo, isSet);
                        }
                        else if (speakerPos == 0x03)
                        {
                            inGridChaeUIUpdateCarSpeaker(frtwl, frtw, chNo, isSet);
                        }
                        else if (speakerPos == 0x04)
                        {
                            inGridChaeUIUpdateCarSpeaker(rltwl, rltw, chNo, isSet);
                        }
                        else if (speakerPos == 0x05)
                        {
                            inGridChaeUIUpdateCarSpeaker(rrtwl, rrtw, chNo, isSet);
                        }
                        break;
                    }
                case 0x06:
                    {
                        if (speakerPos == 0x07)
                        {
                            inGridChaeUIUpdateCarSpeaker(sub1l, sub1, chNo, isSet);
                        }
                        else if (speakerPos == 0x08)
                        {
                            inGridChaeUIUpdateCarSpeaker(sub2l, sub2, chNo, isSet);
                        }
                        break;
                    }
                case 0x07:
                case 0x08:
                    {
                        if (speakerPos == 0x01)
                        {
                            inGridChaeUIUpdateCarSpeaker(fcl, fc, chNo, isSet);
                        }
                        else if (speakerPos == 0x06)
                        {
                            inGridChaeUIUpdateCarSpeaker(rcl, rc, chNo, isSet);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Releasing the thumb reruns the value handler, so the final position is sent.
        /// </summary>
        private void MainVolDragCompleted(object sender, RoutedEventArgs e)
        {
            MainVolSliderChanged(sender, null);
        }

        /// <summary>
        /// Sends the master volume only while the slider has focus. Values written from code, such
        /// as the device report in DLLUpdateUI, are therefore not sent back. Slider dB maps to the
        /// device byte as (60 + dB) * 2, so -20 gives 80 and 0 gives 120.
        /// </summary>
        private void MainVolSliderChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if ((sender as Slider).IsFocused)
            {

                double VolValue = slider_vol.Value;
                byte volMcu = (byte)((60 + VolValue) * 2);
                SelsaVikDSPToolAPI.APISetMainVolume(volMcu);
                mDevice.Volumn = (float)VolValue;
                System.Console.WriteLine("\r\n VolValueChanged volMcu" + volMcu + " sliderVol:" + VolValue);
            }
        }

        public void UISetMainVol(byte mainVol)
        {
            mDevice.Volumn = mainVol;
        }

        /// <summary>
        /// Reloads curChNo's EQ gains into its model. Bands 0–20 come from the channel's input EQ
        /// array; bands 21 and up come from its channel EQ array at band - 21. Each raw 16-bit
        /// value minus 150, divided by 10, gives dB, so raw 150 is 0 dB and raw 270 is +12.0 dB. A
        /// final ALL invalidation follows the per-band gains.
        /// </summary>
        private void InUIUpdateEQData()
        {
            commonData._InChEqState[] inChEqState = new commonData._InChEqState[21];
            commonData._InChEqState[] chEqState = new commonData._InChEqState[10];

            switch (curChNo)
            {
                case 1:
                    inChEqState = commonData.settingData.inEqState1;
                    chEqState = commonData.settingData.chEqState1;
                    break;

                case 2:
                    inChEqState = commonData.settingData.inEqState2;
                    chEqState = commonData.settingData.chEqState2;
                    break;

                case 3:
                    inChEqState = commonData.settingData.inEqState3;
                    chEqState = commonData.settingData.chEqState3;
                    break;
                case 4:
                    inChEqState = commonData.settingData.inEqState4;
                    chEqState = commonData.settingData.chEqState4;
                    break;
                case 5:
                    inChEqState = commonData.settingData.inEqState5;
                    chEqState = commonData.settingData.chEqState5;
                    break;
                case 6:
                    inChEqState = commonData.settingData.inEqState6;
                    chEqState = commonData.settingData.chEqState6;
                    break;
                case 7:
                    inChEqState = commonData.settingData.inEqState7;
                    chEqState = commonData.settingData.chEqState7;
                    break;
                case 8:
                    inChEqState = commonData.settingData.inEqState8;
                    chEqState = commonData.settingData.chEqState8;
                    break;
            }

            // 31 bands in total, indices 0 to 30.
            for (byte band = 0; band < GridChannel.BAND_MAX; band++)
            {
                double gainValue;
                if(band < 21) {
                    gainValue = (inChEqState[band].GainH << 8 | inChEqState[band].GainL) - 150;
                }
                else {
                    gainValue = (chEqState[band - 21].GainH << 8 | chEqState[band - 21].GainL) - 150;
                }
                gainValue = gainValue / 10;
                mChModeList[curChNo - 1].invalidata(GridChannel.UPTYPE.GAIN, band, (float)gainValue);
            }
            mChModeList[curChNo - 1].invalidata(GridChannel.UPTYPE.ALL);
        }

        /// <summary>
        /// Toggles master mute based on the stored muteState, not on the model, then copies the new
        /// state into mDevice.IsMute.
        /// </summary>
        private void OnClickTotalVolMute(object sender, RoutedEventArgs e)
        {
            if (commonData.settingData.muteState == 1)
            {
                SelsaVikDSPToolAPI.APISetMuteState(0);
                mDevice.IsMute = false;
            }
            else
            {
                SelsaVikDSPToolAPI.APISetMuteState(1);
                mDevice.IsMute = true;
            }
        }

        /// <summary>
        /// Links or unlinks a channel pair. The last digit n of the button name picks channels 2n
        /// and 2n + 1 (0-based), so ch_link2 covers channels 5 and 6. Both channels need a speaker
        /// chosen (index 1 or more). A linked pair asks for confirmation and unlinks. An unlinked
        /// pair opens WindowLinker, whose copy type decides which channel is copied to the other.
        /// In both cases the full link mask from getLinkedCh is sent.
        /// </summary>
        private void CHLinkerClicked(object sender, RoutedEventArgs e)
        {
            Button btnSender = sender as Button;
            String name = btnSender.Name;
            int index = int.Parse(name.Substring(name.Length - 1)) * 2;
            if (mChModeList[index].SpeakerSelectIndex < 1 || mChModeList[index + 1].SpeakerSelectIndex < 1)
            {
                ShowTipBox(TryFindResource("error_tip_speaker") as string);
                return;
            }
            if (mChModeList[index].LinkNo != -1)
            {
                // Confirmation uses the TIPS4 box; any answer other than YES keeps the link.
                WindowAbout dlg = new WindowAbout(WindowAbout.WType.TIPS4, TryFindResource("cancel_link") as string);
                dlg.ShowDialog();
                if (dlg.getResult() == (int)WindowResult.YES)
                {
                    // Unlinking clears the linker result and hides the other curves on the chart,
                    // keeping the current channel's.
                    WindowLinker.setWindowLinkerResult(0);
                    chartDraw.hideOtherLine(curChNo - 1);

                    mChModeList[index].linkToOther(null, true);
                    mDevice.IsAdjust = false;
                    // index is 0-based and curChNo is 1-based. A partner that is not the current
                    // channel loses its selected look.
                    if (index!= (curChNo -1))
                    {
                        mChModeList[index].IsSelected = (int)GridChannel.SelectType.UNSELECT;
                    }
                    if ((index + 1) != (curChNo - 1))
                    {
                        mChModeList[index + 1].IsSelected = (int)GridChannel.SelectType.UNSELECT;
                    }
                    btnSender.Tag = "null";

                    //获取所有配对关系
                    commonData.settingData.copyParamter.ChSelected = getLinkedCh();
                    // DataType and copy direction go out as 0 when unlinking; only ChSelected
                    // carries the new pairing.
                    commonData.settingData.copyParamter.DataType = (byte)0;
                    commonData.settingData.copyParamter.DataCopyDirection = (byte)0;
                    SelsaVikDSPToolAPI.APISetCopyParameter(ref commonData.settingData.copyParamter);
                }
            }
            else
            {
                WindowLinker linker = new WindowLinker();
                linker.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                linker.ShowDialog();
                // Result 1 means the user confirmed the link in WindowLinker; any other result
                // leaves both channels unchanged.
                if (WindowLinker.getWindowLinkerResult() == 1)
                {
                    //复制方向 0：通道1复制给通道2 1：通道2复制给通道1
                    commonData.settingData.copyParamter.DataCopyDirection = (byte)WindowLinker.GetCopyType();
                    // The source channel calls linkToOther with its partner as the target.
                    if (commonData.settingData.copyParamter.DataCopyDirection == 0)
                    {
                        mChModeList[index].linkToOther(mChModeList[index + 1], true);
                    }
                    else
                    {
                        mChModeList[index + 1].linkToOther(mChModeList[index], true);
                    }

                    mDevice.IsAdjust = true;
                    // Highlights both channels when the current channel is in this pair. index + 1
                    // and index + 2 convert the pair's 0-based indices to curChNo's 1-based
                    // numbering.
                    if (index + 1 == curChNo || index + 2 == curChNo)
                    {
                        mChModeList[index].IsSelected = (int)GridChannel.SelectType.SELECT;
                        mChModeList[index + 1].IsSelected = (int)GridChannel.SelectType.SELECT;
                    }
                    // Redraws the current channel because its pairing changed; 9 only labels the
                    // log.
                    updateChartLine(curChNo, 9, true);
                    btnSender.Tag = "Selected";

                    commonData.settingData.copyParamter.ChSelected = getLinkedCh();
                    commonData.settingData.copyParamter.DataType = (byte)0;
                    SelsaVikDSPToolAPI.APISetCopyParameter(ref commonData.settingData.copyParamter);
                }
            }
            System.Console.WriteLine("CHLinkerClicked ====:");
            // The EQ view is reloaded on every path, including a cancelled dialog.
            InUIUpdateEQData();
        }

        /// <summary>
        /// Builds the link mask. For each pair whose first channel has a partner, both bits are
        /// set; for example, pairs 0/1 and 4/5 linked give 0x03 | 0x30 = 0x33. An unlinked set of
        /// channels gives 0.
        /// </summary>
        private byte getLinkedCh()
        {
            byte chSel = 0;
            for (int i = 0; i < GridChannel.CH_MAX; i += 2)
            {
                if (mChModeList[i].LinkNo != -1)
                {
                    chSel = (byte)(chSel | (0x01 << (i + 1)) | (0x01 << i));
                }
            }
            return chSel;
        }

        /// <summary>
        /// Redraws the crossover curve of channel chno (1-based) and refreshes its IsBypassEQ flag.
        /// The flag is 0 when every EQ gain is exactly 0 and becomes 1 as soon as one band differs.
        /// chno 0, or a chart not created yet, returns without doing anything. callerID only
        /// appears in the log.
        /// </summary>
        private void updateChartLine(int chno, byte callerID, bool forceUpdate)
        {
            if (chno == 0 || chartDraw == null)
            {
                return;
            }
            System.Console.WriteLine("updateChartLine chNo:" + chno + " callerID:" + callerID);
            chartDraw.drawPath(chno - 1, mChModeList[chno - 1].HiPassFreq, mChModeList[chno - 1].HiSlopeIndex,
                mChModeList[chno - 1].LowPassFreq, mChModeList[chno - 1].LowSlopeIndex, forceUpdate);

            mChModeList[chno - 1].IsBypassEQ = 0;
            foreach (float eqGain in mChModeList[chno - 1].Gains)
            {
                if (eqGain != 0f)
                {
                    mChModeList[chno - 1].IsBypassEQ = 1;
                    break;
                }
            }
        }

        /// <summary>
        /// Handles a slope change for curChNo; the RemovedItems check skips the first selection
        /// made at load. The index goes to the channel model and, if linked, to the partner, whose
        /// curve is redrawn. The channel's stored slope struct gets a mask that includes the
        /// partner. The API call is made only while the drop-down is open, so changes set from code
        /// stay local.
        /// </summary>
        private void SlopComboxSelectChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
            {
                ComboBox mCombox = sender as ComboBox;
                int selectindex = mCombox.SelectedIndex;
                bool isHiPass = false;
                byte otherChNo = GetLinkedChNo(curChNo);

                if (string.Compare(mCombox.Name, "HiPassSlope") == 0)
                {
                    isHiPass = true;
                    mChModeList[curChNo - 1].HiSlopeIndex = selectindex;
                    if (otherChNo != 0xff)
                    {
                        mChModeList[otherChNo].HiSlopeIndex = selectindex;
                        // The partner index is 0-based, so 1 is added for updateChartLine; 11 and
                        // 12 only label the log.
                        updateChartLine(otherChNo + 1, 11, false);
                    }
                }
                else
                {
                    mChModeList[curChNo - 1].LowSlopeIndex = selectindex;
                    if (otherChNo != 0xff)
                    {
                        mChModeList[otherChNo].LowSlopeIndex = selectindex;
                        updateChartLine(otherChNo + 1, 12, false);
                    }
                }
                // The current curve is redrawn only for a change made in the open drop-down, the
                // same condition as the send below.
                if (mCombox.IsDropDownOpen)
                {
                    updateChartLine(curChNo, 1, false);
                }

                // Each case fills the channel's own slope struct. SetChannelData sets ChSelected;
                // for example, channel 3 linked to index 3 gives 0x0C. Then Reserve is set to 0
                // and SlopeValue to the new index.
                switch (curChNo)
                {
                    case 0x01:
                        if (isHiPass)
                        {
                            SetChannelData(ref commonData.settingData.highSlope1, curChNo);
                            commonData.settingData.highSlope1.Reserve = (byte)0;
                            commonData.settingData.highSlope1.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetHighSlope(ref commonData.settingData.highSlope1);
                            }
                        }
                        else
                        {
                            SetChannelData(ref commonData.settingData.lowSlope1, curChNo);
                            commonData.settingData.lowSlope1.Reserve = (byte)0;
                            commonData.settingData.lowSlope1.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetLowSlope(ref commonData.settingData.lowSlope1);
                            }
                        }
                        break;
                    case 0x02:
                        if (isHiPass)
                        {
                            SetChannelData(ref commonData.settingData.highSlope2, curChNo);
                            commonData.settingData.highSlope2.Reserve = (byte)0;
                            commonData.settingData.highSlope2.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetHighSlope(ref commonData.settingData.highSlope2);
                            }
                        }
                        else
                        {
                            SetChannelData(ref commonData.settingData.lowSlope2, curChNo);
                            commonData.settingData.lowSlope2.Reserve = (byte)0;
                            commonData.settingData.lowSlope2.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetLowSlope(ref commonData.settingData.lowSlope2);
                            }
                        }
                        break;
                    case 0x03:
                        if (isHiPass)
                        {
                            SetChannelData(ref commonData.settingData.highSlope3, curChNo);
                            commonData.settingData.highSlope3.Reserve = (byte)0;
                            commonData.settingData.highSlope3.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetHighSlope(ref commonData.settingData.highSlope3);
                            }
                        }
                        else
                        {
                            SetChannelData(ref commonData.settingData.lowSlope3, curChNo);
                            commonData.settingData.lowSlope3.Reserve = (byte)0;
                            commonData.settingData.lowSlope3.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetLowSlope(ref commonData.settingData.lowSlope3);
                            }
                        }
                        break;
                    case 0x04:
                        if (isHiPass)
                        {
                            SetChannelData(ref commonData.settingData.highSlope4, curChNo);
                            commonData.settingData.highSlope4.Reserve = (byte)0;
                            commonData.settingData.highSlope4.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetHighSlope(ref commonData.settingData.highSlope4);
                            }
                        }
                        else
                        {
                            SetChannelData(ref commonData.settingData.lowSlope4, curChNo);
                            commonData.settingData.lowSlope4.Reserve = (byte)0;
                            commonData.settingData.lowSlope4.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetLowSlope(ref commonData.settingData.lowSlope4);
                            }
                        }
                        break;
                    case 0x05:
                        if (isHiPass)
                        {
                            SetChannelData(ref commonData.settingData.highSlope5, curChNo);
                            commonData.settingData.highSlope5.Reserve = (byte)0;
                            commonData.settingData.highSlope5.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetHighSlope(ref commonData.settingData.highSlope5);
                            }
                        }
                        else
                        {
                            SetChannelData(ref commonData.settingData.lowSlope5, curChNo);
                            commonData.settingData.lowSlope5.Reserve = (byte)0;
                            commonData.settingData.lowSlope5.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetLowSlope(ref commonData.settingData.lowSlope5);
                            }
                        }
                        break;
                    case 0x06:
                        if (isHiPass)
                        {
                            SetChannelData(ref commonData.settingData.highSlope6, curChNo);
                            commonData.settingData.highSlope6.Reserve = (byte)0;
                            commonData.settingData.highSlope6.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetHighSlope(ref commonData.settingData.highSlope6);
                            }
                        }
                        else
                        {
                            SetChannelData(ref commonData.settingData.lowSlope6, curChNo);
                            commonData.settingData.lowSlope6.Reserve = (byte)0;
                            commonData.settingData.lowSlope6.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetLowSlope(ref commonData.settingData.lowSlope6);
                            }
                        }
                        break;
                    case 0x07:
                        if (isHiPass)
                        {
                            SetChannelData(ref commonData.settingData.highSlope7, curChNo);
                            commonData.settingData.highSlope7.Reserve = (byte)0;
                            commonData.settingData.highSlope7.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetHighSlope(ref commonData.settingData.highSlope7);
                            }
                        }
                        else
                        {
                            SetChannelData(ref commonData.settingData.lowSlope7, curChNo);
                            commonData.settingData.lowSlope7.Reserve = (byte)0;
                            commonData.settingData.lowSlope7.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetLowSlope(ref commonData.settingData.lowSlope7);
                            }
                        }
                        break;
                    case 0x08:
                        if (isHiPass)
                        {
                            SetChannelData(ref commonData.settingData.highSlope8, curChNo);
                            commonData.settingData.highSlope8.Reserve = (byte)0;
                            commonData.settingData.highSlope8.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetHighSlope(ref commonData.settingData.highSlope8);
                            }
                        }
                        else
                        {
                            SetChannelData(ref commonData.settingData.lowSlope8, curChNo);
                            commonData.settingData.lowSlope8.Reserve = (byte)0;
                            commonData.settingData.lowSlope8.SlopeValue = (byte)selectindex;
                            if (mCombox.IsDropDownOpen)
                            {
                                SelsaVikDSPToolAPI.APISetLowSlope(ref commonData.settingData.lowSlope8);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Up and Down arrows change the selected channel's crossover frequency by 1 Hz in the
        /// model. The change is applied at once through the commit path, which clamps it to
        /// 20–20000.
        /// </summary>
        private void TextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                TextBox txtBox = sender as TextBox;
                if (e.Key == Key.Down)
                {
                    if (txtBox.Name == "LoPassFreq")
                    {
                        mChModeList[curChNo - 1].LowPassFreq = mChModeList[curChNo - 1].LowPassFreq - 1;
                    }
                    else
                    {
                        mChModeList[curChNo - 1].HiPassFreq = mChModeList[curChNo - 1].HiPassFreq - 1;
                    }
                }
                else
                {
                    if (txtBox.Name == "LoPassFreq")
                    {
                        mChModeList[curChNo - 1].LowPassFreq = mChModeList[curChNo - 1].LowPassFreq + 1;
                    }
                    else
                    {
                        mChModeList[curChNo - 1].HiPassFreq = mChModeList[curChNo - 1].HiPassFreq + 1;
                    }
                }
                OnFreqTextBoxLostFocus(sender, null);
            }
        }

        /// <summary>
        /// Return commits the typed frequency without leaving the box.
        /// </summary>
        private void TextKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                OnFreqTextBoxLostFocus(sender, null);
            }
        }

        /// <summary>
        /// Down opens a closed slope list. Once the list is open, selection changes go to the
        /// device through SlopComboxSelectChanged.
        /// </summary>
        private void ComBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                ComboBox comboBox = sender as ComboBox;
                if (!comboBox.IsDropDownOpen)
                {
                    comboBox.IsDropDownOpen = true;
                }
            }
        }

        /// <summary>
        /// Moves focus between sliders with the arrow keys. Despite its name, it is wired to
        /// PreviewKeyDown; marking Up and Down handled stops the slider's own value change. The
        /// last character of the name is the channel. Down goes through level sliders 1 to 8, then
        /// delay sliders 1 to 8, then the EQ grid's F0 box, or G0 if F0 cannot take focus. Up goes
        /// back, and Up on level slider 1 only swallows the key.
        /// </summary>
        private void SliderKeyUp(object sender, KeyEventArgs e)
        {
            String name = (sender as Slider).Name;
            bool isDelaySLider = name.StartsWith("slider_DelayCh");
            int index = int.Parse(name.Substring(name.Length - 1));
            if (e.Key == Key.Down)
            {
                e.Handled = true;
                switch (index)
                {
                    case 1:
                        if (isDelaySLider)
                        {
                            slider_DelayCh2.Focus();
                        }
                        else
                        {
                            ch_slb2.Focus();
                        }
                        break;
                    case 2:
                        if (isDelaySLider)
                        {
                            slider_DelayCh3.Focus();
                        }
                        else
                        {
                            ch_slb3.Focus();
                        }
                        break;
                    case 3:
                        if (isDelaySLider)
                        {
                            slider_DelayCh4.Focus();
                        }
                        else
                        {
                            ch_slb4.Focus();
                        }
                        break;
                    case 4:
                        if (isDelaySLider)
                        {
                            slider_DelayCh5.Focus();
                        }
                        else
                        {
                            ch_slb5.Focus();
                        }
                        break;
                    case 5:
                        if (isDelaySLider)
                        {
                            slider_DelayCh6.Focus();
                        }
                        else
                        {
                            ch_slb6.Focus();
                        }
                        break;
                    case 6:
                        if (isDelaySLider)
                        {
                            slider_DelayCh7.Focus();
                        }
                        else
                        {
                            ch_slb7.Focus();
                        }
                        break;
                    case 7:
                        if (isDelaySLider)
                        {
                            slider_DelayCh8.Focus();
                        }
                        else
                        {
                            ch_slb8.Focus();
                        }
                        break;
                    case 8:
                        if (isDelaySLider)
                        {
                            TextBox freqBox = EQ_GAIN_grid.FindName("F0") as TextBox;
                            if (freqBox.Focusable)
                            {
                                freqBox.Focus();
                            }
                            else
                            {
                                (EQ_GAIN_grid.FindName("G0") as TextBox).Focus();
                            }
                        }
                        else
                        {
                            slider_DelayCh1.Focus();
                        }
                        break;
                }
            }
            else if (e.Key == Key.Up)
            {
                e.Handled = true;
                switch (index)
                {
                    case 1:
                        if (isDelaySLider)
                        {
                            ch_slb8.Focus();
                        }
                        break;
                    case 2:
                        if (isDelaySLider)
                        {
                            slider_DelayCh1.Focus();
                        }
                        else
                        {
                            ch_slb1.Focus();
                        }
                        break;
                    case 3:
                        if (isDelaySLider)
                        {
                            slider_DelayCh2.Focus();
                        }
                        else
                        {
                            ch_slb2.Focus();
                        }
                        break;
                    case 4:
                        if (isDelaySLider)
                        {
                            slider_DelayCh3.Focus();
                        }
                        else
                        {
                            ch_slb3.Focus();
                        }
                        break;
                    case 5:
                        if (isDelaySLider)
                        {
                            slider_DelayCh4.Focus();
                        }
                        else
                        {
                            ch_slb4.Focus();
                        }
                        break;
                    case 6:
                        if (isDelaySLider)
                        {
                            slider_DelayCh5.Focus();
                        }
                        else
                        {
                            ch_slb5.Focus();
                        }
                        break;
                    case 7:
                        if (isDelaySLider)
                        {
                            slider_DelayCh6.Focus();
                        }
                        else
                        {
                            ch_slb6.Focus();
                        }
                        break;
                    case 8:
                        if (isDelaySLider)
                        {
                            slider_DelayCh7.Focus();
                        }
                        else
                        {
                            ch_slb7.Focus();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Puts the caret two characters before the end of the frequency text.
        /// </summary>
        private void onFreqGotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length - 2;
        }

        /// <summary>
        /// Commits a crossover frequency for curChNo, reading it from the channel model rather than
        /// the text. A value below 20 or above 20000 is clamped in the model and the method
        /// returns. A value in range is copied to any linked channel and both curves are redrawn.
        /// The value is then split into bytes, so 1000 gives FreqH 0x03 and FreqL 0xE8, and the
        /// channel's high or low struct is sent with a mask that covers the partner.
        /// </summary>
        private void OnFreqTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            bool isHiPass = false;
            int iChangeFreq=0;

            if (string.Compare(txtBox.Name, "HiPassFreq") == 0)
            {
                isHiPass = true;
                iChangeFreq = mChModeList[curChNo - 1].HiPassFreq;

                if (iChangeFreq < 20)
                {
                    mChModeList[curChNo - 1].HiPassFreq = 20;
                    txtBox.SelectionStart = txtBox.Text.Length - 2;
                    return;
                }
                else if (iChangeFreq > 20000)
                {
                    mChModeList[curChNo - 1].HiPassFreq = 20000;
                    txtBox.SelectionStart = txtBox.Text.Length - 2;
                    return;
                }
                else
                {
                    txtBox.SelectionStart = txtBox.Text.Length - 2;
                }
            }
            else
            {
                iChangeFreq = mChModeList[curChNo - 1].LowPassFreq;
                if (iChangeFreq < 20)
                {
                    mChModeList[curChNo - 1].LowPassFreq = 20;
                    txtBox.SelectionStart = txtBox.Text.Length - 2;
                    return;
                }
                else if (iChangeFreq > 20000)
                {
                    mChModeList[curChNo - 1].LowPassFreq = 20000;
                    txtBox.SelectionStart = txtBox.Text.Length - 2;
                    return;
                }
                else
                {
                    txtBox.SelectionStart = txtBox.Text.Length - 2;
                }
            }

            // 0-based partner index, or 0xff when the channel is unlinked.
            byte otherChNo = GetLinkedChNo(curChNo);

            if (isHiPass)
            {
                // Writes the same value back to the current channel and copies it to the partner,
                // if there is one.
                mChModeList[curChNo - 1].HiPassFreq = iChangeFreq;
                if (otherChNo != 0xff)
                {
                    mChModeList[otherChNo].HiPassFreq = iChangeFreq;
                }
            }
            else
            {
                mChModeList[curChNo - 1].LowPassFreq = iChangeFreq;
                if (otherChNo != 0xff)
                {
                    mChModeList[otherChNo].LowPassFreq = iChangeFreq;
                }
            }

            // Redraws the partner curve first, then the current one; caller ids 22 and 2 only
            // label the log.
            if (otherChNo != 0xff)
            {
                updateChartLine(otherChNo + 1, 22, false);
            }
            updateChartLine(curChNo, 2, false);

            byte tempFreqH = (byte)((iChangeFreq >> 8) & 0xff);
            byte tempFreqL = (byte)((iChangeFreq) & 0xff);

            // High-pass uses SetLinkChannelData and low-pass uses the _LowFreq overload of
            // SetChannelData; both produce the same mask. For channels 7 and 8 the mask is set
            // before the bytes. The result is the same, because the mask and the bytes are
            // separate fields.
            switch (curChNo)
            {
                case 0x01:
                    if (isHiPass)
                    {
                        commonData.settingData.highFreq1.FreqH = tempFreqH;
                        commonData.settingData.highFreq1.FreqL = tempFreqL;

                        SetLinkChannelData(ref commonData.settingData.highFreq1, curChNo);
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq1);
                    }
                    else
                    {
                        commonData.settingData.lowFreq1.FreqH = tempFreqH;
                        commonData.settingData.lowFreq1.FreqL = tempFreqL;
                        SetChannelData(ref commonData.settingData.lowFreq1, curChNo);
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq1);
                    }
                    break;
                case 0x02:
                    if (isHiPass)
                    {
                        commonData.settingData.highFreq2.FreqH = tempFreqH;
                        commonData.settingData.highFreq2.FreqL = tempFreqL;
                        SetLinkChannelData(ref commonData.settingData.highFreq2, curChNo);
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq2);
                    }
                    else
                    {
                        commonData.settingData.lowFreq2.FreqH = tempFreqH;
                        commonData.settingData.lowFreq2.FreqL = tempFreqL;
                        SetChannelData(ref commonData.settingData.lowFreq2, curChNo);
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq2);
                    }
                    break;
                case 0x03:
                    if (isHiPass)
                    {
                        commonData.settingData.highFreq3.FreqH = tempFreqH;
                        commonData.settingData.highFreq3.FreqL = tempFreqL;

                        SetLinkChannelData(ref commonData.settingData.highFreq3, curChNo);
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq3);
                    }
                    else
                    {
                        commonData.settingData.lowFreq3.FreqH = tempFreqH;
                        commonData.settingData.lowFreq3.FreqL = tempFreqL;

                        SetChannelData(ref commonData.settingData.lowFreq3, curChNo);
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq3);
                    }
                    break;
                case 0x04:
                    if (isHiPass)
                    {
                        commonData.settingData.highFreq4.FreqH = tempFreqH;
                        commonData.settingData.highFreq4.FreqL = tempFreqL;

                        SetLinkChannelData(ref commonData.settingData.highFreq4, curChNo);
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq4);
                    }
                    else
                    {
                        commonData.settingData.lowFreq4.FreqH = tempFreqH;
                        commonData.settingData.lowFreq4.FreqL = tempFreqL;

                        SetChannelData(ref commonData.settingData.lowFreq4, curChNo);
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq4);
                    }
                    break;
                case 0x05:
                    if (isHiPass)
                    {
                        commonData.settingData.highFreq5.FreqH = tempFreqH;
                        commonData.settingData.highFreq5.FreqL = tempFreqL;

                        SetLinkChannelData(ref commonData.settingData.highFreq5, curChNo);
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq5);
                    }
                    else
                    {
                        commonData.settingData.lowFreq5.FreqH = tempFreqH;
                        commonData.settingData.lowFreq5.FreqL = tempFreqL;

                        SetChannelData(ref commonData.settingData.lowFreq5, curChNo);
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq5);
                    }
                    break;
                case 0x06:
                    if (isHiPass)
                    {
                        commonData.settingData.highFreq6.FreqH = tempFreqH;
                        commonData.settingData.highFreq6.FreqL = tempFreqL;

                        SetLinkChannelData(ref commonData.settingData.highFreq6, curChNo);
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq6);
                    }
                    else
                    {
                        commonData.settingData.lowFreq6.FreqH = tempFreqH;
                        commonData.settingData.lowFreq6.FreqL = tempFreqL;

                        SetChannelData(ref commonData.settingData.lowFreq6, curChNo);
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq6);
                    }
                    break;
                case 0x07:
                    if (isHiPass)
                    {
                        SetLinkChannelData(ref commonData.settingData.highFreq7, curChNo);
                        commonData.settingData.highFreq7.FreqH = tempFreqH;
                        commonData.settingData.highFreq7.FreqL = tempFreqL;
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq7);
                    }
                    else
                    {
                        SetChannelData(ref commonData.settingData.lowFreq7, curChNo);
                        commonData.settingData.lowFreq7.FreqH = tempFreqH;
                        commonData.settingData.lowFreq7.FreqL = tempFreqL;
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq7);
                    }
                    break;
                case 0x08:
                    if (isHiPass)
                    {
                        SetLinkChannelData(ref commonData.settingData.highFreq8, curChNo);
                        commonData.settingData.highFreq8.FreqH = tempFreqH;
                        commonData.settingData.highFreq8.FreqL = tempFreqL;

                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq8);
                    }
                    else
                    {
                        SetChannelData(ref commonData.settingData.lowFreq8, curChNo);
                        commonData.settingData.lowFreq8.FreqH = tempFreqH;
                        commonData.settingData.lowFreq8.FreqL = tempFreqL;

                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq8);
                    }
                    break;
            }
        }

        /// <summary>
        /// Closes any earlier tip box and shows a new one modally. The call returns only when the
        /// user closes the box, or when a DLLUpdateUI handler calls Close on tipsBox.
        /// </summary>
        private void ShowTipBox(String strTips)
        {
            if (tipsBox != null)
            {
                tipsBox.Close();
            }
            tipsBox = new WindowAbout(WindowAbout.WType.TIPS2, strTips);
            tipsBox.ShowDialog();
        }

        /// <summary>
        /// Refreshes the exists flag of every scene button from the scene bit mask. Scene numbers
        /// passed to CurSceneIsEmpty count from 1.
        /// </summary>
        private void UISetSceneBtnExistStatus()
        {
            bool isEmpty = false;

            for (int i = 0; i < commonData.MAX_SCENE_COUNT; i++)
            {
                isEmpty = CurSceneIsEmpty((byte)(i + 1));
                mDevice.sceneExistChanged(i, !isEmpty);
            }
        }

        /// <summary>
        /// Sets or clears the bit for scene curScene in the 16-bit scene mask, then sends the whole
        /// mask. Scenes 1–8 are in the high byte, so scene 3 uses bit 10. Scenes 9 and up are in
        /// the low byte, so scene 9 uses bit 0 and scene 10 bit 1. CurSceneIsEmpty reads the same
        /// layout.
        /// </summary>
        private void SetSceneStatusToMcu(byte curScene, bool bExist)
        {
            byte pos = 0;
            if (curScene <= 8)
            {
                pos = (byte)((curScene - 1) + 8);
            }
            else
            {
                pos = (byte)((curScene - 1) - 8);
            }

            if (bExist)
            {
                commonData.settingData.curScene = (UInt16)(commonData.settingData.curScene | (0x01 << pos));
            }
            else
            {
                commonData.settingData.curScene = (UInt16)(commonData.settingData.curScene & ~(0x01 << pos));
            }

            SelsaVikDSPToolAPI.APISetCurScene(commonData.settingData.curScene);
        }

        /// <summary>
        /// Asks the user for a target scene, makes it current and selected, and asks the device to
        /// save the current settings there. The tip box blocks until the cmdSendSavePreset report
        /// closes it. That report also sets the scene's bit through SetSceneStatusToMcu.
        /// </summary>
        private void OnSceneBtnWrite(object sender, RoutedEventArgs e)
        {
            mSceneWin = new WindowSceneSel();
            mSceneWin.setDataContext(mDevice);
            mSceneWin.ShowDialog();
            if (mSceneWin.getResult() == (int)WindowResult.YES)
            {
                curScenePos = (byte)mSceneWin.getSelectScenePos();
                mDevice.SeldScene = curScenePos;
                mDevice.CurScene = curScenePos;
                // The exists flag is read from the mask as it is before the device confirms the
                // save.
                mDevice.sceneExistChanged(mDevice.SeldScene - 1, !CurSceneIsEmpty(curScenePos));
                SelsaVikDSPToolAPI.APISetSavePreset(0, curScenePos);
                string strInfo = TryFindResource("data_exchange") as string;
                ShowTipBox(strInfo);
            }
        }

        /// <summary>
        /// Heights of the rows for channels 7 and 8, recorded when they are first laid out.
        /// SceneChangeTest uses them to restore the rows after collapsing them.
        /// </summary>
        private double row6Height;
        private double row7Height;

        /// <summary>
        /// Shows six or eight channel rows. Type 2 hides the channel 7 and 8 chart buttons, sets
        /// both channels to speaker index 0, sends their assignments and collapses rows 6 and 7 to
        /// zero height. Any other type restores the saved heights if the rows are collapsed.
        /// </summary>
        private void SceneChangeTest(int type)
        {
            // Heights are recorded only once, and only after layout has given row 6 a real height.
            if (row6Height < 1 && midChannelGrid.RowDefinitions[6].ActualHeight > 0)
            {
                row6Height = midChannelGrid.RowDefinitions[6].ActualHeight;
                row7Height = midChannelGrid.RowDefinitions[7].ActualHeight;
            }
            if (type == 2)
            {
                chline7.Visibility = Visibility.Hidden;
                chline8.Visibility = Visibility.Hidden;
                mChModeList[6].setSpeakerTypeBySelectIndex(0);
                inChSpeakerAssing(7);
                mChModeList[7].setSpeakerTypeBySelectIndex(0);
                inChSpeakerAssing(8);

                midChannelGrid.RowDefinitions[6].Height = new GridLength(0, GridUnitType.Pixel);
                midChannelGrid.RowDefinitions[7].Height = new GridLength(0, GridUnitType.Pixel);
            }
            else
            {
                if (1 > midChannelGrid.RowDefinitions[6].ActualHeight)
                {
                    chline7.Visibility = Visibility.Visible;
                    chline8.Visibility = Visibility.Visible;
                    midChannelGrid.RowDefinitions[6].Height = new GridLength(row6Height, GridUnitType.Pixel);
                    midChannelGrid.RowDefinitions[7].Height = new GridLength(row7Height, GridUnitType.Pixel);
                }
            }
        }

        /// <summary>
        /// Asks the device to delete the current scene. The flag lets the cmdSendDeletePreset
        /// report clear the scene's bit.
        /// </summary>
        private void OnBtnSceneDel(object sender, RoutedEventArgs e)
        {
            SelsaVikDSPToolAPI.APISetDeletePreset(0, curScenePos);
            mSendDeleteCmd = true;
            string strInfo = TryFindResource("data_exchange") as string;
            ShowTipBox(strInfo);
        }

        /// <summary>
        /// Reads a scene's bit. Positions 1–8 test bit pos - 1 of the high byte, and positions 9
        /// and up test bit pos - 9 of the low byte. Returns true when the bit is clear.
        /// </summary>
        private bool CurSceneIsEmpty(byte pos)
        {
            Boolean isEmpty = true;
            //获取对应的16位数组具体的位置号
            byte temp;
            if (pos <= 8)
            {
                temp = (byte)((commonData.settingData.curScene & 0xff00) >> 8);
                pos -= 1;
            }
            else
            {
                temp = (byte)(commonData.settingData.curScene & 0xff);
                pos -= 9;
            }
            if (((temp >> pos) & 0x01) == 1)
            {
                isEmpty = false;
            }
            return isEmpty;
        }

        /// <summary>
        /// Selects scene N from a PosN button, so Pos10 gives 10. Clicking the current scene, or
        /// clicking while a tip box is open, does nothing. The model always follows the click, but
        /// only a connected device is asked to switch; a tip box stays open until
        /// cmdSendManagerPreset closes it.
        /// </summary>
        private void OnClickScenePos(object sender, RoutedEventArgs e)
        {
            String name = (sender as Button).Name;
            if (name.StartsWith("Pos"))
            {
                byte scenePos = byte.Parse(name.Substring(3));
                if (scenePos == curScenePos || (tipsBox != null && tipsBox.IsVisible))
                {
                    System.Console.WriteLine("\r\n OnClickScenePos click same scene pos: " + curScenePos);
                    return;
                }
                curScenePos = scenePos;
                mDevice.SeldScene = curScenePos;
                mDevice.CurScene = curScenePos;
                mDevice.sceneExistChanged(mDevice.SeldScene - 1, !CurSceneIsEmpty(curScenePos));
                if (mDevice.IsConnected != 0)
                {
                    SelsaVikDSPToolAPI.APISetManagerPreset(0, curScenePos);		//CurScene管理位置
                    string info = TryFindResource("data_exchange") as string;
                    ShowTipBox(info);
                }
            }
        }

        /// <summary>
        /// Opens the rename dialog for the scene whose number follows "Pos" in the button name.
        /// </summary>
        private void RenameSceneEvent(object sender, MouseButtonEventArgs e)
        {
            int index = int.Parse((sender as Button).Name.Substring(3));
            InputMessageWindow dlg = new InputMessageWindow();
            dlg.showRenameSceneBox("rename_scene",mDevice,index);
        }

        /// <summary>
        /// Sets the EQ reset struct's mask to chNo's bit, plus the partner's bit when linked.
        /// </summary>
        private void SetResetEQCH(ref commonData._CurEqParameter resetEqPara, byte chNo)
        {
            byte otherChNo = 0xff;
            otherChNo = GetLinkedChNo(chNo);

            if (otherChNo == 0xff)
            {
                // For example, channel 4 alone gives 0x08.
                resetEqPara.ChSelected = (byte)(0x01 << (chNo - 1));
            }
            else
            {
                resetEqPara.ChSelected = (byte)((0x01 << (chNo - 1)) | (0x01 << otherChNo));
            }
        }

        /// <summary>
        /// Sends a reset (bReset true) or a restore of curChNo's EQ. When IsBypassEQ is 1, eqType
        /// holds the bits of the current channel and its partner; channel 2 linked to index 0 gives
        /// 0x03. Otherwise eqType stays 0, since clearing bits in 0 changes nothing. A reset sends
        /// ByteEqType 0; a restore sends eqType.
        /// </summary>
        private void ResetRestoreEQParameter(bool bReset)
        {
            byte eqType = 0;
            byte otherChNo = 0xff;
            otherChNo = GetLinkedChNo(curChNo);

            if (mChModeList[curChNo - 1].IsBypassEQ == 0)
            {
                eqType = (byte)(eqType & ~(0x01 << (curChNo - 1)));
                if (otherChNo != 0xff)
                {
                    eqType = (byte)(eqType & ~(0x01 << otherChNo));
                }
            }
            else
            {
                eqType = (byte)(eqType | (0x01 << (curChNo - 1)));
                if (otherChNo != 0xff)
                {
                    eqType = (byte)(eqType | (0x01 << otherChNo));
                }
            }
            // Cases differ only in the order of the mask and ByteEqType writes, which does not
            // change the struct that is sent.
            switch (curChNo)
            {
                case 0x01:
                    SetResetEQCH(ref commonData.settingData.curEqParameter1, curChNo);
                    commonData.settingData.curEqParameter1.ByteEqType = 0;
                    if (bReset)
                    {
                        SelsaVikDSPToolAPI.APISetCurEqParameter(ref commonData.settingData.curEqParameter1);
                    }
                    else
                    {
                        commonData.settingData.curEqParameter1.ByteEqType = eqType;
                        SelsaVikDSPToolAPI.APIRestoreCurEqParameter(ref commonData.settingData.curEqParameter1);
                    }
                    break;
                case 0x02:
                    SetResetEQCH(ref commonData.settingData.curEqParameter2, curChNo);
                    commonData.settingData.curEqParameter2.ByteEqType = 0;
                    if (bReset)
                    {
                        SelsaVikDSPToolAPI.APISetCurEqParameter(ref commonData.settingData.curEqParameter2);
                    }
                    else
                    {
                        commonData.settingData.curEqParameter2.ByteEqType = eqType;
                        SelsaVikDSPToolAPI.APIRestoreCurEqParameter(ref commonData.settingData.curEqParameter2);
                    }
                    break;
                case 0x03:
                    SetResetEQCH(ref commonData.settingData.curEqParameter3, curChNo);
                    commonData.settingData.curEqParameter3.ByteEqType = 0;
                    if (bReset)
                    {
                        SelsaVikDSPToolAPI.APISetCurEqParameter(ref commonData.settingData.curEqParameter3);
                    }
                    else
                    {
                        commonData.settingData.curEqParameter3.ByteEqType = eqType;
                        SelsaVikDSPToolAPI.APIRestoreCurEqParameter(ref commonData.settingData.curEqParameter3);
                    }
                    break;
                case 0x04:
                    commonData.settingData.curEqParameter4.ByteEqType = 0;
                    SetResetEQCH(ref commonData.settingData.curEqParameter4, curChNo);
                    if (bReset)
                    {
                        SelsaVikDSPToolAPI.APISetCurEqParameter(ref commonData.settingData.curEqParameter4);
                    }
                    else
                    {
                        commonData.settingData.curEqParameter4.ByteEqType = eqType;
                        SelsaVikDSPToolAPI.APIRestoreCurEqParameter(ref commonData.settingData.curEqParameter4);
                    }
                    break;
                case 0x05:
                    commonData.settingData.curEqParameter5.ByteEqType = 0;
                    SetResetEQCH(ref commonData.settingData.curEqParameter5, curChNo);
                    if (bReset)
                    {
                        SelsaVikDSPToolAPI.APISetCurEqParameter(ref commonData.settingData.curEqParameter5);
                    }
                    else
                    {
                        commonData.settingData.curEqParameter5.ByteEqType = eqType;
                        SelsaVikDSPToolAPI.APIRestoreCurEqParameter(ref commonData.settingData.curEqParameter5);
                    }
                    break;
                case 0x06:
                    commonData.settingData.curEqParameter6.ByteEqType = 0;
                    SetResetEQCH(ref commonData.settingData.curEqParameter6, curChNo);
                    if (bReset)
                    {
                        SelsaVikDSPToolAPI.APISetCurEqParameter(ref commonData.settingData.curEqParameter6);
                    }
                    else
                    {
                        commonData.settingData.curEqParameter6.ByteEqType = eqType;
                        SelsaVikDSPToolAPI.APIRestoreCurEqParameter(ref commonData.settingData.curEqParameter6);
                    }
                    break;
                case 0x07:
                    commonData.settingData.curEqParameter7.ByteEqType = 0;
                    SetResetEQCH(ref commonData.settingData.curEqParameter7, curChNo);
                    if (bReset)
                    {
                        SelsaVikDSPToolAPI.APISetCurEqParameter(ref commonData.settingData.curEqParameter7);
                    }
                    else
                    {
                        commonData.settingData.curEqParameter7.ByteEqType = eqType;
                        SelsaVikDSPToolAPI.APIRestoreCurEqParameter(ref commonData.settingData.curEqParameter7);
                    }
                    break;
                case 0x08:
                    commonData.settingData.curEqParameter8.ByteEqType = 0;
                    SetResetEQCH(ref commonData.settingData.curEqParameter8, curChNo);
                    if (bReset)
                    {
                        SelsaVikDSPToolAPI.APISetCurEqParameter(ref commonData.settingData.curEqParameter8);
                    }
                    else
                    {
                        commonData.settingData.curEqParameter8.ByteEqType = eqType;
                        SelsaVikDSPToolAPI.APIRestoreCurEqParameter(ref commonData.settingData.curEqParameter8);
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the adjust-area and EQ buttons, chosen by control name.
        /// </summary>
        private void OnBtnClicked(object sender, RoutedEventArgs e)
        {
            Button btnSender = (Button)sender;
            if (string.Compare(btnSender.Name, "btn_outputReset") == 0)        //输出重定位
            {
                // YES and NO pick one of the two filter modes; any other result cancels without
                // sending.
                WindowAbout infoBox = new WindowAbout(WindowAbout.WType.TIPS);
                infoBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                infoBox.ShowDialog();

                if (infoBox.getResult() == (int)WindowResult.YES)             //分频方式
                {
                    commonData.settingData.curChFilter.Reserve = (byte)0;  //分频方式
                    // Reset selects channel 1 and redraws it. Offline, each channel is set to
                    // speaker index 0 and its default crossover is recomputed locally, without
                    // sending.
                    curChNo = 1;
                    inChannelChanged();
                    updateChartLine(curChNo, 0, true);
                    if (mDevice.IsConnected == 0)
                    {
                        for (int i = 0; i < GridChannel.CH_MAX; i++)
                        {
                            mChModeList[i].setSpeakerTypeBySelectIndex(0);
                            SendHiLoFreqDivider((byte)(i + 1), true, false);
                        }
                    }
                }
                else if (infoBox.getResult() == (int)WindowResult.NO)         //默认方式
                {
                    commonData.settingData.curChFilter.Reserve = (byte)1;      //默认方式
                    // Offline only: preset speaker indices are applied for the reported MCU type,
                    // then crossovers are recomputed locally.
                    if (mDevice.IsConnected == 0)
                    {
                        // Type DRADETIA sets all eight channels. The other listed types set only
                        // channels 1 to 6 and keep the roles of 7 and 8.
                        if (App.getMcuType() == App.MCUTYPE.DRADETIA)
                        {
                            mChModeList[0].setSpeakerTypeBySelectIndex(5);
                            mChModeList[1].setSpeakerTypeBySelectIndex(6);
                            mChModeList[2].setSpeakerTypeBySelectIndex(9);
                            mChModeList[3].setSpeakerTypeBySelectIndex(10);
                            mChModeList[4].setSpeakerTypeBySelectIndex(11);
                            mChModeList[5].setSpeakerTypeBySelectIndex(12);
                            mChModeList[6].setSpeakerTypeBySelectIndex(19);
                            mChModeList[7].setSpeakerTypeBySelectIndex(20);
                        }
                        else if (App.getMcuType() == App.MCUTYPE.VALTEDOR || App.getMcuType() == App.MCUTYPE.DRADETIA_2544 || App.getMcuType() == App.MCUTYPE.INFINITY_4425)
                        {
                            mChModeList[0].setSpeakerTypeBySelectIndex(1);
                            mChModeList[1].setSpeakerTypeBySelectIndex(2);
                            mChModeList[2].setSpeakerTypeBySelectIndex(11);
                            mChModeList[3].setSpeakerTypeBySelectIndex(12);
                            mChModeList[4].setSpeakerTypeBySelectIndex(19);
                            mChModeList[5].setSpeakerTypeBySelectIndex(20);
                        }
                        // Crossover defaults follow the new speaker types and are only computed
                        // locally.
                        for (int i = 0; i < GridChannel.CH_MAX; i++)
                        {
                            SendHiLoFreqDivider((byte)(i + 1), true, false);
                        }
                    }
                }
                else
                {
                    return;
                }
                commonData.settingData.curChFilter.ChSelected = 0xff;      //所有通道都选中

                // Sent after both YES and NO, whether or not the device is connected.
                SelsaVikDSPToolAPI.APISetCurChFilter(ref commonData.settingData.curChFilter);
            }
            else if (string.Compare(btnSender.Name, "btn_graphicEq") == 0)     //均衡使能
            {
                // Switches the graphic EQ flag between 0 and 1 and passes it to the chart.
                mDevice.EqArgs = mDevice.EqArgs == 0 ? 1 : 0;
                chartDraw.setArgsEq(mDevice.EqArgs);
            }
            else if (string.Compare(btnSender.Name, "btn_ResetEQ") == 0)     //复位均衡
            {
                // Clears the chart's EQ, copies the returned flag to the partner, then sends the
                // reset.
                byte otherChNo = 0xff;
                otherChNo = GetLinkedChNo(curChNo);

                mChModeList[curChNo - 1].IsBypassEQ = chartDraw.resetEq();     //总的综合EQ标志

                if (otherChNo != 0xff)
                {
                    // The linked partner gets the same flag, so both channels match after the
                    // reset.
                    mChModeList[otherChNo].IsBypassEQ = mChModeList[curChNo - 1].IsBypassEQ;
                }
                ResetRestoreEQParameter(true);
            }
            else if (string.Compare(btnSender.Name, "btn_RestoreEQ") == 0)     //复置均衡
            {
                byte otherChNo = 0xff;
                otherChNo = GetLinkedChNo(curChNo);

                mChModeList[curChNo - 1].IsBypassEQ = chartDraw.restoreEq();  //总的综合EQ标志

                if (otherChNo != 0xff)
                {
                    mChModeList[otherChNo].IsBypassEQ = mChModeList[curChNo - 1].IsBypassEQ;
                }
                ResetRestoreEQParameter(false);
            }
        }

        /// <summary>
        /// Sets the delay sliders' range for the current unit, always in steps of 1. Unit 0 uses
        /// raw values 0 to MAXDELAY, unit 1 uses 0–415, and unit 2 uses 0–163. Then each channel's
        /// stored raw delay is shown again in that unit.
        /// </summary>
        private void InSetDelaySliderRange()
        {
            double maxRange = MAXDELAY;
            double minRange = 0;
            double tickFre = 1;
            if (GlobalDevice.curDelayUnit == 0x01)			//延时单位：厘米，范围：0-415
            {
                tickFre = 1;
                maxRange = 415;
            }
            else if (GlobalDevice.curDelayUnit == 0x02)		//延时单位：英尺，范围：0-163.38
            {
                tickFre = 1;
                maxRange = 163;
            }
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                Slider slider = midChannelGrid.FindName("slider_DelayCh" + (i + 1)) as Slider;
                slider.Maximum = maxRange;
                slider.Minimum = minRange;
                slider.SmallChange = tickFre;
                slider.TickFrequency = tickFre;
                // Redisplay uses the unit just set, so positions stay consistent with the new
                // range.
                UIRefreshSliderDelay((byte)(i + 1), 1);
            }
        }

        /// <summary>
        /// Toggles one channel's mute from its stored struct and sends it. If the channel is
        /// linked, the other channel of its fixed pair (1↔2, 3↔4, 5↔6, 7↔8) gets the same state in
        /// its own struct and its own send. Its model IsMute is updated at the end.
        /// </summary>
        private void ChMuteBtnClicked(object sender, RoutedEventArgs e)
        {
            Button btnSender = (Button)sender;
            int index = -1;
            // Holds the new state, which is copied to the partner's model at the end.
            int mute = 0;
            if (string.Compare(btnSender.Name, "ch1Mute_btn") == 0)
            {
                index = 0;
                commonData.settingData.chMuteState1.ChSelected = 0x01;

                if (commonData.settingData.chMuteState1.MuteState == 1)
                {
                    commonData.settingData.chMuteState1.MuteState = 0;
                    mute = 0;
                }
                else
                {
                    commonData.settingData.chMuteState1.MuteState = 1;
                    mute = 1;
                }
                SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState1);
                // LinkNo != -1 means this channel is paired; its partner is the other channel of
                // the fixed pair.
                if (mChModeList[index].LinkNo != -1)
                {
                    commonData.settingData.chMuteState2.ChSelected = 0x02;
                    commonData.settingData.chMuteState2.MuteState = commonData.settingData.chMuteState1.MuteState;
                    SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState2);
                }
            }
            else if (string.Compare(btnSender.Name, "ch2Mute_btn") == 0)
            {
                index = 1;
                commonData.settingData.chMuteState2.ChSelected = 0x02;

                if (commonData.settingData.chMuteState2.MuteState == 1)
                {
                    commonData.settingData.chMuteState2.MuteState = 0;
                    mute = 0;
                }
                else
                {
                    commonData.settingData.chMuteState2.MuteState = 1;
                    mute = 1;
                }
                SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState2);
                if (mChModeList[index].LinkNo != -1)
                {
                    commonData.settingData.chMuteState1.ChSelected = 0x01;
                    commonData.settingData.chMuteState1.MuteState = commonData.settingData.chMuteState2.MuteState;
                    SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState1);
                }
            }
            else if (string.Compare(btnSender.Name, "ch3Mute_btn") == 0)
            {
                index = 2;
                commonData.settingData.chMuteState3.ChSelected = 0x04;

                if (commonData.settingData.chMuteState3.MuteState == 1)
                {
                    commonData.settingData.chMuteState3.MuteState = 0;
                    mute = 0;
                }
                else
                {
                    commonData.settingData.chMuteState3.MuteState = 1;
                    mute = 1;
                }
                SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState3);
                if (mChModeList[index].LinkNo != -1)
                {
                    commonData.settingData.chMuteState4.ChSelected = 0x08;
                    commonData.settingData.chMuteState4.MuteState = commonData.settingData.chMuteState3.MuteState;
                    SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState4);
                }
            }
            else if (string.Compare(btnSender.Name, "ch4Mute_btn") == 0)
            {
                index = 3;
                commonData.settingData.chMuteState4.ChSelected = 0x08;

                if (commonData.settingData.chMuteState4.MuteState == 1)
                {
                    commonData.settingData.chMuteState4.MuteState = 0;
                    mute = 0;
                }
                else
                {
                    commonData.settingData.chMuteState4.MuteState = 1;
                    mute = 1;
                }
                SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState4);
                if (mChModeList[index].LinkNo != -1)
                {
                    commonData.settingData.chMuteState3.ChSelected = 0x04;
                    commonData.settingData.chMuteState3.MuteState = commonData.settingData.chMuteState4.MuteState;
                    SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState3);
                }
            }
            else if (string.Compare(btnSender.Name, "ch5Mute_btn") == 0)
            {
                index = 4;
                commonData.settingData.chMuteState5.ChSelected = 0x10;

                if (commonData.settingData.chMuteState5.MuteState == 1)
                {
                    commonData.settingData.chMuteState5.MuteState = 0;
                    mute = 0;
                }
                else
                {
                    commonData.settingData.chMuteState5.MuteState = 1;
                    mute = 1;
                }
                SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState5);
                if (mChModeList[index].LinkNo != -1)
                {
                    commonData.settingData.chMuteState6.ChSelected = 0x20;
                    commonData.settingData.chMuteState6.MuteState = commonData.settingData.chMuteState5.MuteState;
                    SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState6);
                }
            }
            else if (string.Compare(btnSender.Name, "ch6Mute_btn") == 0)
            {
                index = 5;
                commonData.settingData.chMuteState6.ChSelected = 0x20;

                if (commonData.settingData.chMuteState6.MuteState == 1)
                {
                    commonData.settingData.chMuteState6.MuteState = 0;
                    mute = 0;
                }
                else
                {
                    commonData.settingData.chMuteState6.MuteState = 1;
                    mute = 1;
                }
                SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState6);
                if (mChModeList[index].LinkNo != -1)
                {
                    commonData.settingData.chMuteState5.ChSelected = 0x10;
                    commonData.settingData.chMuteState5.MuteState = commonData.settingData.chMuteState6.MuteState;
                    SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState5);
                }
            }
            else if (string.Compare(btnSender.Name, "ch7Mute_btn") == 0)
            {
                index = 6;
                commonData.settingData.chMuteState7.ChSelected = 0x40;

                if (commonData.settingData.chMuteState7.MuteState == 1)
                {
                    commonData.settingData.chMuteState7.MuteState = 0;
                    mute = 0;
                }
                else
                {
                    commonData.settingData.chMuteState7.MuteState = 1;
                    mute = 1;
                }
                SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState7);
                if (mChModeList[index].LinkNo != -1)
                {
                    commonData.settingData.chMuteState8.ChSelected = 0x80;
                    commonData.settingData.chMuteState8.MuteState = commonData.settingData.chMuteState7.MuteState;
                    SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState8);
                }
            }
            else if (string.Compare(btnSender.Name, "ch8Mute_btn") == 0)
            {
                index = 7;
                commonData.settingData.chMuteState8.ChSelected = 0x80;

                if (commonData.settingData.chMuteState8.MuteState == 1)
                {
                    commonData.settingData.chMuteState8.MuteState = 0;
                    mute = 0;
                }
                else
                {
                    commonData.settingData.chMuteState8.MuteState = 1;
                    mute = 1;
                }
                SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState8);
                if (mChModeList[index].LinkNo != -1)
                {
                    commonData.settingData.chMuteState7.ChSelected = 0x40;
                    commonData.settingData.chMuteState7.MuteState = commonData.settingData.chMuteState8.MuteState;
                    SelsaVikDSPToolAPI.APISetChMuteState(ref commonData.settingData.chMuteState7);
                }
            }

            if (index != -1 && mChModeList[index].LinkNo != -1)
            {
                mChModeList[mChModeList[index].LinkNo].IsMute = mute;
            }
        }

        /// <summary>
        /// Releasing the thumb sends the final level again.
        /// </summary>
        private void CHVolSliderDragCompleted(object sender, RoutedEventArgs e)
        {
            CHVolSliderChanged(sender, null);
        }

        /// <summary>
        /// Sends a channel level only while that slider has focus, using the same (60 + dB) * 2
        /// mapping as the master volume, so -10 dB becomes 100. The focused channel then becomes
        /// curChNo, without the rebinding that inChannelChanged does.
        /// </summary>
        private void CHVolSliderChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = (Slider)sender;
            double ch_LevelValue = slider.Value;
            byte chNo = 0;
            // Every branch also requires focus, so a Value change made from code skips them all
            // and leaves chNo at 0.
            if ((string.Compare(slider.Name, "ch_slb1") == 0) && slider.IsFocused)
            {
                commonData.settingData.ch1Level = (byte)((60 + ch_LevelValue) * 2);
                SelsaVikDSPToolAPI.APISetCH1Level(commonData.settingData.ch1Level);
                chNo = 1;
            }
            else if ((string.Compare(slider.Name, "ch_slb2") == 0) && slider.IsFocused)
            {
                commonData.settingData.ch2Level = (byte)((60 + ch_LevelValue) * 2);
                SelsaVikDSPToolAPI.APISetCH2Level(commonData.settingData.ch2Level);
                chNo = 2;
            }
            else if ((string.Compare(slider.Name, "ch_slb3") == 0) && slider.IsFocused)
            {
                commonData.settingData.ch3Level = (byte)((60 + ch_LevelValue) * 2);
                SelsaVikDSPToolAPI.APISetCH3Level(commonData.settingData.ch3Level);
                chNo = 3;
            }
            else if ((string.Compare(slider.Name, "ch_slb4") == 0) && slider.IsFocused)
            {
                commonData.settingData.ch4Level = (byte)((60 + ch_LevelValue) * 2);
                SelsaVikDSPToolAPI.APISetCH4Level(commonData.settingData.ch4Level);
                chNo = 4;
            }
            if ((string.Compare(slider.Name, "ch_slb5") == 0) && slider.IsFocused)
            {
                commonData.settingData.ch5Level = (byte)((60 + ch_LevelValue) * 2);
                SelsaVikDSPToolAPI.APISetCH5Level(commonData.settingData.ch5Level);
                chNo = 5;
            }
            else if ((string.Compare(slider.Name, "ch_slb6") == 0) && slider.IsFocused)
            {
                commonData.settingData.ch6Level = (byte)((60 + ch_LevelValue) * 2);
                SelsaVikDSPToolAPI.APISetCH6Level(commonData.settingData.ch6Level);
                chNo = 6;
            }
            else if ((string.Compare(slider.Name, "ch_slb7") == 0) && slider.IsFocused)
            {
                commonData.settingData.ch7Level = (byte)((60 + ch_LevelValue) * 2);
                SelsaVikDSPToolAPI.APISetCH7Level(commonData.settingData.ch7Level);
                chNo = 7;
            }
            else if ((string.Compare(slider.Name, "ch_slb8") == 0) && slider.IsFocused)
            {
                commonData.settingData.ch8Level = (byte)((60 + ch_LevelValue) * 2);
                SelsaVikDSPToolAPI.APISetCH8Level(commonData.settingData.ch8Level);
                chNo = 8;
            }

            // A level change from a focused slider makes that channel current only when it differs
            // from the current channel.
            if (slider.IsFocused && chNo != 0 && curChNo != chNo)
            {
                curChNo = chNo;
            }
        }

        /// <summary>
        /// When the 2 s hold delay ends, turns itself off and starts the 200 ms repeat timer.
        /// </summary>
        private void timerUpTriger_Elapsed(object sender, ElapsedEventArgs e)
        {
            timerUpTriger.Enabled = false;
            timerUp.Enabled = true;
        }

        private void timerUp_Elapsed(object sender, ElapsedEventArgs e)
        {

        }

        /// <summary>
        /// Starts press-and-hold. Each press creates a new trigger timer (2000 ms) and a new repeat
        /// timer (200 ms); the final Enabled writes leave only the trigger running. These are
        /// System.Timers timers, so their Elapsed handlers run on pool threads.
        /// </summary>
        private void OnMixUpBtnMouseDown(object sender, MouseButtonEventArgs e)
        {
            timerUpTriger = new System.Timers.Timer();
            timerUpTriger.AutoReset = true;
            timerUpTriger.Enabled = false;
            timerUpTriger.Interval = 2000;
            timerUpTriger.Elapsed += new System.Timers.ElapsedEventHandler(timerUpTriger_Elapsed);
            timerUpTriger.Start();

            timerUp = new System.Timers.Timer();
            timerUp.AutoReset = true;
            timerUp.Enabled = false;
            timerUp.Interval = 200;
            timerUp.Elapsed += new System.Timers.ElapsedEventHandler(timerUp_Elapsed);
            timerUp.Start();

            timerUpTriger.Enabled = true;
            timerUp.Enabled = false;
        }

        /// <summary>
        /// Releasing the button stops both timers of the Up pair.
        /// </summary>
        private void OnMixUpBtnMouseUp(object sender, MouseButtonEventArgs e)
        {
            timerUpTriger.Enabled = false;
            timerUp.Enabled = false;
        }

        /// <summary>
        /// Down-pair trigger: after the hold delay, hands over to the repeat timer.
        /// </summary>
        private void timerDownTriger_Elapsed(object sender, ElapsedEventArgs e)
        {
            timerDownTriger.Enabled = false;
            timerDown.Enabled = true;
        }

        private void timerDown_Elapsed(object sender, ElapsedEventArgs e)
        {

        }

        /// <summary>
        /// Down counterpart of OnMixUpBtnMouseDown, with its own pair of timers and the same
        /// intervals.
        /// </summary>
        private void OnMixDownBtnMouseDown(object sender, MouseButtonEventArgs e)
        {
            timerDownTriger = new System.Timers.Timer();
            timerDownTriger.AutoReset = true;
            timerDownTriger.Enabled = false;
            timerDownTriger.Interval = 2000;
            timerDownTriger.Elapsed += new System.Timers.ElapsedEventHandler(timerDownTriger_Elapsed);
            timerDownTriger.Start();

            timerDown = new System.Timers.Timer();
            timerDown.AutoReset = true;
            timerDown.Enabled = false;
            timerDown.Interval = 200;
            timerDown.Elapsed += new System.Timers.ElapsedEventHandler(timerDown_Elapsed);
            timerDown.Start();

            timerDownTriger.Enabled = true;
            timerDown.Enabled = false;
        }

        /// <summary>
        /// Releasing the button stops both timers of the Down pair.
        /// </summary>
        private void OnMixDownBtnMouseUp(object sender, MouseButtonEventArgs e)
        {
            timerDownTriger.Enabled = false;
            timerDown.Enabled = false;
        }

        /// <summary>
        /// Converts a raw delay to the current unit. Unit 1 scales to 0–415 and unit 2 to 0–163.38,
        /// each rounded to a whole number by Convert.ToInt32, with ties going to the even number.
        /// Raw 600 gives 208 in unit 1 and 82 in unit 2. Unit 0 returns the raw value.
        /// </summary>
        private double inUIRefreshSliderDelay(double delay)
        {
            if (GlobalDevice.curDelayUnit == 0x01)			//延时单位：厘米，范围：0-415
            {
                delay = Convert.ToInt32(delay * 415 / MAXDELAY);
            }
            else if (GlobalDevice.curDelayUnit == 0x02)		//延时单位：英尺，范围：0-163.38
            {
                delay = Convert.ToInt32(delay * 163.38 / MAXDELAY);
            }
            return delay;
        }

        /// <summary>
        /// Shows channel chNo's stored raw delay (DelayH &lt;&lt; 8 | DelayL) on its slider in the
        /// current unit, and stores the raw value in the model. A chNo outside 1–8 returns. Setting
        /// Value fires SliderDelayValueChanged, which ignores the change unless the slider has
        /// focus.
        /// </summary>
        private void UIRefreshSliderDelay(byte chNo, int from)
        {
            double delay;
            switch (chNo)
            {
                case 1:
                    {
                        // Raw delay from the stored bytes; for example, H 0x02 and L 0x59 give
                        // 601.
                        delay = (double)(commonData.settingData.chDelay1.DelayH << 8 | commonData.settingData.chDelay1.DelayL);
                        slider_DelayCh1.Value = inUIRefreshSliderDelay(delay);
                    }
                    break;
                case 2:
                    {
                        delay = (double)(commonData.settingData.chDelay2.DelayH << 8 | commonData.settingData.chDelay2.DelayL);
                        slider_DelayCh2.Value = inUIRefreshSliderDelay(delay);
                    }
                    break;
                case 3:
                    {
                        delay = (double)(commonData.settingData.chDelay3.DelayH << 8 | commonData.settingData.chDelay3.DelayL);
                        slider_DelayCh3.Value = inUIRefreshSliderDelay(delay);
                    }
                    break;
                case 4:
                    {
                        delay = (double)(commonData.settingData.chDelay4.DelayH << 8 | commonData.settingData.chDelay4.DelayL);
                        slider_DelayCh4.Value = inUIRefreshSliderDelay(delay);
                    }
                    break;
                case 5:
                    {
                        delay = (double)(commonData.settingData.chDelay5.DelayH << 8 | commonData.settingData.chDelay5.DelayL);
                        slider_DelayCh5.Value = inUIRefreshSliderDelay(delay);
                    }
                    break;
                case 6:
                    {
                        delay = (double)(commonData.settingData.chDelay6.DelayH << 8 | commonData.settingData.chDelay6.DelayL);
                        slider_DelayCh6.Value = inUIRefreshSliderDelay(delay);
                    }
                    break;
                case 7:
                    {
                        delay = (double)(commonData.settingData.chDelay7.DelayH << 8 | commonData.settingData.chDelay7.DelayL);
                        slider_DelayCh7.Value = inUIRefreshSliderDelay(delay);
                    }
                    break;
                case 8:
                    {
                        delay = (double)(commonData.settingData.chDelay8.DelayH << 8 | commonData.settingData.chDelay8.DelayL);
                        slider_DelayCh8.Value = inUIRefreshSliderDelay(delay);
                    }
                    break;
                default:
                    return;
            }
            System.Console.WriteLine("\r\n>>>>>setDelayValue ch=" + chNo + " delay=" + delay + " show value=" + inUIRefreshSliderDelay(delay));
            // The model keeps raw units. SliderDelayValueChanged compares against this value to
            // skip repeat sends.
            mChModeList[chNo - 1].DelayValue = (ushort)delay;
        }

        /** 获取配对通道号 chNo需要减去1*/
        private byte GetLinkedChNo(byte curNo)
        {
            // Takes a 1-based channel and returns the partner's 0-based index, or 0xff when
            // unlinked. For example, channel 3 linked to index 3 returns 3, so callers use 1 <<
            // otherChNo without subtracting.
            byte otherChNo = 0xff;
            int linkno = mChModeList[curNo - 1].LinkNo;
            if (linkno != -1)
            {
                otherChNo = (byte)(linkno);
            }
            return otherChNo;
        }

        /// <summary>
        /// Sets the mask for a high-pass struct: chNo's bit, plus the partner's bit when linked.
        /// </summary>
        private void SetLinkChannelData(ref commonData._HighFreq hiFreq, byte chNo)
        {
            byte otherChNo = 0xff;
            otherChNo = GetLinkedChNo(chNo);

            if (otherChNo == 0xff)
            {
                // For example, channel 1 alone gives 0x01.
                hiFreq.ChSelected = (byte)(0x01 << (chNo - 1));
            }
            else
            {
                hiFreq.ChSelected = (byte)((0x01 << (chNo - 1)) | (0x01 << otherChNo));
            }
        }

        /// <summary>
        /// Same mask rule as SetLinkChannelData; there is one overload per struct type.
        /// </summary>
        private void SetChannelData(ref commonData._HighSlope hiSlope, byte chNo)
        {
            byte otherChNo = 0xff;
            otherChNo = GetLinkedChNo(chNo);
            if (otherChNo == 0xff)
            {
                hiSlope.ChSelected = (byte)(0x01 << (chNo - 1));
            }
            else
            {
                hiSlope.ChSelected = (byte)((0x01 << (chNo - 1)) | (0x01 << otherChNo));
            }
        }

        private void SetChannelData(ref commonData._LowFreq lowFreq, byte chNo)
        {
            byte otherChNo = 0xff;
            otherChNo = GetLinkedChNo(chNo);

            if (otherChNo == 0xff)
            {
                lowFreq.ChSelected = (byte)(0x01 << (chNo - 1));
            }
            else
            {
                lowFreq.ChSelected = (byte)((0x01 << (chNo - 1)) | (0x01 << otherChNo));
            }
        }

        private void SetChannelData(ref commonData._LowSlope lowSlope, byte chNo)
        {
            byte otherChNo = 0xff;
            otherChNo = GetLinkedChNo(chNo);
            if (otherChNo == 0xff)
            {
                lowSlope.ChSelected = (byte)(0x01 << (chNo - 1));
            }
            else
            {
                lowSlope.ChSelected = (byte)((0x01 << (chNo - 1)) | (0x01 << otherChNo));
            }
        }

        //设置高低通通道分频数据
        private void SendHiLoFreqDivider(byte chNo, bool bDefault, bool bSendToMcu)
        {
            // Rebuilds a channel's crossover from its speaker type. It stores the high and low
            // frequency and slope structs in settingData, copies the values into the channel
            // model, and redraws the chart if chNo is the current channel.
            byte spkType = mChModeList[chNo - 1].getSpeakerType();

            commonData._HighFreq highfreq = default(commonData._HighFreq);
            commonData._HighSlope hiSlope = default(commonData._HighSlope);
            commonData._LowFreq lowFreq = default(commonData._LowFreq);
            commonData._LowSlope lowSlope = default(commonData._LowSlope);

            // Values for types without a case: high-pass 0x0014 = 20 Hz, low-pass 0x4E20 = 20000
            // Hz, slopes 0. These are the same limits OnFreqTextBoxLostFocus clamps to.
            byte tempHiFreqH = (byte)0x00;
            byte tempHiFreqL = (byte)0x14;
            byte tempHiSlopeV = (byte)0x00;
            byte tempLowFreqH = (byte)0x4E;
            byte tempLowFreqL = (byte)0x20;
            byte tempLowSlopeV = (byte)0x00;
            byte chSelected = (byte)0x01;
            // The temp values reach the structs only when bDefault is true; every call in this
            // file passes true.
            if (bDefault)
            {
                // For example, type 0x02 gives high-pass 0x0320 = 800 Hz and low-pass 0x1388 =
                // 5000 Hz, both slopes 4. Type 0x01 gives 200 Hz and 800 Hz.
                switch (spkType)
                {
                    case 0x01:
                        tempHiFreqH = (byte)0x00;
                        tempHiFreqL = (byte)0xC8;
                        tempHiSlopeV = (byte)0x04;
                        tempLowFreqH = (byte)0x03;
                        tempLowFreqL = (byte)0x20;
                        tempLowSlopeV = (byte)0x04;
                        break;
                    case 0x02:
                        tempHiFreqH = (byte)0x03;
                        tempHiFreqL = (byte)0x20;
                        tempHiSlopeV = (byte)0x04;
                        tempLowFreqH = (byte)0x13;
                        tempLowFreqL = (byte)0x88;
                        tempLowSlopeV = (byte)0x04;
                        break;
                    case 0x03:
                        tempHiFreqH = (byte)0x13;
                        tempHiFreqL = (byte)0x88;
                        tempHiSlopeV = (byte)0x04;
                        tempLowFreqH = (byte)0x4E;
                        tempLowFreqL = (byte)0x20;
                        tempLowSlopeV = (byte)0x00;
                        break;
                    case 0x04:
                    case 0x09:
                        tempHiFreqH = (byte)0x00;
                        tempHiFreqL = (byte)0x14;
                        tempHiSlopeV = (byte)0x00;
                        tempLowFreqH = (byte)0x4E;
                        tempLowFreqL = (byte)0x20;
                        tempLowSlopeV = (byte)0x00;
                        break;
                    case 0x06:
                        tempHiFreqH = (byte)0x00;
                        tempHiFreqL = (byte)0x14;
                        tempHiSlopeV = (byte)0x00;
                        tempLowFreqH = (byte)0x00;
                        tempLowFreqL = (byte)0xC8;
                        tempLowSlopeV = (byte)0x04;
                        break;
                    case 0x07:
                        tempHiFreqH = (byte)0x00;
                        tempHiFreqL = (byte)0xC8;
                        tempHiSlopeV = (byte)0x04;
                        tempLowFreqH = (byte)0x4E;
                        tempLowFreqL = (byte)0x20;
                        tempLowSlopeV = (byte)0x00;
                        break;
                    case 0x08:
                        tempHiFreqH = (byte)0x00;
                        tempHiFreqL = (byte)0xC8;
                        tempHiSlopeV = (byte)0x04;
                        tempLowFreqH = (byte)0x4E;
                        tempLowFreqL = (byte)0x20;
                        tempLowSlopeV = (byte)0x00;
                        break;
                }

                highfreq.FreqH = tempHiFreqH;
                highfreq.FreqL = tempHiFreqL;

                hiSlope.Reserve = (byte)0;
                hiSlope.SlopeValue = tempHiSlopeV;

                lowFreq.FreqH = tempLowFreqH;
                lowFreq.FreqL = tempLowFreqL;

                lowSlope.Reserve = (byte)0;
                lowSlope.SlopeValue = tempLowSlopeV;
            }

            // Copies the four structs into chNo's settingData slots and picks its single-channel
            // mask bit.
            switch (chNo)
            {
                case 1:
                    chSelected = 0x01;
                    commonData.settingData.highFreq1 = highfreq;
                    commonData.settingData.highSlope1 = hiSlope;
                    commonData.settingData.lowFreq1 = lowFreq;
                    commonData.settingData.lowSlope1 = lowSlope;
                    break;
                case 2:
                    chSelected = 0x02;
                    commonData.settingData.highFreq2 = highfreq;
                    commonData.settingData.highSlope2 = hiSlope;
                    commonData.settingData.lowFreq2 = lowFreq;
                    commonData.settingData.lowSlope2 = lowSlope;
                    break;
                case 3:
                    chSelected = 0x04;
                    commonData.settingData.highFreq3 = highfreq;
                    commonData.settingData.highSlope3 = hiSlope;
                    commonData.settingData.lowFreq3 = lowFreq;
                    commonData.settingData.lowSlope3 = lowSlope;
                    break;
                case 4:
                    chSelected = 0x08;
                    commonData.settingData.highFreq4 = highfreq;
                    commonData.settingData.highSlope4 = hiSlope;
                    commonData.settingData.lowFreq4 = lowFreq;
                    commonData.settingData.lowSlope4 = lowSlope;
                    break;
                case 5:
                    chSelected = 0x10;
                    commonData.settingData.highFreq5 = highfreq;
                    commonData.settingData.highSlope5 = hiSlope;
                    commonData.settingData.lowFreq5 = lowFreq;
                    commonData.settingData.lowSlope5 = lowSlope;
                    break;
                case 6:
                    chSelected = 0x20;
                    commonData.settingData.highFreq6 = highfreq;
                    commonData.settingData.highSlope6 = hiSlope;
                    commonData.settingData.lowFreq6 = lowFreq;
                    commonData.settingData.lowSlope6 = lowSlope;
                    break;
                case 7:
                    chSelected = 0x40;
                    commonData.settingData.highFreq7 = highfreq;
                    commonData.settingData.highSlope7 = hiSlope;
                    commonData.settingData.lowFreq7 = lowFreq;
                    commonData.settingData.lowSlope7 = lowSlope;
                    break;
                case 8:
                    chSelected = 0x80;
                    commonData.settingData.highFreq8 = highfreq;
                    commonData.settingData.highSlope8 = hiSlope;
                    commonData.settingData.lowFreq8 = lowFreq;
                    commonData.settingData.lowSlope8 = lowSlope;
                    break;
            }
            highfreq.ChSelected = chSelected;
            hiSlope.ChSelected = chSelected;
            lowFreq.ChSelected = chSelected;
            lowSlope.ChSelected = chSelected;

            // The model gets frequencies rebuilt from the bytes; for example, 0x03 and 0x20 give
            // 800.
            ushort hpassFre = (ushort)((highfreq.FreqH << 8) | highfreq.FreqL);
            mChModeList[chNo - 1].HiPassFreq = hpassFre;
            mChModeList[chNo - 1].HiSlopeIndex = hiSlope.SlopeValue;

            ushort lopassFre = (ushort)((lowFreq.FreqH << 8) | lowFreq.FreqL);
            mChModeList[chNo - 1].LowPassFreq = lopassFre;
            mChModeList[chNo - 1].LowSlopeIndex = lowSlope.SlopeValue;
            if (bSendToMcu)
            {
                SetLinkChannelData(ref highfreq, curChNo);
            }

            // Only the current channel's curve is redrawn. From another thread, the redraw runs
            // synchronously through the dispatcher.
            if (chNo == curChNo)
            {
                if (this.Dispatcher.Thread != Thread.CurrentThread)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        updateChartLine(curChNo, 3, false);
                    }));
                    return;
                }
                updateChartLine(curChNo, 3, false);
            }
        }

        /// <summary>
        /// Static, so the upgrade-progress case in DLLUpdateUI can reach the open dialog to update
        /// its text and close it.
        /// </summary>
        private static McuUpgrade mcuUpgradeWin;
        private void OnMenuMcuUpgrade(object sender, RoutedEventArgs e)
        {
            McuUpgrade updateInfoWin = new McuUpgrade(TryFindResource("menu_update").ToString(), null);
            updateInfoWin.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            mcuUpgradeWin = updateInfoWin;
            updateInfoWin.ShowDialog();
        }

        /// <summary>
        /// Converts a single-bit MCU mask to a 1-based channel, so 0x10 gives 5. Any other value,
        /// including a mask with two bits set, gives 0xff.
        /// </summary>
        private byte ConvertMcuChnoToUIChNo(byte mcuChNo)
        {
            byte uiChNo = 0xff;
            switch (mcuChNo)
            {
                case 0x01:
                    uiChNo = 1;
                    break;
                case 0x02:
                    uiChNo = 2;
                    break;
                case 0x04:
                    uiChNo = 3;
                    break;
                case 0x08:
                    uiChNo = 4;
                    break;
                case 0x10:
                    uiChNo = 5;
                    break;
                case 0x20:
                    uiChNo = 6;
                    break;
                case 0x40:
                    uiChNo = 7;
                    break;
                case 0x80:
                    uiChNo = 8;
                    break;
            }
            return uiChNo;
        }

        /// <summary>
        /// Reverse of ConvertMcuChnoToUIChNo: 1–8 become 1 &lt;&lt; (n - 1), and any other number
        /// gives 0xff.
        /// </summary>
        private byte ConvertUIChNoToMcuChno(byte uiChNo)
        {
            byte mcuChNo = 0xff;
            switch (uiChNo)
            {
                case 0x01:
                    mcuChNo = 0x01;
                    break;
                case 0x02:
                    mcuChNo = 0x02;
                    break;
                case 0x03:
                    mcuChNo = 0x04;

                    break;
                case 0x04:
                    mcuChNo = 0x08;

                    break;
                case 0x05:
                    mcuChNo = 0x10;

                    break;
                case 0x06:
                    mcuChNo = 0x20;

                    break;
                case 0x07:
                    mcuChNo = 0x40;

                    break;
                case 0x08:
                    mcuChNo = 0x80;
                    break;
            }

            return mcuChNo;
        }

        /// <summary>
        /// Requires a connection, then asks for confirmation. On YES it resets the shared settings
        /// and sets the delay unit to 0 in both GlobalDevice and the combo box. It then rescales
        /// the sliders, sends the factory reset, and shows a loading box that the
        /// cmdSendResetToFactory report closes.
        /// </summary>
        private void OnMenuResetFactory(object sender, RoutedEventArgs e)
        {
            if (mDevice.IsConnected == 0)
            {
                WindowAbout commAbout = new WindowAbout(WindowAbout.WType.TIPS3,  TryFindResource("tip_device_disconnect") as string);
                commAbout.ShowDialog();
                return;
            }

            WindowAbout tipbox = new WindowAbout(WindowAbout.WType.TIPS4, TryFindResource("sure_reset_factory") as string);
            tipbox.ShowDialog();
            if (tipbox.getResult() == (int)WindowResult.YES)
            {
                SelsaVikDSPToolAPI.initCommData();
                GlobalDevice.curDelayUnit = 0;
                delay_comb.SelectedIndex = GlobalDevice.curDelayUnit;
                InSetDelaySliderRange();
                UIRefreshSliderDelay(curChNo, 0);
                SelsaVikDSPToolAPI.APISetResetToFactory(ref commonData.settingData.resetToFactory);
                winLoading = new WindowAbout(WindowAbout.WType.TIPS2, TryFindResource("reset_factory") as string);
                winLoading.Show(); 
            }
        }

        /// <summary>
        /// Imports a scene file into the current scene. Offline, ToolSaveScene reads the file and
        /// receives the loading box. Online, the path goes to the DLL as bytes in the system
        /// default code page, together with curScenePos. isImportScene is set so that delay reports
        /// from the import move the sliders.
        /// </summary>
        private void OnMenuImportCurScene(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = "bin|img";
            openFileDialog.Filter = "Bin Files(*.bin)|*.bin|Img Files(*.img)|*.img|All Files(*.*)|*.*";
            if (openFileDialog.ShowDialog() == true)
            {
                mStrFileNameCurScene = openFileDialog.FileName;
                if (mStrFileNameCurScene.Length > 0)
                {
                    winLoading = new WindowAbout(WindowAbout.WType.TIPS2, TryFindResource("importing_curScene") as string);
                    winLoading.Show();
                    isImportScene = true;
                    if (mDevice.IsConnected == 0)
                    {
                        if (mToolSaveScene == null)
                        {
                            mToolSaveScene = new ToolSaveScene(mChModeList,mDevice);
                        }
                        mToolSaveScene.ImportSceneData(openFileDialog.FileName, winLoading);     //离线保存; 
                    }
                    else
                    {
                        SelsaVikDSPToolAPI.APIImportToCurScene(Encoding.Default.GetBytes(openFileDialog.FileName), curScenePos);
                    }
                }
            }
            openFileDialog = null;
        }

        /// <summary>
        /// Exports the current scene from the working directory. Offline it uses ToolSaveScene;
        /// online it uses the DLL, with the path in the default code page.
        /// </summary>
        private void OnMenuExportCurScene(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = "Bin Files(*.bin)|*.bin|Img Files(*.img)|*.img|All Files(*.*)|*.*";
            // Suggested file name, for example Pos3.bin for scene 3.
            saveFile.FileName = "Pos" + curScenePos + ".bin";
            saveFile.InitialDirectory = Environment.CurrentDirectory;      //初始目录为当前路径;
            if (saveFile.ShowDialog() == true)
            {
                winLoading = new WindowAbout(WindowAbout.WType.TIPS2, TryFindResource("exporting_curScene") as string);
                winLoading.Show();
                if (mDevice.IsConnected == 0)
                {
                    if (mToolSaveScene == null)
                    {
                        mToolSaveScene = new ToolSaveScene(mChModeList,mDevice);
                    }
                    mToolSaveScene.saveSceneData(saveFile.FileName, winLoading);
                }
                else
                {
                    SelsaVikDSPToolAPI.APIExportCurSceneToFile(Encoding.Default.GetBytes(saveFile.FileName), curScenePos);
                }
            }
            saveFile = null;
        }

        /// <summary>
        /// Change notification raised by the IsLanguageENChecked setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected Boolean isLanguageENChecked;
        public Boolean IsLanguageENChecked
        {
            set
            {
                isLanguageENChecked = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this,
                        new PropertyChangedEventArgs("IsLanguageENChecked"));
                }
            }
            get { return isLanguageENChecked; }
        }

        /// <summary>
        /// Releasing the thumb sends the final delay again.
        /// </summary>
        private void DelayDragCompleted(object sender, RoutedEventArgs e)
        {
            SliderDelayValueChanged(sender, null);
        }

        /// <summary>
        /// Sends a delay change from a focused slider, converting the slider value back to raw
        /// units. Unit 1 multiplies by 1200/415 and unit 2 by 1200/163.38, so 208 cm gives 601;
        /// unit 0 uses the value as it is. An unchanged raw value is not sent again. isImportScene
        /// is cleared so that device delay reports do not move sliders during the edit.
        /// </summary>
        private void SliderDelayValueChanged(object sender, RoutedPropertyChangedEventArgs<double> df)
        {
            Slider slider = sender as Slider;
            String name = slider.Name;
            double delay = slider.Value;
            if (slider.IsFocused)
            {
                //修改延时文本当前单位下的数值
                ushort delayTemp;

                delayTemp = (ushort)(delay);
                if (GlobalDevice.curDelayUnit == 0x01)			//延时单位：厘米，范围：0-415
                {
                    delayTemp = Convert.ToUInt16(delay * MAXDELAY / 415);
                }
                else if (GlobalDevice.curDelayUnit == 0x02)		//延时单位：英尺，范围：0-163.38
                {
                    delayTemp = Convert.ToUInt16(delay * MAXDELAY / 163.38);
                }

                // The last digit of the name is the channel. Comparing with the model avoids
                // repeat sends during a drag.
                int chIndex = int.Parse(name.Substring(name.Length - 1));
                if (chIndex > 0)
                {
                    if (delayTemp == mChModeList[chIndex - 1].DelayValue)
                    {
                        return;
                    }
                    mChModeList[chIndex - 1].DelayValue = delayTemp;
                }

                isImportScene = false;
                byte tempH = (byte)((delayTemp >> 8) & 0xff);
                byte tempL = (byte)((delayTemp) & 0xff);

                // Each branch writes the channel's raw bytes and single-channel mask, then sends.
                // For example, raw 601 gives DelayH 0x02 and DelayL 0x59.
                if (string.Compare(name, "slider_DelayCh1") == 0)
                {
                    commonData.settingData.chDelay1.DelayH = tempH;
                    commonData.settingData.chDelay1.DelayL = tempL;
                    commonData.settingData.chDelay1.ChSelected = 0x01;
                    SelsaVikDSPToolAPI.APISetChDelay(ref commonData.settingData.chDelay1);
                    return;
                }
                else if (string.Compare(name, "slider_DelayCh2") == 0)
                {
                    commonData.settingData.chDelay2.DelayH = tempH;
                    commonData.settingData.chDelay2.DelayL = tempL;
                    commonData.settingData.chDelay2.ChSelected = 0x02;
                    SelsaVikDSPToolAPI.APISetChDelay(ref commonData.settingData.chDelay2);
                    return;
                }
                else if (string.Compare(name, "slider_DelayCh3") == 0)
                {
                    commonData.settingData.chDelay3.DelayH = tempH;
                    commonData.settingData.chDelay3.DelayL = tempL;
                    commonData.settingData.chDelay3.ChSelected = 0x04;
                    SelsaVikDSPToolAPI.APISetChDelay(ref commonData.settingData.chDelay3);
                    return;
                }
                else if (string.Compare(name, "slider_DelayCh4") == 0)
                {
                    commonData.settingData.chDelay4.DelayH = tempH;
                    commonData.settingData.chDelay4.DelayL = tempL;
                    commonData.settingData.chDelay4.ChSelected = 0x08;
                    SelsaVikDSPToolAPI.APISetChDelay(ref commonData.settingData.chDelay4);
                    return;
                }
                else if (string.Compare(name, "slider_DelayCh5") == 0)
                {
                    commonData.settingData.chDelay5.DelayH = tempH;
                    commonData.settingData.chDelay5.DelayL = tempL;
                    commonData.settingData.chDelay5.ChSelected = 0x10;
                    SelsaVikDSPToolAPI.APISetChDelay(ref commonData.settingData.chDelay5);
                    return;
                }
                else if (string.Compare(name, "slider_DelayCh6") == 0)
                {
                    commonData.settingData.chDelay6.DelayH = tempH;
                    commonData.settingData.chDelay6.DelayL = tempL;
                    commonData.settingData.chDelay6.ChSelected = 0x20;
                    SelsaVikDSPToolAPI.APISetChDelay(ref commonData.settingData.chDelay6);
                    return;
                }
                else if (string.Compare(name, "slider_DelayCh7") == 0)
                {
                    commonData.settingData.chDelay7.DelayH = tempH;
                    commonData.settingData.chDelay7.DelayL = tempL;
                    commonData.settingData.chDelay7.ChSelected = 0x40;
                    SelsaVikDSPToolAPI.APISetChDelay(ref commonData.settingData.chDelay7);
                    return;
                }
                else if (string.Compare(name, "slider_DelayCh8") == 0)
                {
                    commonData.settingData.chDelay8.DelayH = tempH;
                    commonData.settingData.chDelay8.DelayL = tempL;
                    commonData.settingData.chDelay8.ChSelected = 0x80;
                    SelsaVikDSPToolAPI.APISetChDelay(ref commonData.settingData.chDelay8);
                }
            }
        }

        /// <summary>
        /// Handles a unit change after the initial selection: stores the new unit globally and
        /// rescales every delay slider.
        /// </summary>
        private void DelayCombox_SelectChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
            {
                ComboBox box = sender as ComboBox;
                GlobalDevice.curDelayUnit = (byte)box.SelectedIndex;
                InSetDelaySliderRange();
            }
        }

        #region 更新界面
        /// <summary>
        /// Entry point for device reports; values are read from commonData.settingData. Off the UI
        /// thread, the large switch handles nearly every report, passing control access through
        /// Dispatcher.Invoke. On the UI thread, only speaker assignment, EQ redraw, memory-update
        /// and port reports are handled.
        /// </summary>
        void IMcuCallback.DLLUpdateUI(commonData.commandID updateType)
        {
            byte chNo = 0;
            byte band = 0;
            double gainValue = 0.0;
            ushort u16Freq = (ushort)0;
            double QValue = 0.0;
            if (this.Dispatcher.Thread != Thread.CurrentThread)
            {
                switch (updateType)
                {
                    case commonData.commandID.cmdSendMainVolume:
                        {
                            try
                            {
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    // Device volume is ignored while the mouse is over the slider,
                                    // so it does not override the user. Raw 80 gives 80 / 2 - 60 =
                                    // -20 dB.
                                    if (!slider_vol.IsMouseOver)
                                    {
                                        double volFloat = commonData.settingData.mainVol / 2.0 - 60;
                                        mDevice.Volumn = (float)volFloat;
                                        slider_vol.Value = volFloat;
                                    }
                                }));
                            }
                            catch (Exception) { }
                        }
                        break;
                    case commonData.commandID.cmdSendMuteState:
                        {
                            try
                            {
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    // The model mute follows the stored flag: 1 means muted,
                                    // anything else means unmuted.
                                    if (commonData.settingData.muteState == 1)
                                    {
                                        mDevice.IsMute = true;
                                    }
                                    else
                                    {
                                        mDevice.IsMute = false;
                                    }
                                }));
                            }
                            catch (Exception) { }
                        }
                        break;
                    case commonData.commandID.cmdSendSubLevel:
                        {
                            // The sub level uses the same half-dB scale, so raw 100 gives -10 dB.
                            label_subVol.Dispatcher.Invoke(new Action(() =>
                            {
                                mDevice.LowVol = (float)((double)commonData.settingData.subLevel / 2 - 60.0);
                            }));
                        }
                        break;
                    case commonData.commandID.cmdSendInputSource:
                        {
                            mDevice.InputSrcNo = commonData.settingData.inputSrc;
                        }
                        break;
                    case commonData.commandID.cmdSendCurScene:
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    System.Console.WriteLine("commonData.commandID.cmdSendCurScene:" + commonData.settingData.curScene);
                                    // Refreshes every scene button's exists flag from the reported
                                    // mask.
                                    UISetSceneBtnExistStatus();
                                }
                                catch (Exception) { }
                            }));
                        }
                        break;
                    case commonData.commandID.cmdSendAMPStatus:
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    // Voltage arrives in tenths, so 138 shows as 13.8. Temperature
                                    // is used as sent.
                                    double volValue = commonData.settingData.ampStatus.ampVoltage / 10.0;							//直流电压
                                    mDevice.Voltage = (float)volValue;
                                    mDevice.Temperature = commonData.settingData.ampStatus.ampTemperature;
                                }
                                catch (Exception) { }
                            }));
                        }
                        break;
                    case commonData.commandID.cmdSendLinkComplete:
                        {
                            label_connectStatus.Dispatcher.Invoke(new Action(() =>
                            {
                                // Bit 0 of linkState is the connection flag; the bits above it are
                                // the communication type, which is only logged. The UI reacts only
                                // when the flag changes. On connect, the port warning and any open
                                // loading box are closed and a startup loading box is shown. The
                                // reset/memory/parameter case below closes it later.
                                int connecStatus = commonData.settingData.linkState & 0x01;
                                int mcuCommType = commonData.settingData.linkState >> 1;
                                ToolSaveLog.Info("OpenComm", "" + mcuCommType);
                                if (mDevice.IsConnected != connecStatus)
                                {
                                    mDevice.IsConnected = connecStatus;
                                    if (mDevice.IsConnected == 0)
                                    {
                                        label_connectStatus.Content = (TryFindResource("title_discon") as string);   ////通讯状态
                                        label_connectStatus.Foreground = Brushes.Red;
                                        // Tag keeps the resource key, so SwichLanguage can
                                        // translate the status text again.
                                        label_connectStatus.Tag = "title_discon";
                                        label_connectStatus.Background = Brushes.Transparent;
                                    }
                                    else
                                    {
                                        label_connectStatus.Content = (TryFindResource("title_con") as string); ////通讯状态
                                        label_connectStatus.Foreground = Brushes.White;
                                        label_connectStatus.Tag = "title_con";
                                        label_connectStatus.Background = mColorOrgle;

                                        if (winNoAvailableCommPort != null)
                                        {
                                            winNoAvailableCommPort.Close();
                                            winNoAvailableCommPort = null;
                                        }
                                        if (winLoading != null && winLoading.IsVisible)
                                        {
                                            winLoading.Close();
                                            winLoading = null;
                                        }
                                        winLoading = new WindowAbout(WindowAbout.WType.TIPS2, TryFindResource("startup_loading") as string);
                                        winLoading.Show();
                                    }
                                }
                            }));
                        }
                        break;
                    case commonData.commandID.cmdSendSpeakerAssign:
                        {
                            // Off the UI thread only the channel models are updated. The UI-thread
                            // branch also recomputes the default crossovers.
                            mChModeList[0].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH1SpeakerArea, commonData.settingData.speakerAssign.CH1SpeakerType);
                            mChModeList[1].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH2SpeakerArea, commonData.settingData.speakerAssign.CH2SpeakerType);
                            mChModeList[2].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH3SpeakerArea, commonData.settingData.speakerAssign.CH3SpeakerType);
                            mChModeList[3].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH4SpeakerArea, commonData.settingData.speakerAssign.CH4SpeakerType);
                            mChModeList[4].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH5SpeakerArea, commonData.settingData.speakerAssign.CH5SpeakerType);
                            mChModeList[5].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH6SpeakerArea, commonData.settingData.speakerAssign.CH6SpeakerType);
                            mChModeList[6].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH7SpeakerArea, commonData.settingData.speakerAssign.CH7SpeakerType);
                            mChModeList[7].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH8SpeakerArea, commonData.settingData.speakerAssign.CH8SpeakerType);
                        }
                        break;
                    case commonData.commandID.cmdSendDelay:
                        {
                            if (commonData.curCmdAPToMcu == commonData.commandID.cmdSendDelay)
                            {		//若是当前的命令提起下发的则mcu没有必要再次向上传延时
                                commonData.curCmdAPToMcu = commonData.commandID.cmdInvalid;
                                return;
                            }
                            // Device delay reports move the sliders only while isImportScene is
                            // true, that is, not during or shortly after a user edit.
                            if (isImportScene)
                            {
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    // ChSelected arrives as a one-bit mask and becomes a 1-based
                                    // channel. An unknown mask gives 0xff, which
                                    // UIRefreshSliderDelay ignores.
                                    chNo = commonData.settingData.chDelay.ChSelected;
                                    chNo = this.ConvertMcuChnoToUIChNo(commonData.settingData.chDelay.ChSelected);   //转换通道
                                    UIRefreshSliderDelay(chNo, 2);
                                }));
                            }
                        }
                        break;
                    case commonData.commandID.cmdSendChEqState:
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                // Gain is (H << 8 | L) - 150, divided by 10, as in
                                // InUIUpdateEQData. Q arrives in tenths, so 7 becomes 0.7.
                                band = commonData.settingData.chEqState.Band;
                                chNo = this.ConvertMcuChnoToUIChNo(commonData.settingData.chEqState.ChSelected);
                                gainValue = ((double)(commonData.settingData.chEqState.GainH << 8 | commonData.settingData.chEqState.GainL) - 150);
                                gainValue /= 10;
                                u16Freq = (ushort)((commonData.settingData.chEqState.FreqH << 8) | commonData.settingData.chEqState.FreqL);
                                QValue = (commonData.settingData.chEqState.Peaking_Q) / 10.0;

                                System.Console.WriteLine("\n cmdSendChEqState commonData.commandID.cmdSendChEqState chNo:" + chNo + " " + u16Freq + " " + gainValue + " " + QValue);
                                // A mask that matches no channel gives 0xff and is rejected here,
                                // as is a band number above 10.
                                if (chNo > GridChannel.CH_MAX || band > 10)
                                {
                                    System.Console.WriteLine("\n commonData.commandID.cmdSendChEqState Invalid or channel band:" + band + " chNo:" + chNo);
                                    return;
                                }

                                band = (byte)(band + 20);		//通道均衡点数据序号区间：20~30
                                try
                                {
                                    // Reports are skipped while the user drags on the chart. The
                                    // chart is redrawn once the band-30 report, the last channel
                                    // band, arrives.
                                    if (!ChartDrawer.IsChartMouseDown())
                                    {
                                        mChModeList[chNo - 1].invalidata(GridChannel.UPTYPE.FREQ, band, (float)u16Freq);
                                        mChModeList[chNo - 1].invalidata(GridChannel.UPTYPE.GAIN, band, (float)gainValue);
                                        mChModeList[chNo - 1].invalidata(GridChannel.UPTYPE.EQ, band, (float)QValue);

                                        upLineInImport(chNo, band, 30);
                                    }
                                }
                                catch (Exception) {}
                            }));
                        }
                        break;
                    case commonData.commandID.cmdSendInEqState:
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                band = commonData.settingData.inEqState.Band;
                                chNo = this.ConvertMcuChnoToUIChNo(commonData.settingData.inEqState.ChSelected);
                                gainValue = ((double)(commonData.settingData.inEqState.GainH << 8 | commonData.settingData.inEqState.GainL) - 150);
                                gainValue /= 10;
                                u16Freq = (ushort)((commonData.settingData.inEqState.FreqH << 8) | commonData.settingData.inEqState.FreqL);
                                QValue = (commonData.settingData.inEqState.Peaking_Q) / 10.0;

                                band = (byte)(band - 1);		//输入均衡点数据序号区间：0~20
                                System.Console.WriteLine("\n MCU respons cmdSendInEqState commonData.commandID.cmdSendChEqState chNo:" + chNo + " " + band + " " + u16Freq + " " + gainValue + " " + QValue);
                                
                                // A reported band 0 becomes 255 after the byte subtraction and is
                                // rejected, like anything above 20. The redraw waits for band 20,
                                // the last input band.
                                if (chNo > GridChannel.CH_MAX || band > 20)
                                {
                                    System.Console.WriteLine("\n commonData.commandID.cmdSendInEqState Invalid or channel band:" + band + " chNo:" + chNo);
                                    return;
                                }
                                try
                                {
                                    if (!ChartDrawer.IsChartMouseDown())
                                    {
                                        mChModeList[chNo - 1].invalidata(GridChannel.UPTYPE.FREQ, band, (float)u16Freq);
                                        mChModeList[chNo - 1].invalidata(GridChannel.UPTYPE.GAIN, band, (float)gainValue);
                                        mChModeList[chNo - 1].invalidata(GridChannel.UPTYPE.EQ, band, (float)QValue);
                                        upLineInImport(chNo, band, 20);
                                    }
                                }
                                catch (Exception) { }
                            }));
                        }
                        break;
                    case commonData.commandID.cmdSendChAllSlope:
                        {
                            // Here lowFreq.ChSelected is read as a channel number 1–8, not a bit
                            // mask. High and low frequencies and slopes are taken from the shared
                            // report structs, and only the current channel's curve is redrawn.
                            if (0 < commonData.settingData.lowFreq.ChSelected && commonData.settingData.lowFreq.ChSelected <= GridChannel.CH_MAX)
                            {
                                mChModeList[commonData.settingData.lowFreq.ChSelected - 1].LowPassFreq = (ushort)((commonData.settingData.lowFreq.FreqH << 8) | commonData.settingData.lowFreq.FreqL);
                                mChModeList[commonData.settingData.lowFreq.ChSelected - 1].LowSlopeIndex = commonData.settingData.lowSlope.SlopeValue;
                                mChModeList[commonData.settingData.lowFreq.ChSelected - 1].HiPassFreq = (ushort)((commonData.settingData.highFreq.FreqH << 8) | commonData.settingData.highFreq.FreqL);
                                mChModeList[commonData.settingData.lowFreq.ChSelected - 1].HiSlopeIndex = commonData.settingData.highSlope.SlopeValue;

                                if (commonData.settingData.lowFreq.ChSelected == curChNo)
                                {
                                    this.LoPassFreq.Dispatcher.Invoke(new Action(() =>
                                    {
                                        updateChartLine(curChNo, 5, false);
                                    }));
                                }
                            }
                        }
                        break;

                    case commonData.commandID.cmdSendHiSlopeMode:
                        {

                        }
                        break;
                    case commonData.commandID.cmdSendHiSlope:
                        {
                            // ChSelected is matched as 1–8 and picks which stored per-channel
                            // slope goes to the model; 0xff marks no match.
                            byte tempFreqSlope = 0xff;
                            chNo = commonData.settingData.highSlope.ChSelected;

                            switch (commonData.settingData.highSlope.ChSelected)
                            {
                                case 1:
                                    tempFreqSlope = commonData.settingData.highSlope1.SlopeValue;
                                    break;
                                case 2:
                                    tempFreqSlope = commonData.settingData.highSlope2.SlopeValue;
                                    break;
                                case 3:
                                    tempFreqSlope = commonData.settingData.highSlope3.SlopeValue;
                                    break;
                                case 4:
                                    tempFreqSlope = commonData.settingData.highSlope4.SlopeValue;
                                    break;
                                case 5:
                                    tempFreqSlope = commonData.settingData.highSlope5.SlopeValue;
                                    break;
                                case 6:
                                    tempFreqSlope = commonData.settingData.highSlope6.SlopeValue;
                                    break;
                                case 7:
                                    tempFreqSlope = commonData.settingData.highSlope7.SlopeValue;
                                    break;
                                case 8:
                                    tempFreqSlope = commonData.settingData.highSlope8.SlopeValue;
                                    break;
                            }
                            // tempFreqSlope stays 0xff for ChSelected above 8, so only channels
                            // 1–8 reach the model.
                            if (tempFreqSlope != 0xff && chNo > 0)
                            {
                                mChModeList[chNo - 1].HiSlopeIndex = tempFreqSlope;
                            }
                        }
                        break;
                    case commonData.commandID.cmdSendHiFreq:
                        {
                            // 0xffff marks an unmatched channel.
                            ushort freq = 0xffff;
                            chNo = commonData.settingData.highFreq.ChSelected;
                            switch (commonData.settingData.highFreq.ChSelected)
                            {
                                case 1:
                                    freq = (ushort)((commonData.settingData.highFreq1.FreqH << 8) | commonData.settingData.highFreq1.FreqL);
                                    break;
                                case 2:
                                    freq = (ushort)((commonData.settingData.highFreq2.FreqH << 8) | commonData.settingData.highFreq2.FreqL);
                                    break;
                                case 3:
                                    freq = (ushort)((commonData.settingData.highFreq3.FreqH << 8) | commonData.settingData.highFreq3.FreqL);
                                    break;
                                case 4:
                                    freq = (ushort)((commonData.settingData.highFreq4.FreqH << 8) | commonData.settingData.highFreq4.FreqL);
                                    break;
                                case 5:
                                    freq = (ushort)((commonData.settingData.highFreq5.FreqH << 8) | commonData.settingData.highFreq5.FreqL);
                                    break;
                                case 6:
                                    freq = (ushort)((commonData.settingData.highFreq6.FreqH << 8) | commonData.settingData.highFreq6.FreqL);
                                    break;
                                case 7:
                                    freq = (ushort)((commonData.settingData.highFreq7.FreqH << 8) | commonData.settingData.highFreq7.FreqL);
                                    break;
                                case 8:
                                    freq = (ushort)((commonData.settingData.highFreq8.FreqH << 8) | commonData.settingData.highFreq8.FreqL);
                                    break;
                            }
                            if (freq != 0xffff && chNo > 0)
                            {
                                mChModeList[chNo - 1].HiPassFreq = freq;
                            }
                        }
                        break;
                    case commonData.commandID.cmdSendLoSlope:
                        {
                            byte tempFreqSlope = 0xff;
                            chNo = commonData.settingData.lowSlope.ChSelected;
                            switch (commonData.settingData.lowSlope.ChSelected)
                            {
                                case 1:
                                    tempFreqSlope = commonData.settingData.lowSlope1.SlopeValue;
                                    break;
                                case 2:
                                    tempFreqSlope = commonData.settingData.lowSlope2.SlopeValue;
                                    break;
                                case 3:
                                    tempFreqSlope = commonData.settingData.lowSlope3.SlopeValue;
                                    break;
                                case 4:
                                    tempFreqSlope = commonData.settingData.lowSlope4.SlopeValue;
                                    break;
                                case 5:
                                    tempFreqSlope = commonData.settingData.lowSlope5.SlopeValue;
                                    break;
                                case 6:
                                    tempFreqSlope = commonData.settingData.lowSlope6.SlopeValue;
                                    break;
                                case 7:
                                    tempFreqSlope = commonData.settingData.lowSlope7.SlopeValue;
                                    break;
                                case 8:
                                    tempFreqSlope = commonData.settingData.lowSlope8.SlopeValue;
                                    break;
                            }
                            if (tempFreqSlope != 0xff && chNo > 0)
                            {
                                mChModeList[chNo -1].LowSlopeIndex = tempFreqSlope;
                            }

                            // Only the current channel's curve is redrawn, on the UI thread.
                            if (tempFreqSlope != 0xff && chNo == curChNo)
                            {
                                this.LoPassFreq.Dispatcher.Invoke(new Action(() =>
                                {
                                    updateChartLine(curChNo, 4, false);
                                }));
                            }
                        }
                        break;
                    case commonData.commandID.cmdSendLoFreq:
                        {
                            ushort freq = 0xffff;
                            chNo = commonData.settingData.lowFreq.ChSelected;
                            switch (commonData.settingData.lowFreq.ChSelected)
                            {
                                case 1:
                                    freq = (ushort)((commonData.settingData.lowFreq1.FreqH << 8) | commonData.settingData.lowFreq1.FreqL);
                                    break;
                                case 2:
                                    freq = (ushort)((commonData.settingData.lowFreq2.FreqH << 8) | commonData.settingData.lowFreq2.FreqL);
                                    break;
                                case 3:
                                    freq = (ushort)((commonData.settingData.lowFreq3.FreqH << 8) | commonData.settingData.lowFreq3.FreqL);
                                    break;
                                case 4:
                                    freq = (ushort)((commonData.settingData.lowFreq4.FreqH << 8) | commonData.settingData.lowFreq4.FreqL);
                                    break;
                                case 5:
                                    freq = (ushort)((commonData.settingData.lowFreq5.FreqH << 8) | commonData.settingData.lowFreq5.FreqL);
                                    break;
                                case 6:
                                    freq = (ushort)((commonData.settingData.lowFreq6.FreqH << 8) | commonData.settingData.lowFreq6.FreqL);
                                    break;
                                case 7:
                                    freq = (ushort)((commonData.settingData.lowFreq7.FreqH << 8) | commonData.settingData.lowFreq7.FreqL);
                                    break;
                                case 8:
                                    freq = (ushort)((commonData.settingData.lowFreq8.FreqH << 8) | commonData.settingData.lowFreq8.FreqL);
                                    break;
                                // An unmatched channel ends the whole call here.
                                default:
                                    return;
                            }
                            if (chNo > 0)
                            {
                                mChModeList[chNo - 1].LowPassFreq = freq;
                            }
                        }
                        break;
                    case commonData.commandID.cmdSendChMuteState:
                        {
                            try
                            {
                                // The reported struct, mask included, replaces the matching
                                // channel's stored copy. The next toggle in ChMuteBtnClicked
                                // therefore starts from the device's state.
                                switch (commonData.settingData.chMuteState.ChSelected)
                                {
                                    case 0x01:
                                        {
                                            commonData.settingData.chMuteState1 = commonData.settingData.chMuteState;
                                            mChModeList[0].IsMute = commonData.settingData.chMuteState.MuteState;
                                        }
                                        break;
                                    case 0x02:
                                        {
                                            commonData.settingData.chMuteState2 = commonData.settingData.chMuteState;
                                            mChModeList[1].IsMute = commonData.settingData.chMuteState.MuteState;
                                        }
                                        break;
                                    case 0x04:
                                        {
                                            commonData.settingData.chMuteState3 = commonData.settingData.chMuteState;
                                            mChModeList[2].IsMute = commonData.settingData.chMuteState.MuteState;
                                        }
                                        break;
                                    case 0x08:
                                        {
                                            commonData.settingData.chMuteState4 = commonData.settingData.chMuteState;
                                            mChModeList[3].IsMute = commonData.settingData.chMuteState.MuteState;
                                        }
                                        break;
                                    case 0x10:
                                        {
                                            commonData.settingData.chMuteState5 = commonData.settingData.chMuteState;
                                            mChModeList[4].IsMute = commonData.settingData.chMuteState.MuteState;
                                        }
                                        break;
                                    case 0x20:
                                        {
                                            commonData.settingData.chMuteState6 = commonData.settingData.chMuteState;
                                            mChModeList[5].IsMute = commonData.settingData.chMuteState.MuteState;
                                        }
                                        break;
                                    case 0x40:
                                        {
                                            commonData.settingData.chMuteState7 = commonData.settingData.chMuteState;
                                            mChModeList[6].IsMute = commonData.settingData.chMuteState.MuteState;
                                        }
                                        break;
                                    case 0x80:
                                        {
                                            commonData.settingData.chMuteState8 = commonData.settingData.chMuteState;
                                            mChModeList[7].IsMute = commonData.settingData.chMuteState.MuteState;
                                        }
                                        break;
                                }
                                ToolSaveLog.Info("CHMute", "" + mChModeList[0].IsMute + "," + mChModeList[1].IsMute + "," + mChModeList[2].IsMute + "," + mChModeList[3].IsMute + "," + mChModeList[4].IsMute + "," + mChModeList[5].IsMute + "," + mChModeList[6].IsMute + "," + mChModeList[7].IsMute);
                            }
                            catch (Exception) { }
                        }
                        break;
                    case commonData.commandID.cmdSendPhase180:
                        {
                            // The phase is read from each channel's own stored struct, not from
                            // chPhase180. Mask 0x03 is accepted and ignored.
                            switch (commonData.settingData.chPhase180.ChSelected)
                            {
                                case 0x01:
                                    {
                                        ch_btn1.Dispatcher.Invoke(new Action(() =>
                                        {
                                            if (commonData.settingData.chPhase1801.PhaseState == 0)
                                            {
                                                mChModeList[0].TogglePhase = 0;
                                            }
                                            else
                                            {
                                                mChModeList[0].TogglePhase = 1;
                                            }
                                        }));
                                    }
                                    break;
                                case 0x02:
                                    {
                                        ch_btn2.Dispatcher.Invoke(new Action(() =>
                                        {
                                            if (commonData.settingData.chPhase1802.PhaseState == 0)
                                            {
                                                mChModeList[1].TogglePhase = 0;
                                            }
                                            else
                                            {
                                                mChModeList[1].TogglePhase = 1;
                                            }
                                        }));
                                    }
                                    break;
                                case 0x03:
                                    break;
                                case 0x04:
                                    {
                                        ch_btn3.Dispatcher.Invoke(new Action(() =>
                                        {
                                            if (commonData.settingData.chPhase1803.PhaseState == 0)
                                            {
                                                mChModeList[2].TogglePhase = 0;
                                            }
                                            else
                                            {
                                                mChModeList[2].TogglePhase = 1;
                                            }
                                        }));
                                    }
                                    break;
                                case 0x08:
                                    {
                                        ch_btn4.Dispatcher.Invoke(new Action(() =>
                                        {
                                            if (commonData.settingData.chPhase1804.PhaseState == 0)
                                            {
                                                mChModeList[3].TogglePhase = 0;
                                            }
                                            else
                                            {
                                                mChModeList[3].TogglePhase = 1;
                                            }
                                        }));
                                    }
                                    break;
                                case 0x10:
                                    {
                                        ch_btn5.Dispatcher.Invoke(new Action(() =>
                                        {
                                            if (commonData.settingData.chPhase1805.PhaseState == 0)
                                            {
                                                mChModeList[4].TogglePhase = 0;
                                            }
                                            else
                                            {
                                                mChModeList[4].TogglePhase = 1;
                                            }
                                        }));
                                    }
                                    break;
                                case 0x20:
                                    {
                                        ch_btn6.Dispatcher.Invoke(new Action(() =>
                                        {
                                            if (commonData.settingData.chPhase1806.PhaseState == 0)
                                            {
                                                mChModeList[5].TogglePhase = 0;
                                            }
                                            else
                                            {
                                                mChModeList[5].TogglePhase = 1;
                                            }
                                        }));
                                    }
                                    break;
                                case 0x40:
                                    {
                                        ch_btn7.Dispatcher.Invoke(new Action(() =>
                                        {
                                            if (commonData.settingData.chPhase1807.PhaseState == 0)
                                            {
                                                mChModeList[6].TogglePhase = 0;
                                            }
                                            else
                                            {
                                                mChModeList[6].TogglePhase = 1;
                                            }
                                        }));
                                    }
                                    break;
                                case 0x80:
                                    {
                                        ch_btn8.Dispatcher.Invoke(new Action(() =>
                                        {
                                            if (commonData.settingData.chPhase1808.PhaseState == 0)
                                            {
                                                mChModeList[7].TogglePhase = 0;
                                            }
                                            else
                                            {
                                                mChModeList[7].TogglePhase = 1;
                                            }
                                        }));
                                    }
                                    break;
                            }
                        }
                        break;
                    case commonData.commandID.cmdSendCH1Level:
                        {
                            // Converts a level byte to dB: raw 100 gives 100 / 2 - 60 = -10.
                            double dBgainValue = ((commonData.settingData.ch1Level) / 2.0) - 60;
                            mChModeList[0].VolGain = (float)dBgainValue;
                        }
                        break;
                    case commonData.commandID.cmdSendCH2Level:
                        {
                            double dBgainValue = ((commonData.settingData.ch2Level) / 2.0) - 60;
                            mChModeList[1].VolGain = (float)dBgainValue;
                        }
                        break;
                    case commonData.commandID.cmdSendCH3Level:
                        {
                            double dBgainValue = ((commonData.settingData.ch3Level) / 2.0) - 60;
                            mChModeList[2].VolGain = (float)dBgainValue;
                        }
                        break;
                    case commonData.commandID.cmdSendCH4Level:
                        {
                            double dBgainValue = ((commonData.settingData.ch4Level) / 2.0) - 60;
                            mChModeList[3].VolGain = (float)dBgainValue;
                        }
                        break;
                    case commonData.commandID.cmdSendCH5Level:
                        {
                            double dBgainValue = ((commonData.settingData.ch5Level) / 2.0) - 60;
                            mChModeList[4].VolGain = (float)dBgainValue;
                        }
                        break;
                    case commonData.commandID.cmdSendCH6Level:
                        {
                            double dBgainValue = ((commonData.settingData.ch6Level) / 2.0) - 60;
                            mChModeList[5].VolGain = (float)dBgainValue;
                        }
                        break;
                    case commonData.commandID.cmdSendCH7Level:
                        {
                            double dBgainValue = ((commonData.settingData.ch7Level) / 2.0) - 60;
                            mChModeList[6].VolGain = (float)dBgainValue;
                        }
                        break;
                    case commonData.commandID.cmdSendCH8Level:
                        {
                            double dBgainValue = ((commonData.settingData.ch8Level) / 2.0) - 60;
                            mChModeList[7].VolGain = (float)dBgainValue;
                        }
                        break;
                    case commonData.commandID.cmdAskCurUiIdParameter:
                    case commonData.commandID.cmdSendUpdateMemory:
                    case commonData.commandID.cmdSendResetToFactory:
                        {
                            // Any of these three reports closes the loading box. Scene names are
                            // reloaded only if a loading box was open.
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    if (winLoading != null)
                                    {
                                        winLoading.Close();
                                        winLoading = null;
                                        RefreshSceneName();
                                    }
                                }
                                catch (Exception) { }
                            }));
                        }
                        break;

                    case commonData.commandID.cmdAskReset_Eq:
                        break;
                    case commonData.commandID.cmdAskReset_Filter:
                        break;
                    case commonData.commandID.cmdAskMCUVersion:
                        {
                            System.Console.WriteLine("\n commonData.commandID.cmdAskMCUVersion version:" + commonData.settingData.mcuVer + " type: " + commonData.settingData.mcuType);
                            // Two MCU types get six channels, because SceneChangeTest(2) collapses
                            // channels 7 and 8; the others get eight. The type is stored only when
                            // it does not exceed MCUTYPE_MAX.
                            int type = commonData.settingData.mcuType;
                            int operate = 1;
                            if (type == (int)App.MCUTYPE.DRADETIA_2544 || type == (int)App.MCUTYPE.INFINITY_4425)
                            {
                                operate = 2;
                            }
                            midChannelGrid.Dispatcher.Invoke(new Action(() =>
                            {
                                SceneChangeTest(operate);
                            }));

                            if (type <= (int)App.MCUTYPE.MCUTYPE_MAX)
                            {
                                App.setMcuTyep(type);
                            }
                        }
                        break;
                    case commonData.commandID.cmdSendInputLevel:
                    case commonData.commandID.cmdSendSpeAna:
                    case commonData.commandID.cmdSendSpeAnaMic:
                    case commonData.commandID.cmdSendSpeAnaDigAno:
                    case commonData.commandID.cmdSendSpeAnaRange:
                    case commonData.commandID.cmdSendFilterLastChannle:
                    case commonData.commandID.cmdSendInEqLastChannle:
                    case commonData.commandID.cmdSendChEqLastChannle:
                    case commonData.commandID.cmdSendSdpifPercent:
                    case commonData.commandID.cmdSendMainVolCol:
                    case commonData.commandID.cmdSendSubVolCol:
                    case commonData.commandID.cmdSendMemoryACol:
                    case commonData.commandID.cmdSendMemoryBCol:
                    case commonData.commandID.cmdSendSpidfOut:
                    case commonData.commandID.cmdSendPowerOnTime:
                    case commonData.commandID.cmdSendPowerOffTime:
                    case commonData.commandID.cmdSendUpLoadPreset:
                    case commonData.commandID.cmdSendExtControlSwitch:
                    case commonData.commandID.cmdSendMaxInputLevel:
                    case commonData.commandID.cmdSendMaxOutputLevel:
                    case commonData.commandID.cmdSendAInputSetupPercent:
                    case commonData.commandID.cmdSendDInputSetupPercent:
                    case commonData.commandID.cmdSendDistance:
                    case commonData.commandID.cmdSendSignalLevel:
                        break;
                    case commonData.commandID.cmdSendManagerPreset:
                        {
                            label_inputSrc.Dispatcher.Invoke(new Action(() =>
                            {
                                // Adopts the device's preset as current and selected, and closes
                                // the tip box opened by OnClickScenePos.
                                curScenePos = commonData.settingData.presetMode;
                                mDevice.CurScene = curScenePos;
                                mDevice.SeldScene = commonData.settingData.presetMode;
                                System.Console.WriteLine("commonData.commandID.cmdSendManagerPreset:" + commonData.settingData.presetMode);
                                if (tipsBox != null)
                                {
                                    tipsBox.Close();
                                    tipsBox = null;
                                }
                            }));
                        }
                        break;
                    case commonData.commandID.cmdSendSavePreset:
                    case commonData.commandID.cmdSendDeletePreset:
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                // Closing tipsBox ends the modal wait in ShowTipBox.
                                if (tipsBox != null)
                                {
                                    tipsBox.Close();
                                    tipsBox = null;
                                }
                            }));

                            // A save report sets the scene's bit. A delete report clears it only
                            // when OnBtnSceneDel requested the delete.
                            if (commonData.commandID.cmdSendSavePreset == updateType)
                            {
                                SetSceneStatusToMcu(curScenePos, true);
                                mDevice.CurScene = curScenePos;
                            }
                            else if (mSendDeleteCmd)
                            {
                                SetSceneStatusToMcu(curScenePos, false);
                                mSendDeleteCmd = false;
                            }
                        }
                        break;
                    case commonData.commandID.cmdMcuSend40HzGain:
                        {
                            try
                            {
                                // The 40 Hz gain goes straight into the model.
                                mDevice.Output = commonData.settingData.gain40Hz;
                            }
                            catch (Exception) { }
                        }
                        break;
                    case commonData.commandID.cmdMcuSendClip:
                        {
                            // Each channel's Cliped gets its own bit value, not 0 or 1; a clip on
                            // channel 3 sets 4. Any non-zero value means clipped.
                            byte clipByte = commonData.settingData.clipData;
                            for (int i = 0; i < GridChannel.CH_MAX; i++)
                            {
                                int clip = clipByte & (0x01 << i);
                                mChModeList[i].Cliped = clip;
                            }
                        }
                        break;
                    case commonData.commandID.cmdSendCopyParameter:
                        {
                            // For each pair, both bits set links the first channel to the second
                            // and marks the link button Selected. Both bits clear on a linked pair
                            // unlinks it; one bit alone changes nothing. The lambdas safely read
                            // the loop variable i, because Dispatcher.Invoke runs them before the
                            // loop moves on. The button index is i / 2.
                            byte chSelectBit = commonData.settingData.copyParamter.ChSelected;
                            System.Console.WriteLine("\r\n getLink data=" + chSelectBit);
                            for (int i = 0; i < GridChannel.CH_MAX; i += 2)
                            {
                                if ((chSelectBit & (0x01 << i)) != 0 && (chSelectBit & (0x01 << (i + 1))) != 0)
                                {
                                    mChModeList[i].oriLink(mChModeList[i + 1], true);
                                    this.Dispatcher.Invoke(new Action(() =>
                                    {
                                        //在匹配通道声道类型选择使能标志
                                        HaokeControl.ImageButton imageButton = this.FindName("ch_link" + (i / 2)) as HaokeControl.ImageButton;
                                        if (imageButton != null)
                                        {
                                            imageButton.Tag = "Selected";
                                        }
                                    }));
                                }
                                else if (mChModeList[i].LinkNo != -1 && ((chSelectBit & (0x01 << i)) == 0) && ((chSelectBit & (0x01 << (i + 1))) == 0))
                                {
                                    mChModeList[i].oriLink(null, true);
                                    this.Dispatcher.Invoke(new Action(() =>
                                    {
                                        //在匹配通道声道类型选择使能标志
                                        HaokeControl.ImageButton imageButton = this.FindName("ch_link" + (i / 2)) as HaokeControl.ImageButton;
                                        if (imageButton != null)
                                        {
                                            imageButton.Tag = "";
                                        }
                                    }));
                                }
                            }
                        }
                        break;
                    case commonData.commandID.cmdMcuSendSceneName:
                        {
                            // Copies the reported name into the scene at curSceneNameIdx and
                            // notifies the bindings.
                            System.Console.WriteLine(">>>>>>>>>>>>>SceneName curSceneNameIdx=" + commonData.settingData.curSceneNameIdx + " name:" + commonData.settingData.allSceneName[commonData.settingData.curSceneNameIdx]);
                            mDevice.Scenes[commonData.settingData.curSceneNameIdx].Name = commonData.settingData.allSceneName[commonData.settingData.curSceneNameIdx];
                            mDevice.ScenesChanged();
                        }
                        break;
                    case commonData.commandID.cmdMcuUpgrade:
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    // Progress text comes from the package counts, so 37 of 200
                                    // gives 18.5%. The dialog closes once the current count
                                    // reaches the total.
                                    SelsaVikDSPToolAPI.APIGetMcuUpgradecurPackageNum(ref commonData.settingData.mcuUpgradeData.curPackageNum, ref commonData.settingData.mcuUpgradeData.totalPackageNum);
                                    String s = ((double)commonData.settingData.mcuUpgradeData.curPackageNum / (double)commonData.settingData.mcuUpgradeData.totalPackageNum * 100.00).ToString("0.0") + "%";
                                    mcuUpgradeWin.tb_upgradePercent.Text = s;
                                    if (commonData.settingData.mcuUpgradeData.curPackageNum > 0 && commonData.settingData.mcuUpgradeData.curPackageNum >= commonData.settingData.mcuUpgradeData.totalPackageNum)
                                    {
                                        mcuUpgradeWin.Close();
                                    }
                                }
                                catch (Exception) { }
                            }));
                        }
                        break;
                    case commonData.commandID.cmdMcuSendAvailableCommPort:
                        {
                            this.Dispatcher.Invoke(new Action(() => {
                                // Flags 1, 2 and 3 show the port, MCU-mismatch and scene-mismatch
                                // messages. While one warning is open, no second one is created. A
                                // flag of 0 closes the warning.
                                SelsaVikDSPToolAPI.APIGetAvailableCommPortFlag(ref commonData.settingData.noAvailableCommPort);
                                try
                                {
                                    if (commonData.settingData.noAvailableCommPort > 0)
                                    {
                                        if (winLoading != null)
                                        {
                                            winLoading.Close();
                                            winLoading = null;
                                        }
                                        if (winNoAvailableCommPort == null)
                                        {
                                            if (commonData.settingData.noAvailableCommPort == 1)
                                            {
                                                winNoAvailableCommPort = new WindowAbout(WindowAbout.WType.TIPS3, TryFindResource("NoAvailableCommPort") as string);
                                            }
                                            else if (commonData.settingData.noAvailableCommPort == 2)
                                            {
                                                winNoAvailableCommPort = new WindowAbout(WindowAbout.WType.TIPS3, TryFindResource("tip_mcu_nomatch") as string);
                                            }
                                            else if (commonData.settingData.noAvailableCommPort == 3)
                                            {
                                                winNoAvailableCommPort = new WindowAbout(WindowAbout.WType.TIPS3, TryFindResource("tip_scene_nomatch") as string);
                                            }

                                            winNoAvailableCommPort.Show();
                                        }

                                    }
                                    else
                                    {
                                        if (winNoAvailableCommPort != null)
                                        {
                                            winNoAvailableCommPort.Close();
                                            winNoAvailableCommPort = null;
                                        }
                                    }
                                }
                                catch (Exception) { }
                            }));
                        }
                        break;
                    case commonData.commandID.cmdUnlineUpLine:
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                // Band 0 with max 0 passes upLineInImport's last-band test, so the
                                // current channel is redrawn.
                                upLineInImport(curChNo, 0, 0);
                            }));
                        }
                        break;
                    case commonData.commandID.cmdUnlineImPortScene:
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                // Shown each time this report arrives; the box is not kept in a
                                // field.
                                WindowAbout winSceneNoMatch = new WindowAbout(WindowAbout.WType.TIPS3, TryFindResource("tip_scene_nomatch") as string);
                                winSceneNoMatch.Show();
                            }));
                        }
                        break;
                }
            }
            else
            {
                switch (updateType)
                {
                    // Same model update as the off-thread branch, followed by default crossovers
                    // for all eight channels.
                    case commonData.commandID.cmdSendSpeakerAssign:
                        {
                            mChModeList[0].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH1SpeakerArea, commonData.settingData.speakerAssign.CH1SpeakerType);
                            mChModeList[1].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH2SpeakerArea, commonData.settingData.speakerAssign.CH2SpeakerType);
                            mChModeList[2].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH3SpeakerArea, commonData.settingData.speakerAssign.CH3SpeakerType);
                            mChModeList[3].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH4SpeakerArea, commonData.settingData.speakerAssign.CH4SpeakerType);
                            mChModeList[4].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH5SpeakerArea, commonData.settingData.speakerAssign.CH5SpeakerType);
                            mChModeList[5].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH6SpeakerArea, commonData.settingData.speakerAssign.CH6SpeakerType);
                            mChModeList[6].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH7SpeakerArea, commonData.settingData.speakerAssign.CH7SpeakerType);
                            mChModeList[7].setSpeakerTypeAndPos(commonData.settingData.speakerAssign.CH8SpeakerArea, commonData.settingData.speakerAssign.CH8SpeakerType);

                            //更新分频数据
                            for (int i = 0; i < GridChannel.CH_MAX; i++)
                            {
                                SendHiLoFreqDivider((byte)(i + 1), true, false);
                            }
                        }
                        break;
                    // On the UI thread, EQ reports only force a redraw of the current channel.
                    case commonData.commandID.cmdSendChEqState:
                        {
                            updateChartLine(curChNo, 7, true);
                        }
                        break;
                    case commonData.commandID.cmdSendInEqState:
                        {
                            updateChartLine(curChNo, 8, true);
                        }
                        break;
                    case commonData.commandID.cmdSendUpdateMemory:
                        {
                            if(winLoading != null) { 
                                winLoading.Close();
                                winLoading = null;
                            }
                        }
                        break;
                    case commonData.commandID.cmdMcuSendAvailableCommPort:
                        {
                            // On the UI thread, only the scene-mismatch flag (3) shows a message.
                            SelsaVikDSPToolAPI.APIGetAvailableCommPortFlag(ref commonData.settingData.noAvailableCommPort);
                            if (commonData.settingData.noAvailableCommPort > 0)
                            {
                                if (winLoading != null)
                                {
                                    winLoading.Close();
                                    winLoading = null;
                                }
                                if (commonData.settingData.noAvailableCommPort == 3)
                                {
                                    winNoAvailableCommPort = new WindowAbout(WindowAbout.WType.TIPS3, TryFindResource("tip_scene_nomatch") as string);
                                    winNoAvailableCommPort.Show();
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Redraws after an EQ upload, once band equals max, the last band of that run. With no
        /// overlay channels (mChLineSelectFlag 0), only the current channel is redrawn. With
        /// overlays, a non-current channel whose bit is set is drawn with EQ_GAIN_grid's
        /// DataContext pointed at it, then the context is restored and the current channel redrawn.
        /// The current channel is redrawn only when its own overlay bit is set.
        /// </summary>
        public void upLineInImport(int chNo,int band, int max)
        {
            int selectCH = 0;
            if (mChLineSelectFlag == 0)
            {
                if (chNo == curChNo && band == max)
                {
                    EQ_GAIN_grid.DataContext = mChModeList[curChNo - 1];
                    updateChartLine(curChNo, 5, true);
                }
            }
            else
            {
                byte updageCH = 0;
                for (selectCH = 0; selectCH < GridChannel.CH_MAX; selectCH++)
                {
                    if ((mChLineSelectFlag >> selectCH & 1) == 1 && band == max && selectCH == (chNo - 1))
                    {
                        updageCH++;
                        if (curChNo != chNo)
                        {
                            EQ_GAIN_grid.DataContext = mChModeList[selectCH];
                            updateChartLine(selectCH + 1, 55, true);

                            EQ_GAIN_grid.DataContext = mChModeList[curChNo - 1];
                            updateChartLine(curChNo, 155, true);

                            break;
                        }
                    }
                }
                if (updageCH == 1 && chNo == curChNo)
                {
                    EQ_GAIN_grid.DataContext = mChModeList[curChNo - 1];
                    updateChartLine(curChNo, 155, true);
                }
            }
        }

        /// <summary>
        /// Marking the wheel event handled stops scrolling over a combo box from changing its
        /// selection.
        /// </summary>
        private void combox_MoseWhell(object sender, MouseWheelEventArgs e)
        {
            //屏蔽通道滚轮事件
            e.Handled = true;
        }
        private byte mChLineSelectFlag = 0;     //控制通道掩码 第一位控制第一个通道....

        /// <summary>
        /// Shows or hides a channel's curve as a chart overlay. The button's grid row minus 1 is
        /// the 0-based channel; buttons named btn... match the same style and are ignored. Showing
        /// draws the chosen channel, redraws the current one, and sets its bit in mChLineSelectFlag
        /// (index 2 sets 0x04). Hiding clears the bit. The button's Tag is the on/off marker.
        /// </summary>
        private void onChLineSelect(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            int chSel = Grid.GetRow(btn) - 1;
            if(btn.Name.StartsWith("btn"))
            {
                return;
            }

            if (btn.Tag == null)
            {
                btn.Background = mColorOrgle;
                btn.Tag = "TAG";

                // Draws the chosen channel, then switches the context back and redraws the current
                // channel. Ids 51 and 52 only label the log.
                EQ_GAIN_grid.DataContext = mChModeList[chSel];
                updateChartLine(chSel + 1, 51, true);
                EQ_GAIN_grid.DataContext = mChModeList[curChNo - 1];
                updateChartLine(curChNo, 52, true);

                chartDraw.showChLines(chSel, Visibility.Visible);
                mChLineSelectFlag |= (byte)(1<<chSel);
                
            }
            else
            {
                btn.Background = Brushes.Transparent;
                btn.Tag = null;
                chartDraw.showChLines(chSel, Visibility.Hidden);
                mChLineSelectFlag &= (byte)~(1 << chSel);
            }
        }

        /// <summary>
        /// Copies every stored scene name into the device model. An exception stops the loop
        /// without a message.
        /// </summary>
        private void RefreshSceneName()
        {
            try
            {
                for (int i = 0; i < commonData.MAX_SCENE_COUNT; i++)
                {
                    mDevice.renameScene(i, commonData.settingData.allSceneName[i]);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Timer callback, run on a pool thread. It turns device delay refresh back on and disposes
        /// the timer, so the timer fires once despite its 1000 ms period.
        /// </summary>
        private void setImportSceneValue( object stat)
        {
            isImportScene = true;
            if(timerDelay != null)
            {
                timerDelay.Dispose();
                timerDelay = null;
            }
        }

        /// <summary>
        /// When a delay slider loses focus after a user edit, starts a fresh 3 s timer that sets
        /// isImportScene again. Any older timer is disposed first.
        /// </summary>
        private void ChVolLostFocus(object sender, RoutedEventArgs e)
        {
            if (!isImportScene)
            {
                if(timerDelay != null)
                {
                    timerDelay.Dispose();
                    timerDelay = null;
                }
                // Due in 3000 ms with a 1000 ms period; setImportSceneValue disposes it on the
                // first call.
                timerDelay = new System.Threading.Timer(new System.Threading.TimerCallback(setImportSceneValue), null, 3000, 1000);
            }
        }
    }
}
