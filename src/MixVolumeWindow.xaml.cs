/*
 * Edits a mixing matrix: for each output channel, six sliders set what percentage of each input
 * goes into it. The values live in commonData.settingData.analogInputCh1Percentage through
 * analogInputCh8Percentage and are sent through SelsaVikDSPToolAPI. Controls are looked up by
 * names built from digits: "slider{input}{channel}", "btn{input}{channel}" and "input_btn{input}",
 * where the input is 0-based and the channel 1-based, so many handlers parse these digits back out
 * of the sender's name. A drag is clamped so a channel's six percentages sum to at most 100.
 * Per-cell buttons and per-input buttons enable or disable sliders and reset the affected channel
 * to an even split. The public methods copy settingData back into the sliders and derive the
 * ON/OFF state from zero values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading;
using TorbeLio.Model;
using static TorbeLio.commonData;

namespace TorbeLio
{
    /// <summary>
    /// MixVolumeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MixVolumeWindow : Window
    {
        /// <summary>
        /// Queue of channel percentage records to be sent by sendCmdAsyn on mCmdSendThread; both
        /// are created lazily on the first InputBtnClick.
        /// </summary>
        private Queue<commonData._AnalogInputChannelPercentage>  mPercentCmdQ;
        private Thread mCmdSendThread;
        public MixVolumeWindow()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Console.WriteLine("\n MixVolumeWindow mcuType:" + App.getMcuType());
            // The layout depends on App.getMcuType(). For these three types the grid is trimmed
            // before it is first shown. The controls in collapsed cells stay in the element tree,
            // so FindName lookups on them still succeed.
            if (App.getMcuType() == App.MCUTYPE.MBQ || App.MCUTYPE.DRADETIA_2544 == App.getMcuType() || App.MCUTYPE.INFINITY_4425 == App.getMcuType())
            {
                // hide the last two columns
                mixGrid.ColumnDefinitions[7].Width = new GridLength(0, GridUnitType.Pixel);
                mixGrid.ColumnDefinitions[8].Width = new GridLength(0, GridUnitType.Pixel);
                // hide the last three rows
                mixGrid.RowDefinitions[8].Height = new GridLength(0, GridUnitType.Pixel);
                mixGrid.RowDefinitions[9].Height = new GridLength(0, GridUnitType.Pixel);
                // Row 10 is the third of the three rows collapsed here; rows 8 and 9 are the other
                // two.
                mixGrid.RowDefinitions[10].Height = new GridLength(0, GridUnitType.Pixel);

                // Only the MBQ type also hides the per-input buttons; the other two types keep
                // them visible.
                if (App.getMcuType() == App.MCUTYPE.MBQ)
                {
                    // hide the input buttons
                    for (int i = 0; i < GridChannel.CH_MAX; i++)
                    {
                        Button btn = this.mixGrid.FindName("input_btn" + i) as Button;
                        // Any index with no control of that name is skipped, so CH_MAX may exceed
                        // the number of input_btn controls that exist.
                        if (btn != null)
                        {
                            btn.Visibility = Visibility.Hidden;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// One flag per input, indexed 0 to 5. MixVolumeInitOnOffSwitch clears a flag when it finds
        /// a zero slider, and setInputBtnState reads the flags to paint input buttons ON.
        /// </summary>
        private bool[] inputBtnState = new bool[] { true, true, true, true, true, true };

        private void WinClose(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
        private void WinMin(object sender, System.Windows.RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// chno is 0-based: chno 0 sets the label named "ch1name".
        /// </summary>
        public void setChName(int chno, string value)
        {
            (this.FindName("ch" + (chno+1) + "name") as Label).Content = value;
        }

        /// <summary>
        /// Only inputs whose flag is still true are touched: they are painted green with "ON".
        /// Inputs whose flag is false keep whatever content they already have.
        /// </summary>
        public void setInputBtnState()
        {
            for (int i = 0; i < commonData.MaxNumInputCh; i++)
            {

                if (inputBtnState[i])
                {
                    Button btn = this.mixGrid.FindName("input_btn" + i) as Button;
                    btn.Content = "ON";
                    btn.Background = Brushes.Green;

                }
            }
        }

        /// <summary>
        /// Clamps one input's new percentage within a channel record so that the record's six
        /// percentages sum to at most 100, then stores it. inputNo is 1-based and selects which
        /// field changes. sliderValue is passed by ref so the caller can push the clamped value
        /// back onto the slider. An inputNo outside 1 to 6 leaves both the record and the value
        /// unchanged.
        /// </summary>
        private void PreadjustMixVol(ref _AnalogInputChannelPercentage chPercent, byte chNo, byte inputNo, ref double sliderValue)
        {
            if (inputNo == 1)
            {
                // Example: if Ch2 to Ch6 already sum to 70 and the slider asks for 45, then 115 >
                // 100, so sliderValue becomes 30 and a warning from the "mb_mix_over" resource is
                // shown.
                if ((sliderValue + chPercent.Ch2Percentage + chPercent.Ch3Percentage + chPercent.Ch4Percentage + chPercent.Ch5Percentage + chPercent.Ch6Percentage) > 100)
                {
                    sliderValue = 100 - (chPercent.Ch2Percentage + chPercent.Ch3Percentage + chPercent.Ch4Percentage + chPercent.Ch5Percentage + chPercent.Ch6Percentage);

                    MessageBox.Show(Application.Current.Resources["mb_mix_over"] as string);
                }
                // The cast to byte truncates any fractional part of the slider value, so 30.7 is
                // stored as 30.
                chPercent.Ch1Percentage = (byte)sliderValue;
            }
            else if (inputNo == 2)
            {
                if ((sliderValue + chPercent.Ch1Percentage + chPercent.Ch3Percentage + chPercent.Ch4Percentage + chPercent.Ch5Percentage + chPercent.Ch6Percentage) > 100)
                {
                    sliderValue = 100 - (chPercent.Ch1Percentage + chPercent.Ch3Percentage + chPercent.Ch4Percentage + chPercent.Ch5Percentage + chPercent.Ch6Percentage);
                    MessageBox.Show(Application.Current.Resources["mb_mix_over"] as string);
                }
                chPercent.Ch2Percentage = (byte)sliderValue;
            }
            else if (inputNo == 3)
            {
                if ((sliderValue + chPercent.Ch1Percentage + chPercent.Ch2Percentage + chPercent.Ch4Percentage + chPercent.Ch5Percentage + chPercent.Ch6Percentage) > 100)
                {
                    sliderValue = 100 - (chPercent.Ch1Percentage + chPercent.Ch2Percentage + chPercent.Ch4Percentage + chPercent.Ch5Percentage + chPercent.Ch6Percentage);
                    MessageBox.Show(Application.Current.Resources["mb_mix_over"] as string);
                }
                chPercent.Ch3Percentage = (byte)sliderValue;
                
            }
            else if (inputNo == 4)
            {
                if ((sliderValue + chPercent.Ch1Percentage + chPercent.Ch2Percentage + chPercent.Ch3Percentage + chPercent.Ch5Percentage + chPercent.Ch6Percentage) > 100)
                {
                    sliderValue = 100 - (chPercent.Ch1Percentage + chPercent.Ch2Percentage + chPercent.Ch3Percentage + chPercent.Ch5Percentage + chPercent.Ch6Percentage);
                    MessageBox.Show(Application.Current.Resources["mb_mix_over"] as string);
                }
                chPercent.Ch4Percentage = (byte)sliderValue;
            }
            else if (inputNo == 5)
            {
                if ((sliderValue + chPercent.Ch1Percentage + chPercent.Ch2Percentage + chPercent.Ch3Percentage + chPercent.Ch4Percentage + chPercent.Ch6Percentage) > 100)
                {
                    sliderValue = 100 - (chPercent.Ch1Percentage + chPercent.Ch2Percentage + chPercent.Ch3Percentage + chPercent.Ch4Percentage + chPercent.Ch6Percentage);
                    MessageBox.Show(Application.Current.Resources["mb_mix_over"] as string);
                }
                chPercent.Ch5Percentage = (byte)sliderValue;
            }
            else if (inputNo == 6)
            {
                if ((sliderValue + chPercent.Ch1Percentage + chPercent.Ch2Percentage + chPercent.Ch3Percentage + chPercent.Ch4Percentage + chPercent.Ch5Percentage) > 100)
                {
                    sliderValue = 100 - (chPercent.Ch1Percentage + chPercent.Ch2Percentage + chPercent.Ch3Percentage + chPercent.Ch4Percentage + chPercent.Ch5Percentage);
                    MessageBox.Show(Application.Current.Resources["mb_mix_over"] as string);
                }
                chPercent.Ch6Percentage = (byte)sliderValue;
            }
        }
        /// <summary>
        /// Copies one channel's record from settingData into its six sliders. chNo is 0-based: chNo
        /// 0 reads analogInputCh1Percentage and writes the sliders ending in "1". Setting Value
        /// raises SlideMixVolValueChanged, but that handler does nothing for unfocused sliders, so
        /// these writes are not sent back.
        /// </summary>
        public void MixVolumeUpdateSlider(byte chNo)
        {
            // If any slider has keyboard focus, the whole refresh is skipped. A programmatic write
            // to a focused slider would be treated by SlideMixVolValueChanged as a user edit,
            // clamped and sent, and it would also overwrite the value the user is setting.
            if (slider01.IsFocused || slider11.IsFocused || slider21.IsFocused || slider31.IsFocused || slider41.IsFocused || slider51.IsFocused ||
                slider02.IsFocused || slider12.IsFocused || slider22.IsFocused || slider32.IsFocused || slider42.IsFocused || slider52.IsFocused ||
                slider03.IsFocused || slider13.IsFocused || slider23.IsFocused || slider33.IsFocused || slider43.IsFocused || slider53.IsFocused ||
                slider04.IsFocused || slider14.IsFocused || slider24.IsFocused || slider34.IsFocused || slider44.IsFocused || slider54.IsFocused ||
                slider05.IsFocused || slider15.IsFocused || slider25.IsFocused || slider35.IsFocused || slider45.IsFocused || slider55.IsFocused ||
                slider06.IsFocused || slider16.IsFocused || slider26.IsFocused || slider36.IsFocused || slider46.IsFocused || slider56.IsFocused ||
                slider07.IsFocused || slider17.IsFocused || slider27.IsFocused || slider37.IsFocused || slider47.IsFocused || slider57.IsFocused ||
                slider08.IsFocused || slider18.IsFocused || slider28.IsFocused || slider38.IsFocused || slider48.IsFocused || slider58.IsFocused )
                
                {
                    Console.WriteLine("\r\n MixVolumeWindow UpdateUI do nothing for mouse action");
                }
                else
                {
                    // The slider's first digit is the input index (0 gives Ch1Percentage). Its
                    // second digit is chNo + 1.
                    switch (chNo)
                    {
                        case 0:
                    slider01.Value = commonData.settingData.analogInputCh1Percentage.Ch1Percentage;
                    slider11.Value = commonData.settingData.analogInputCh1Percentage.Ch2Percentage;
                    slider21.Value = commonData.settingData.analogInputCh1Percentage.Ch3Percentage;
                    slider31.Value = commonData.settingData.analogInputCh1Percentage.Ch4Percentage;
                    slider41.Value = commonData.settingData.analogInputCh1Percentage.Ch5Percentage;
                    slider51.Value = commonData.settingData.analogInputCh1Percentage.Ch6Percentage;
                            break;
                        case 1:
                    slider02.Value = commonData.settingData.analogInputCh2Percentage.Ch1Percentage;
                    slider12.Value = commonData.settingData.analogInputCh2Percentage.Ch2Percentage;
                    slider22.Value = commonData.settingData.analogInputCh2Percentage.Ch3Percentage;
                    slider32.Value = commonData.settingData.analogInputCh2Percentage.Ch4Percentage;
                    slider42.Value = commonData.settingData.analogInputCh2Percentage.Ch5Percentage;
                    slider52.Value = commonData.settingData.analogInputCh2Percentage.Ch6Percentage;
                            break;
                        case 2:
                    slider03.Value = commonData.settingData.analogInputCh3Percentage.Ch1Percentage;
                    slider13.Value = commonData.settingData.analogInputCh3Percentage.Ch2Percentage;
                    slider23.Value = commonData.settingData.analogInputCh3Percentage.Ch3Percentage;
                    slider33.Value = commonData.settingData.analogInputCh3Percentage.Ch4Percentage;
                    slider43.Value = commonData.settingData.analogInputCh3Percentage.Ch5Percentage;
                    slider53.Value = commonData.settingData.analogInputCh3Percentage.Ch6Percentage;
                            break;
                        case 3:
                    slider04.Value = commonData.settingData.analogInputCh4Percentage.Ch1Percentage;
                    slider14.Value = commonData.settingData.analogInputCh4Percentage.Ch2Percentage;
                    slider24.Value = commonData.settingData.analogInputCh4Percentage.Ch3Percentage;
                    slider34.Value = commonData.settingData.analogInputCh4Percentage.Ch4Percentage;
                    slider44.Value = commonData.settingData.analogInputCh4Percentage.Ch5Percentage;
                    slider54.Value = commonData.settingData.analogInputCh4Percentage.Ch6Percentage;
                            break;
                        case 4:
                    slider05.Value = commonData.settingData.analogInputCh5Percentage.Ch1Percentage;
                    slider15.Value = commonData.settingData.analogInputCh5Percentage.Ch2Percentage;
                    slider25.Value = commonData.settingData.analogInputCh5Percentage.Ch3Percentage;
                    slider35.Value = commonData.settingData.analogInputCh5Percentage.Ch4Percentage;
                    slider45.Value = commonData.settingData.analogInputCh5Percentage.Ch5Percentage;
                    slider55.Value = commonData.settingData.analogInputCh5Percentage.Ch6Percentage;
                            break;
                        case 5:                           
                    slider06.Value = commonData.settingData.analogInputCh6Percentage.Ch1Percentage;
                    slider16.Value = commonData.settingData.analogInputCh6Percentage.Ch2Percentage;
                    slider26.Value = commonData.settingData.analogInputCh6Percentage.Ch3Percentage;
                    slider36.Value = commonData.settingData.analogInputCh6Percentage.Ch4Percentage;
                    slider46.Value = commonData.settingData.analogInputCh6Percentage.Ch5Percentage;
                    slider56.Value = commonData.settingData.analogInputCh6Percentage.Ch6Percentage;
                            break;
                        case 6:                           
                    slider07.Value = commonData.settingData.analogInputCh7Percentage.Ch1Percentage;
                    slider17.Value = commonData.settingData.analogInputCh7Percentage.Ch2Percentage;
                    slider27.Value = commonData.settingData.analogInputCh7Percentage.Ch3Percentage;
                    slider37.Value = commonData.settingData.analogInputCh7Percentage.Ch4Percentage;
                    slider47.Value = commonData.settingData.analogInputCh7Percentage.Ch5Percentage;
                    slider57.Value = commonData.settingData.analogInputCh7Percentage.Ch6Percentage;
                            break;
                        case 7:                           
                    slider08.Value = commonData.settingData.analogInputCh8Percentage.Ch1Percentage;
                    slider18.Value = commonData.settingData.analogInputCh8Percentage.Ch2Percentage;
                    slider28.Value = commonData.settingData.analogInputCh8Percentage.Ch3Percentage;
                    slider38.Value = commonData.settingData.analogInputCh8Percentage.Ch4Percentage;
                    slider48.Value = commonData.settingData.analogInputCh8Percentage.Ch5Percentage;
                    slider58.Value = commonData.settingData.analogInputCh8Percentage.Ch6Percentage;
                            break;
                            default:
                                break;
                    }
                }


        }
                   
        /// <summary>
        /// Derives the ON/OFF state of one channel's cell buttons from its slider values. chNo is
        /// 0-based, as in MixVolumeUpdateSlider, so call it after the sliders hold the loaded
        /// values.
        /// </summary>
        public void MixVolumeInitOnOffSwitch(byte chNo)
        {
            string btn_name;
            Button btn;
            string slider_name;
            Slider slider;

            int i = 0;
            for (i = 0; i < commonData.MaxNumInputCh; i++)
            {
                // Names are built as input index then 1-based channel, e.g. input 2 on chNo 0
                // gives "btn21" and "slider21".
                btn_name = "btn" + i + (chNo + 1);

                btn = this.mixGrid.FindName(btn_name) as Button;
                slider_name = "slider" + i + (chNo + 1);

                slider = this.mixGrid.FindName(slider_name) as Slider;
                if (btn != null && slider != null)
                {
                    // An exact zero counts as OFF; any non-zero value, however small, turns the
                    // cell ON.
                    if (slider.Value == 0)
                    {
                        btn.Content = "OFF";
                        btn.Background = Brushes.Transparent;
                        slider.IsEnabled = false;
                        // The flag is shared across channels, so a zero on any one channel clears
                        // it for that input. Nothing in this method sets it back to true.
                        inputBtnState[i] = false;
                    }
                    else
                    {
                        btn.Content = "ON";
                        slider.IsEnabled = true;
                        btn.Background = Brushes.Green;
                    }
                }

            }
        }

        /// <summary>
        /// Handles a user drag on any matrix slider. It decodes the cell from the slider name,
        /// clamps the value against the other inputs of that channel, writes the result back, and
        /// sends the whole channel record.
        /// </summary>
        private void SlideMixVolValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slide = sender as Slider;
            string name = slide.Name;
            double value = slide.Value;
            // Only a focused slider is treated as a user edit. This keeps refreshes from
            // MixVolumeUpdateSlider and resets from AdjustPresetPercent from being clamped and
            // sent again.
            if (slide.IsFocused)
            {
                byte chNo = 0;
                byte inputNo = 0;
                // the last one of the name is ch number
                chNo = (byte)int.Parse(name.Substring(name.Length - 1, 1));
                // The second-to-last character is the 0-based input index, and 1 is added to match
                // PreadjustMixVol. Example: "slider41" gives chNo 1 and inputNo 5, which is
                // Ch5Percentage of analogInputCh1Percentage.
                inputNo = (byte)(int.Parse(name.Substring(name.Length - 2, 1)) + 1);
                switch (chNo)
                {
                    case 1:
                        // ChSelected carries one bit per channel, 1 << (chNo - 1): channel 1 is 1,
                        // channel 3 is 4, channel 8 is 128.
                        commonData.settingData.analogInputCh1Percentage.ChSelected = 1;

                        // The order matters: clamp first, then put the clamped value on the
                        // slider, then send, so the slider and the sent record agree. Writing
                        // slide.Value re-raises this handler; on re-entry the sum is exactly 100,
                        // so no second clamp occurs.
                        PreadjustMixVol(ref commonData.settingData.analogInputCh1Percentage, chNo, inputNo, ref value);
                        slide.Value = value;
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh1Percentage);
                        break;
                    case 2:
                        commonData.settingData.analogInputCh2Percentage.ChSelected = 2;

                        PreadjustMixVol(ref commonData.settingData.analogInputCh2Percentage, chNo, inputNo, ref value);
                        slide.Value = value;
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh2Percentage);

                        break;
                    case 3:
                        commonData.settingData.analogInputCh3Percentage.ChSelected = 4;

                        PreadjustMixVol(ref commonData.settingData.analogInputCh3Percentage, chNo, inputNo, ref value);
                        slide.Value = value;
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh3Percentage);

                        break;
                    case 4:
                        commonData.settingData.analogInputCh4Percentage.ChSelected = 8;

                        PreadjustMixVol(ref commonData.settingData.analogInputCh4Percentage, chNo, inputNo, ref value);
                        slide.Value = value;
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh4Percentage);

                        break;
                    case 5:
                        commonData.settingData.analogInputCh5Percentage.ChSelected = 16;

                        PreadjustMixVol(ref commonData.settingData.analogInputCh5Percentage, chNo, inputNo, ref value);
                        slide.Value = value;
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh5Percentage);

                        break;
                    case 6:
                        commonData.settingData.analogInputCh6Percentage.ChSelected = 32;

                        PreadjustMixVol(ref commonData.settingData.analogInputCh6Percentage, chNo, inputNo, ref value);
                        slide.Value = value;
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh6Percentage);

                        break;
                    case 7:
                        commonData.settingData.analogInputCh7Percentage.ChSelected = 64;

                        PreadjustMixVol(ref commonData.settingData.analogInputCh7Percentage, chNo, inputNo, ref value);
                        slide.Value = value;
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh7Percentage);

                        break;
                    case 8:
                        commonData.settingData.analogInputCh8Percentage.ChSelected = 128;

                        PreadjustMixVol(ref commonData.settingData.analogInputCh8Percentage, chNo, inputNo, ref value);
                        slide.Value = value;
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh8Percentage);

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Counts the enabled sliders of one channel and reports which ones they are. chNo here is
        /// 1-based, since it is taken straight from a control name. Bit i of inOnBit is set when
        /// input i's slider is enabled. Sliders missing from the grid count as off.
        /// </summary>
        private byte GetChInOnNumber(byte chNo, ref byte inOnBit)
        {
            byte cnt = 0;
            inOnBit = 0;
            for (int i = 0; i < commonData.MaxNumInputCh; i++)
            {
                string slider_name = "slider" + i + chNo;
                Slider slider = this.mixGrid.FindName(slider_name) as Slider;
                if (slider != null)
                {
                    if (slider.IsEnabled)
                    {
                        cnt++;
                        // Example: if inputs 0, 2 and 3 are enabled, cnt is 3 and inOnBit is
                        // 0b1101, or 0x0D.
                        inOnBit = (byte)(inOnBit | (0x01 << i));
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Replaces a channel record with an even split across its enabled inputs and zero for the
        /// rest. Any percentages the user set earlier are discarded.
        /// </summary>
        private void SetChInDefaultPercent(ref commonData._AnalogInputChannelPercentage aIChPercent, byte inOnNum, byte inOnBit)
        {
            aIChPercent.Ch1Percentage = 0;
            aIChPercent.Ch2Percentage = 0;
            aIChPercent.Ch3Percentage = 0;
            aIChPercent.Ch4Percentage = 0;
            aIChPercent.Ch5Percentage = 0;
            aIChPercent.Ch6Percentage = 0;

            byte avgPer = 0;
            // With no enabled inputs the division is skipped, so every percentage stays 0 instead
            // of throwing a divide-by-zero.
            if (inOnNum > 0)
                avgPer = (byte)(100 / inOnNum);

            // Only bits 0 to 5 are checked, matching the six percentage fields; higher bits in
            // inOnBit are ignored.
            if ((inOnBit & 0x01) == 0x01)
                aIChPercent.Ch1Percentage = avgPer;

            if (((inOnBit >> 1) & 0x01) == 0x01)
                aIChPercent.Ch2Percentage = avgPer;

            if (((inOnBit >> 2) & 0x01) == 0x01)
                aIChPercent.Ch3Percentage = avgPer;

            if (((inOnBit >> 3) & 0x01) == 0x01)
                aIChPercent.Ch4Percentage = avgPer;

            if (((inOnBit >> 4) & 0x01) == 0x01)
                aIChPercent.Ch5Percentage = avgPer;

            if (((inOnBit >> 5) & 0x01) == 0x01)
                aIChPercent.Ch6Percentage = avgPer;

        }

        /// <summary>
        /// Resets the channel named by the last digit of name to an even split over its enabled
        /// sliders, sets that channel's ChSelected bit, optionally sends it, and refreshes its
        /// sliders. Callers must update slider IsEnabled first, because GetChInOnNumber reads it.
        /// </summary>
        private void AdjustPresetPercent(string name, bool isFastSend)
        {
            byte chNo = 0;
            // The name is a cell button name such as "btn23", whose last character is the 1-based
            // channel.
            chNo = (byte)int.Parse(name.Substring(name.Length - 1, 1));

            byte inOnNum = 0;
            byte inOnBit = 0;

            inOnNum = GetChInOnNumber(chNo, ref inOnBit);



            switch (chNo)
            {
                case 1:

                    SetChInDefaultPercent(ref commonData.settingData.analogInputCh1Percentage, inOnNum, inOnBit);

                    commonData.settingData.analogInputCh1Percentage.ChSelected = 1;
                    // isFastSend is false when InputBtnClick resets many channels at once; then
                    // the records change only in settingData and are not sent per channel.
                    if (isFastSend)
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh1Percentage);
                    break;
                case 2:
                    SetChInDefaultPercent(ref commonData.settingData.analogInputCh2Percentage, inOnNum, inOnBit);
                    commonData.settingData.analogInputCh2Percentage.ChSelected = 2;
                    if (isFastSend)
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh2Percentage);
                    break;
                case 3:
                    SetChInDefaultPercent(ref commonData.settingData.analogInputCh3Percentage, inOnNum, inOnBit);
                    commonData.settingData.analogInputCh3Percentage.ChSelected = 4;
                    if (isFastSend)
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh3Percentage);
                    break;
                case 4:
                    SetChInDefaultPercent(ref commonData.settingData.analogInputCh4Percentage, inOnNum, inOnBit);
                    commonData.settingData.analogInputCh4Percentage.ChSelected = 8;
                    if (isFastSend)
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh4Percentage);
                    break;
                case 5:
                    SetChInDefaultPercent(ref commonData.settingData.analogInputCh5Percentage, inOnNum, inOnBit);
                    commonData.settingData.analogInputCh5Percentage.ChSelected = 16;
                    if (isFastSend)
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh5Percentage);
                    break;
                case 6:
                    SetChInDefaultPercent(ref commonData.settingData.analogInputCh6Percentage, inOnNum, inOnBit);
                    commonData.settingData.analogInputCh6Percentage.ChSelected = 32;
                    if (isFastSend)
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh6Percentage);
                    break;
                case 7:
                    SetChInDefaultPercent(ref commonData.settingData.analogInputCh7Percentage, inOnNum, inOnBit);
                    commonData.settingData.analogInputCh7Percentage.ChSelected = 64;
                    if (isFastSend)
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh7Percentage);
                    break;
                case 8:
                    SetChInDefaultPercent(ref commonData.settingData.analogInputCh8Percentage, inOnNum, inOnBit);
                    commonData.settingData.analogInputCh8Percentage.ChSelected = 128;
                    if (isFastSend)
                        SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref commonData.settingData.analogInputCh8Percentage);
                    break;
                default:
                    // A digit outside 1 to 8 returns before the refresh, so nothing is changed.
                    return;
            }
            // MixVolumeUpdateSlider takes a 0-based channel, hence chNo - 1.
            MixVolumeUpdateSlider((byte)(chNo - 1));
        }

        /// <summary>
        /// Toggles one matrix cell. The button's content string is its state: anything other than
        /// "ON" is treated as off and switches on. The slider follows the button, then the channel
        /// is reset to an even split and sent immediately.
        /// </summary>
        private void ToggleClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Button btn = sender as Button;
            string strContent = btn.Content as string;
            // The last two characters of a cell button name are input and channel, so "btn23"
            // pairs with "slider23".
            string slider_name = "slider" + btn.Name.Substring(btn.Name.Length - 2, 2);
            Slider slider = this.mixGrid.FindName(slider_name) as Slider;

            if (slider != null)
            {
                if (strContent == "ON")
                {
                    btn.Content = "OFF";
                    slider.IsEnabled = false;
                    btn.Background = Brushes.Transparent;

                }
                else
                {
                    btn.Content = "ON";
                    btn.Background = Brushes.Green;
                    slider.IsEnabled = true;
                }
                // This runs after IsEnabled changes, so the new state is included in the split.
                // Toggling any cell discards the channel's manual percentages.
                AdjustPresetPercent(btn.Name, true);
            }
        }

        /// <summary>
        /// Switches one input on or off for every channel at once. It sends the input's state
        /// through APISetInputSrcPercent, then mirrors that state onto the input's slider and
        /// button in each channel and resets each channel's split without sending it.
        /// </summary>
        private void InputBtnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            bool isInputBtnOn = false;
            if (mPercentCmdQ == null)
            {
                mPercentCmdQ = new Queue<commonData._AnalogInputChannelPercentage>();
            }
            if (mCmdSendThread == null)
            {
                mCmdSendThread = new Thread(new ThreadStart(sendCmdAsyn));
            }
            Button btn = sender as Button;
            string btnName = btn.Name;
            // The last character of "input_btn{n}" is the 0-based input index, even though the
            // variable is named chNo.
            byte chNo = byte.Parse(btnName.Substring(btnName.Length - 1));
            string btnContent = btn.Content as string;
            string sldrName = "slider" + chNo;
            string ctlBtnName = "btn" + chNo;
            if (string.Equals("ON", btnContent))
            {
                btn.Content = "OFF";
                btn.Background = Brushes.Transparent;
                isInputBtnOn = false;
                // curChFilter.ChSelected is used here as an on/off flag, 1 or 0, not as the
                // channel bitmask used elsewhere.
                commonData.settingData.curChFilter.ChSelected = 0;
            }
            else
            {
                btn.Content = "ON";
                btn.Background = Brushes.Green;
                isInputBtnOn = true;
                commonData.settingData.curChFilter.ChSelected = 1;
            }
            // Reserve carries the 1-based input number of the button that was clicked.
            commonData.settingData.curChFilter.Reserve = (byte)(chNo + 1);

            SelsaVikDSPToolAPI.APISetInputSrcPercent(ref commonData.settingData.curChFilter);


            // i + 1 forms the 1-based channel digit, so input 2 visits "slider21", "slider22" and
            // so on up to CH_MAX.
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                string sliderName = sldrName + (i + 1);
                Slider slider = this.mixGrid.FindName(sliderName) as Slider;
                slider.IsEnabled = isInputBtnOn;

                string ctrlBtnName = ctlBtnName + (i + 1);
                Button mBtn = this.mixGrid.FindName(ctrlBtnName) as Button;
                mBtn.Content = btn.Content;
                mBtn.Background = btn.Background;
                // The ON/OFF state is copied from the input button before the split is recomputed,
                // so GetChInOnNumber sees the new IsEnabled value.
                AdjustPresetPercent(ctrlBtnName, false);
            }
        }

        /// <summary>
        /// Drains mPercentCmdQ, sending each queued channel record in turn, and returns as soon as
        /// the queue is found empty.
        /// </summary>
        private void sendCmdAsyn()
        {
            while (mPercentCmdQ.Count > 0)
            {
                _AnalogInputChannelPercentage threadPer = mPercentCmdQ.Dequeue();
                SelsaVikDSPToolAPI.APISetAInputSetupPercent(ref threadPer);
                // Waits 350 ms after each send, so a queue of n records takes about n × 350 ms to
                // drain.
                Thread.Sleep(350);
            }
        }
    }
}
