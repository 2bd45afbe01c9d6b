/*
 * Drives each device job through the SelsaVikDSPToolAPI calls into the native SelsaVikDSPToolDll,
 * then checks both the reply ids that reach the window callback and the values left in
 * commonData.settingData. The constructor resets the device, reinitializes the shared settings,
 * registers the data callback, starts the service with a UiRecorder and drains the power-up
 * replies. A test then calls one or more API setters, calls Replies to wait for the device to go
 * idle and collect the ids, and compares fields of the settings struct. StubInject pushes a raw
 * reply as if the device had sent it, so device-initiated events and malformed replies can be
 * tested. The static settings are shared, so the tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using TorbeLio.Model;
using Xunit;
using static TorbeLio.SelsaVikDSPToolAPI;
using C = TorbeLio.commonData.commandID;

namespace TorbeLio.Tests
{
    /// <summary>
    /// Stands where MainWindow stands: records the ids DLLUpdateUI receives, and reads the package count on
    /// an upgrade reply and the port flag on a port reply, as MainWindow does.
    /// </summary>
    class UiRecorder : IMcuCallback
    {
        /// <summary>
        /// DLLUpdateUI can run on a thread other than the test's, so every access, here and in
        /// Replies, locks on this list.
        /// </summary>
        public readonly List<C> Ids = new List<C>();
        /// <summary>
        /// The current package number read on each cmdMcuUpgrade reply, in arrival order; the
        /// firmware test expects 1, 2, 3.
        /// </summary>
        public readonly List<int> Packages = new List<int>();

        /// <summary>
        /// Records the id first, then does the follow-up reads that the window does for two
        /// specific ids.
        /// </summary>
        public void DLLUpdateUI(C id)
        {
            lock (Ids) Ids.Add(id);
            if (id == C.cmdMcuUpgrade)
            {
                // Both counts are written by ref straight into the shared settings struct, so
                // totalPackageNum is also there for the test to check.
                APIGetMcuUpgradecurPackageNum(ref S.mcuUpgradeData.curPackageNum, ref S.mcuUpgradeData.totalPackageNum);
                Packages.Add(S.mcuUpgradeData.curPackageNum);
            }
            // The flag lands in S.noAvailableCommPort, which the device-events test reads back as
            // 1.
            if (id == C.cmdMcuSendAvailableCommPort)
                APIGetAvailableCommPortFlag(ref S.noAvailableCommPort);
        }

        /// <summary>
        /// Car speaker reports are not needed by these tests; GridChannelTests records them.
        /// </summary>
        public void GridChaeUIUpdateCarSpeaker(int chNo, byte speakerPos, byte speadkerType, bool isSet) { }

        /// <summary>
        /// Returns by ref so that S.field reads and writes reach commonData.settingData itself
        /// rather than a copy of the struct.
        /// </summary>
        static ref commonData._StructSettingData S => ref commonData.settingData;
    }

    /// <summary>
    /// One test per device job, through SelsaVikDSPToolAPI and the driver stand-in
    /// (stubs/SelsaVikDSPToolDll), with the calls and values of the window handler named in each test.
    /// </summary>
    [Collection("Device driver")]
    public class DeviceJobTests
    {
        /// <summary>
        /// Blocks until the device has finished answering; Replies relies on it before reading the
        /// ids.
        /// </summary>
        [DllImport("SelsaVikDSPToolDll.dll")] static extern void StubWaitIdle();
        /// <summary>
        /// Returns the device to its defaults, so each test starts from the same power-up state.
        /// </summary>
        [DllImport("SelsaVikDSPToolDll.dll")] static extern void StubReset();
        /// <summary>
        /// Delivers a reply with the given command id and payload as if the device had sent it.
        /// </summary>
        [DllImport("SelsaVikDSPToolDll.dll")] static extern void StubInject(ushort cmd, byte[] data, int len);

        /// <summary>
        /// The native side holds a pointer to this delegate, so it must stay referenced; otherwise
        /// the garbage collector could reclaim it while native code still calls it.
        /// </summary>
        static UIDataReceived cbFun; // kept referenced, as MainWindow.cbFun
        static ref commonData._StructSettingData S => ref commonData.settingData;
        readonly UiRecorder ui = new UiRecorder();
        /// <summary>
        /// Ids received while connecting, checked by Connect_brings_the_power_up_state.
        /// </summary>
        readonly List<C> powerUp;

        // As MainWindow's constructor and OnContentRendered, on a device reset to its defaults.
        public DeviceJobTests()
        {
            // The device is reset before initCommData so that both sides start from defaults; the
            // callback is registered before the service starts, as the window does, so the
            // power-up replies are parsed.
            StubReset();
            initCommData();
            cbFun = new UIDataReceived(UIDataReceivedProcess);
            APIRegisterCallback(cbFun);
            APISelsaVikDSPToolDll_ServiceStart(ui);
            // Draining here means each test's first Replies call sees only the ids caused by its
            // own calls.
            powerUp = Replies();
        }

        // Waits until the device has answered; returns the ids the window received since the last call.
        List<C> Replies()
        {
            StubWaitIdle();
            // Copy and clear happen under the same lock, so an id that arrives in between is kept
            // for the next call rather than lost.
            lock (ui.Ids) { var ids = ui.Ids.ToList(); ui.Ids.Clear(); return ids; }
        }

        /// <summary>
        /// Packs several values into one array so that a group of fields is compared in a single
        /// assertion; byte fields widen to int.
        /// </summary>
        static int[] V(params int[] v) => v;

        /// <summary>
        /// The id is sent as its ushort value and the length is taken from the payload.
        /// </summary>
        static void Inject(C id, params byte[] data) => StubInject((ushort)id, data, data.Length);

        /// <summary>
        /// The process id in the name keeps concurrent test runs on one machine from sharing a
        /// file.
        /// </summary>
        static string TempFile(string name) => Path.Combine(Path.GetTempPath(), "torbelio-" + Environment.ProcessId + "-" + name);

        [Fact]
        public void Connect_brings_the_power_up_state()
        {
            // The power-up sequence starts with link complete, the version query and the main
            // volume, and it ends with the memory update.
            Assert.Equal(new[] { C.cmdSendLinkComplete, C.cmdAskMCUVersion, C.cmdSendMainVolume }, powerUp.Take(3));
            Assert.Equal(C.cmdSendUpdateMemory, powerUp.Last());
            // 8 × 10 is one reply per band for each of the eight output channels; the next line
            // expects 8 × 21 for the input bands.
            Assert.Equal(8 * 10, powerUp.Count(i => i == C.cmdSendChEqState));
            Assert.Equal(8 * 21, powerUp.Count(i => i == C.cmdSendInEqState));
            Assert.Equal(10, powerUp.Count(i => i == C.cmdMcuSendSceneName));
            // Only bit 0 of linkState is checked here.
            Assert.Equal(1, S.linkState & 1);
            Assert.Equal(2, S.mcuType);
            Assert.Equal((byte)0x80, S.chEqState8[9].ChSelected);
            // High and low bytes joined: band 10 of channel 8 reads 20000.
            Assert.Equal(20000, S.chEqState8[9].FreqH << 8 | S.chEqState8[9].FreqL);
            Assert.Equal((byte)8, S.highFreq8.ChSelected); // the device numbers the channel, initCommData masks it
            Assert.Equal(20, S.highFreq8.FreqH << 8 | S.highFreq8.FreqL);
            Assert.Equal("10", S.allSceneName[9]);
        }

        [Fact]
        public void Master_volume_follows_the_device() // MainVolSliderChanged at -10 dB
        {
            // Slider dB to byte as the window does it: (60 + -10) × 2 = 100, which the reply
            // stores as mainVol.
            APISetMainVolume((byte)((60 + -10.0) * 2));
            Assert.Equal(new[] { C.cmdSendMainVolume }, Replies());
            Assert.Equal(100, S.mainVol);
        }

        [Fact]
        public void Master_mute_toggles_from_the_device_echo() // OnClickTotalVolMute, twice
        {
            foreach (byte expected in new byte[] { 1, 0 })
            {
                // The toggle reads S.muteState, which only the previous echo has set, so the first
                // pass sends 1 and the second pass sends 0.
                APISetMuteState((byte)(S.muteState == 1 ? 0 : 1));
                Assert.Equal(new[] { C.cmdSendMuteState }, Replies());
                Assert.Equal(expected, S.muteState);
            }
        }

        [Fact]
        public void Channel_level_follows_the_device() // CHVolSliderChanged, ch_slb3 at +6 dB
        {
            // (60 + 6) × 2 = 132.
            S.ch3Level = (byte)((60 + 6.0) * 2);
            APISetCH3Level(S.ch3Level);
            Assert.Equal(new[] { C.cmdSendCH3Level }, Replies());
            Assert.Equal(132, S.ch3Level);
        }

        [Fact]
        public void Channel_mute_comes_back_with_its_mask() // ChMuteBtnClicked, ch3Mute_btn
        {
            // 0x04 is bit 2, channel 3's mask; the reply is filed in S.chMuteState, not in
            // chMuteState3, and it keeps the mask.
            S.chMuteState3.ChSelected = 0x04;
            S.chMuteState3.MuteState = (byte)(S.chMuteState3.MuteState == 1 ? 0 : 1);
            APISetChMuteState(ref S.chMuteState3);
            Assert.Equal(new[] { C.cmdSendChMuteState }, Replies());
            Assert.Equal(V(0x04, S.chMuteState3.MuteState), V(S.chMuteState.ChSelected, S.chMuteState.MuteState));
        }

        [Fact]
        public void Phase_is_filed_under_its_channel() // CHPhaseClicked, ch_btn2
        {
            // 0x02 is bit 1, channel 2; the echo arrives in the shared chPhase180 slot.
            S.chPhase1802.ChSelected = 0x02;
            S.chPhase1802.Reserve = 0;
            S.chPhase1802.PhaseState = 1;
            APISetChPhase180(ref S.chPhase1802);
            Assert.Equal(new[] { C.cmdSendPhase180 }, Replies());
            Assert.Equal(V(0x02, 1), V(S.chPhase180.ChSelected, S.chPhase180.PhaseState));
        }

        [Fact]
        public void Delay_is_filed_under_its_channel() // SliderDelayValueChanged, slider_DelayCh5 at 289
        {
            // 289 = 0x0121, so DelayH is 1 and DelayL is 0x21; 0x10 is bit 4, channel 5; the reply
            // in chDelay reassembles 289.
            S.chDelay5.DelayH = (byte)((289 >> 8) & 0xff);
            S.chDelay5.DelayL = (byte)(289 & 0xff);
            S.chDelay5.ChSelected = 0x10;
            APISetChDelay(ref S.chDelay5);
            Assert.Equal(new[] { C.cmdSendDelay }, Replies());
            Assert.Equal(V(0x10, 289), V(S.chDelay.ChSelected, S.chDelay.DelayH << 8 | S.chDelay.DelayL));
        }

        [Fact]
        public void Crossover_of_a_linked_pair_comes_back_per_channel_number() // OnFreqTextBoxLostFocus, SlopComboxSelectChanged: ch3 linked to ch4
        {
            // 3000 splits into FreqH 0x0B and FreqL 0xB8; the mask for linked channels 3 and 4 is
            // (1 << 2) | (1 << 3) = 0x0C.
            S.highFreq3.FreqH = (byte)((3000 >> 8) & 0xff);
            S.highFreq3.FreqL = (byte)(3000 & 0xff);
            S.highFreq3.ChSelected = (byte)((0x01 << (3 - 1)) | (0x01 << 3));
            APISetHighFreq(ref S.highFreq3);
            S.lowSlope3.ChSelected = (byte)((0x01 << (3 - 1)) | (0x01 << 3));
            S.lowSlope3.Reserve = 0;
            S.lowSlope3.SlopeValue = 2;
            APISetLowSlope(ref S.lowSlope3);
            // Each linked send brings two replies, one per channel, and each slot's ChSelected
            // comes back as its channel number (3, 4) rather than a mask.
            Assert.Equal(new[] { C.cmdSendHiFreq, C.cmdSendHiFreq, C.cmdSendLoSlope, C.cmdSendLoSlope }, Replies());
            Assert.Equal(V(3, 4), V(S.highFreq3.ChSelected, S.highFreq4.ChSelected));
            Assert.Equal(3000, S.highFreq4.FreqH << 8 | S.highFreq4.FreqL);
            Assert.Equal(V(4, 2), V(S.lowSlope4.ChSelected, S.lowSlope4.SlopeValue));
        }

        [Fact]
        public void Input_and_output_eq_bands_reach_both_linked_channels() // ChartDrawer.SendEQDataToMcu, ch1 linked to ch2
        {
            S.chEqState1[4].Band = 5;
            S.chEqState1[4].GainH = 0;
            // Gain is stored as dB × 10 + 150: -3.5 gives 115, and 150 stands for 0 dB.
            S.chEqState1[4].GainL = (byte)(-3.5 * 10 + 150);
            // (1 << 0) | (1 << 1) = 0x03, channels 1 and 2.
            S.chEqState1[4].ChSelected = (byte)(1 << (1 - 1) | 1 << 1);
            APISetChEqState(ref S.chEqState1[4]);
            S.inEqState1[2].Band = 3;
            S.inEqState1[2].Peaking_Q = 50;
            S.inEqState1[2].ChSelected = (byte)(1 << (1 - 1) | 1 << 1);
            APISetInEqState(ref S.inEqState1[2]);
            Assert.Equal(new[] { C.cmdSendChEqState, C.cmdSendChEqState, C.cmdSendInEqState, C.cmdSendInEqState }, Replies());
            // The partner's slot carries its own bit, 0x02, and the same gain.
            Assert.Equal(V(0x02, 115), V(S.chEqState2[4].ChSelected, S.chEqState2[4].GainL));
            Assert.Equal(V(0x02, 50), V(S.inEqState2[2].ChSelected, S.inEqState2[2].Peaking_Q));
        }

        [Fact]
        public void Speaker_assignment_follows_the_device() // inChSpeakerAssing(3), selection 9
        {
            S.speakerAssign.CH3SpeakerArea = 2;
            S.speakerAssign.CH3SpeakerType = 1;
            APISetSpeakerAssign(ref S.speakerAssign);
            Assert.Equal(new[] { C.cmdSendSpeakerAssign }, Replies());
            Assert.Equal(V(2, 1), V(S.speakerAssign.CH3SpeakerArea, S.speakerAssign.CH3SpeakerType));
        }

        [Fact]
        public void Link_sends_the_pair_mask() // CHLinkerClicked, ch_link0, copy direction 0
        {
            // 0x03 covers channels 1 and 2.
            S.copyParamter.DataCopyDirection = 0;
            S.copyParamter.ChSelected = 0x03;
            S.copyParamter.DataType = 0;
            APISetCopyParameter(ref S.copyParamter);
            Assert.Equal(new[] { C.cmdSendCopyParameter }, Replies());
            Assert.Equal(0x03, S.copyParamter.ChSelected);
        }

        [Fact]
        public void Eq_reset_and_restore_send_the_channels_bands() // btn_RestoreEQ twice, then btn_ResetEQ, on ch1
        {
            // Band 5 of channel 1 is set to 7000 Hz and gain 115 and sent first, so each later
            // call's effect can be told apart.
            S.chEqState1[4].Band = 5;
            S.chEqState1[4].FreqH = (byte)((7000 >> 8) & 0xff);
            S.chEqState1[4].FreqL = (byte)(7000 & 0xff);
            S.chEqState1[4].GainL = 115;
            S.chEqState1[4].ChSelected = 0x01;
            APISetChEqState(ref S.chEqState1[4]);
            Replies();
            // Each row gives the call (1 for restore, 0 for set), the EQ type, and the gain and
            // frequency expected on band 5 afterwards; note that the restore rows keep 7000 Hz
            // while the set row brings 6300.
            foreach (var (call, eqType, gain, freq) in new[] { (1, 0, 150, 7000), (1, 1, 115, 7000), (0, 0, 150, 6300) })
            {
                S.curEqParameter1.ChSelected = 0x01;
                S.curEqParameter1.ByteEqType = (byte)eqType;
                if (call == 1) APIRestoreCurEqParameter(ref S.curEqParameter1); else APISetCurEqParameter(ref S.curEqParameter1);
                var ids = Replies();
                // Every call answers with all 10 output and all 21 input bands of the channel.
                Assert.Equal(V(10, 21), V(ids.Count(i => i == C.cmdSendChEqState), ids.Count(i => i == C.cmdSendInEqState)));
                Assert.Equal(V(gain, freq), V(S.chEqState1[4].GainL, S.chEqState1[4].FreqH << 8 | S.chEqState1[4].FreqL));
            }
        }

        [Fact]
        public void Output_reset_brings_roles_and_crossovers() // btn_outputReset, answer NO (default layout)
        {
            S.curChFilter.Reserve = 1;
            // 0xff selects all eight channels; one low-pass reply per channel follows.
            S.curChFilter.ChSelected = 0xff;
            APISetCurChFilter(ref S.curChFilter);
            var ids = Replies();
            Assert.Equal(C.cmdSendSpeakerAssign, ids[0]);
            Assert.Equal(8, ids.Count(i => i == C.cmdSendLoFreq));
            Assert.Equal(V(2, 3, 8, 6), V(S.speakerAssign.CH1SpeakerArea, S.speakerAssign.CH1SpeakerType, S.speakerAssign.CH8SpeakerArea, S.speakerAssign.CH8SpeakerType));
            // Crossover slots come back with the channel number: channel 1 at 5000 Hz high-pass,
            // channel 8 at 200 Hz low-pass.
            Assert.Equal(V(1, 5000), V(S.highFreq1.ChSelected, S.highFreq1.FreqH << 8 | S.highFreq1.FreqL));
            Assert.Equal(V(8, 200), V(S.lowFreq8.ChSelected, S.lowFreq8.FreqH << 8 | S.lowFreq8.FreqL));
        }

        [Fact]
        public void Preset_save_select_delete_with_scene_exist_bits() // OnSceneBtnWrite, OnClickScenePos, OnBtnSceneDel on preset 3
        {
            // Volume 100 is set before saving, so that preset 3 holds it.
            APISetMainVolume(100);
            Replies();
            APISetSavePreset(0, 3);
            Assert.Equal(new[] { C.cmdSendSavePreset }, Replies());
            Assert.Equal(3, S.savePresetMode);
            // The exist bit for preset n is bit (n - 1) + 8; for 3 that is 1 << 10 = 0x0400.
            APISetCurScene((ushort)(S.curScene | (0x01 << ((3 - 1) + 8)))); // SetSceneStatusToMcu(3, true) on the reply
            Assert.Equal(new[] { C.cmdSendCurScene }, Replies());
            Assert.Equal(0x0400, S.curScene);

            // Volume is moved to 140 so that loading preset 3 must bring back 100.
            APISetMainVolume(140);
            Replies();
            APISetManagerPreset(0, 3);
            var ids = Replies();
            Assert.Equal(C.cmdSendManagerPreset, ids.Last());
            Assert.Equal(V(3, 100), V(S.presetMode, S.mainVol));

            APISetDeletePreset(0, 3);
            Assert.Equal(new[] { C.cmdSendDeletePreset }, Replies());
            Assert.Equal(3, S.deletePresetMode);
            // Clearing the same bit leaves curScene at 0.
            APISetCurScene((ushort)(S.curScene & ~(0x01 << ((3 - 1) + 8)))); // SetSceneStatusToMcu(3, false)
            Assert.Equal(new[] { C.cmdSendCurScene }, Replies());
            Assert.Equal(0, S.curScene);
        }

        [Fact]
        public void Scene_rename_comes_back_as_the_scene_name() // InputMessageWindow INPUT_TYPE.RENAME, scene 3 "Rock"
        {
            // The buffer is 11 bytes: byte 0 is the 1-based scene number (2 + 1 = 3), followed by
            // up to 10 name bytes, zero-padded; the reply files it under index 2.
            byte[] contentArray = Encoding.Default.GetBytes("Rock");
            byte[] byteArray = new byte[11];
            byteArray[0] = (byte)(2 + 1);
            Array.Copy(contentArray, 0, byteArray, 1, contentArray.Length > 10 ? 10 : contentArray.Length);
            APISetSceneName(byteArray);
            Assert.Equal(new[] { C.cmdMcuSendSceneName }, Replies());
            Assert.Equal("Rock", S.allSceneName[2]);
            Assert.Equal(2, S.curSceneNameIdx);
        }

        [Fact]
        public void Power_on_and_off_times_come_back() // InputMessageWindow INPUT_TYPE.TIME, 300 s and 45 s
        {
            // 300 = 0x012C, so H is 1 and L is 0x2C; 45 fits in the low byte.
            S.powerOnTime.powerOnTimeH = (byte)((300 >> 8) & 0xff);
            S.powerOnTime.powerOnTimeL = (byte)((300 >> 0) & 0xff);
            APISetPowerOnTime(ref S.powerOnTime);
            S.powerOffTime.powerOffTimeH = (byte)((45 >> 8) & 0xff);
            S.powerOffTime.powerOffTimeL = (byte)((45 >> 0) & 0xff);
            APISetPowerOffTime(ref S.powerOffTime);
            Assert.Equal(new[] { C.cmdSendPowerOnTime, C.cmdSendPowerOffTime }, Replies());
            Assert.Equal(V(1, 0x2C, 45), V(S.powerOnTime.powerOnTimeH, S.powerOnTime.powerOnTimeL, S.powerOffTime.powerOffTimeL));
        }

        [Fact]
        public void Factory_reset_restores_the_defaults_and_ends_with_73() // OnMenuResetFactory
        {
            // Nonzero values are set on the device first; initCommData then clears the struct
            // before it is sent, as the reset menu does, and the replies bring both levels back as
            // 0.
            APISetMainVolume(100);
            APISetCH3Level(132);
            Replies();
            initCommData();
            APISetResetToFactory(ref S.resetToFactory);
            var ids = Replies();
            Assert.Equal(C.cmdSendResetToFactory, ids.Last());
            Assert.Equal(V(0, 0), V(S.mainVol, S.ch3Level));
        }

        [Fact]
        public void Firmware_upgrade_reports_each_package() // McuUpgrade.ParseUpgradeFile, a 2.5 KB file
        {
            string file = TempFile("fw.bin");
            // 2560 zero bytes come back as three cmdMcuUpgrade replies, numbered 1 to 3; the
            // finally block removes the file even when an assertion fails.
            File.WriteAllBytes(file, new byte[2560]);
            try
            {
                // The path goes to the driver as bytes in Encoding.Default.
                APISetMcuUpgradeFileName(Encoding.Default.GetBytes(file));
                APIPreMcuUpgrade(0);
                Assert.Equal(Enumerable.Repeat(C.cmdMcuUpgrade, 3), Replies());
                Assert.Equal(new[] { 1, 2, 3 }, ui.Packages);
                Assert.Equal(3, S.mcuUpgradeData.totalPackageNum);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void Mix_percentage_comes_back_under_the_channel_index() // MixVolumeWindow.SlideMixVolValueChanged, input 1 of CH3 at 60 %
        {
            // 4 is sent as ChSelected, and the reply writes 2 back into the same slot.
            S.analogInputCh3Percentage.ChSelected = 4;
            S.analogInputCh3Percentage.Ch1Percentage = 60;
            APISetAInputSetupPercent(ref S.analogInputCh3Percentage);
            Assert.Equal(new[] { C.cmdSendAInputSetupPercent }, Replies());
            Assert.Equal(V(2, 60), V(S.analogInputCh3Percentage.ChSelected, S.analogInputCh3Percentage.Ch1Percentage));
        }

        [Fact]
        public void Online_export_then_import_brings_the_state_back() // OnMenuExportCurScene, OnMenuImportCurScene, connected
        {
            string file = TempFile("Pos1.bin");
            try
            {
                APISetMainVolume(100);
                Replies();
                // The export is taken at volume 100 and answers with a single memory update.
                APIExportCurSceneToFile(Encoding.Default.GetBytes(file), 1);
                Assert.Equal(new[] { C.cmdSendUpdateMemory }, Replies());
                // 140 is set before the import, so the restored 100 can only have come from the
                // file.
                APISetMainVolume(140);
                Replies();
                APIImportToCurScene(Encoding.Default.GetBytes(file), 1);
                var ids = Replies();
                Assert.Equal(C.cmdSendUpdateMemory, ids.Last());
                Assert.Equal(100, S.mainVol);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void Device_events_reach_the_window() // clip, no usable port, link lost
        {
            // No API call precedes these; each injected event is delivered in order and parsed:
            // clip 5, the port flag 1 read by UiRecorder, and link state 0.
            Inject(C.cmdMcuSendClip, 0x05);
            Inject(C.cmdMcuSendAvailableCommPort, 1);
            Inject(C.cmdSendLinkComplete, 0);
            Assert.Equal(new[] { C.cmdMcuSendClip, C.cmdMcuSendAvailableCommPort, C.cmdSendLinkComplete }, Replies());
            Assert.Equal(V(5, 1, 0), V(S.clipData, S.noAvailableCommPort, S.linkState));
        }

        [Fact]
        public void Replies_without_a_callback_object_are_ignored()
        {
            // With an object that is not an IMcuCallback, the volume reply neither reaches the
            // window nor updates settingData, which stays 0.
            APISelsaVikDSPToolDll_ServiceStart(new object()); // not an IMcuCallback
            APISetMainVolume(100);
            Assert.Empty(Replies());
            Assert.Equal(0, S.mainVol);
            // Restarting with the recorder brings replies again, and they are drained; mainVol
            // then holds the device's 100, as the last assertion shows.
            APISelsaVikDSPToolDll_ServiceStart(ui);
            Replies();
            // After Close, the 140 reply is neither delivered nor stored.
            APISelsaVikDSPToolDll_Close(); // WinClose
            APISetMainVolume(140);
            Assert.Empty(Replies());
            Assert.Equal(100, S.mainVol);
        }

        [Fact]
        public void Replies_failing_the_reply_checks_do_not_reach_the_window()
        {
            // Every bad reply is injected before a single Replies call, so one empty list shows
            // that none reached the window; the following assertions show that the settings kept
            // their defaults as well.
            Inject(C.cmdSendChEqState, 0x01, 11, 0, 100, 0, 99, 0, 30, 0); // band past the 10 output bands
            Inject(C.cmdSendInEqState, 0x01, 22, 0, 100, 0, 99, 0, 30, 0); // band past the 21 input bands
            Inject(C.cmdSendInEqState, 0x03, 1, 0, 100, 0, 99, 0, 30, 0); // not a one-bit mask
            // Scene name payload: byte 0 is the name length plus two and byte 1 is the 1-based
            // scene number, so 3, 2, 65 gives scene 2 a one-byte name.
            Inject(C.cmdMcuSendSceneName, 2, 3); // empty name
            Inject(C.cmdMcuSendSceneName, 13, 3, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10); // 11-byte name
            Inject(C.cmdMcuSendSceneName, 3, 0, 65); // no scene 0
            Inject(C.cmdMcuSendSceneName, 3, 11, 65); // past the 10 scenes
            Inject(C.cmdAskCurUiIdParameter, 3); // only type 4 is reported
            Assert.Empty(Replies());
            Assert.Equal(150, S.chEqState1[9].GainL);
            Assert.Equal(150, S.inEqState1[0].GainL);
            // Scene names default to their number, so index 2 still reads "3".
            Assert.Equal("3", S.allSceneName[2]);
            // A well-formed name reply passes and is filed at index 1.
            Inject(C.cmdMcuSendSceneName, 3, 2, 65);
            Assert.Equal(new[] { C.cmdMcuSendSceneName }, Replies());
            Assert.Equal("A", S.allSceneName[1]);
            Inject(C.cmdAskCurUiIdParameter, 4);
            Assert.Equal(new[] { C.cmdAskCurUiIdParameter }, Replies());
        }
    }
}
