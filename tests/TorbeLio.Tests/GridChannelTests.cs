/*
 * Checks GridChannel's rules for linking, mirroring to a partner, EQ reset and bypass, speaker
 * choice and state text, reading both the channel objects and commonData.settingData, which the
 * channel methods write. Each test starts from initCommData and two channels at indices 0 and 1
 * that share one CarSpeakers callback, which records speaker reports as text. Parallel execution
 * is turned off for the assembly because these tests and the device tests use the same static
 * settings.
 */
using System.Collections.Generic;
using TorbeLio.Model;
using Xunit;

// The model and the device tests share commonData's static settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorbeLio.Tests
{
    /// <summary>
    /// The channel model's rules that the window's jobs rest on, through its own methods.
    /// </summary>
    public class GridChannelTests
    {
        class CarSpeakers : IMcuCallback
        {
            /// <summary>
            /// Each call is stored as "chNo:pos:type:isSet", so both the order and the values are
            /// compared in one assertion.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            public void DLLUpdateUI(commonData.commandID updateType) { }
            public void GridChaeUIUpdateCarSpeaker(int chNo, byte speakerPos, byte speadkerType, bool isSet)
            {
                Calls.Add(chNo + ":" + speakerPos + ":" + speadkerType + ":" + isSet);
            }
        }

        readonly CarSpeakers car = new CarSpeakers();
        /// <summary>
        /// ch1 is index 0 and ch2 is index 1; reports carry the index, so ch2 reports as 1.
        /// </summary>
        readonly GridChannel ch1, ch2;

        public GridChannelTests()
        {
            SelsaVikDSPToolAPI.initCommData();
            ch1 = new GridChannel(0, car);
            ch2 = new GridChannel(1, car);
        }

        /// <summary>
        /// Output and input bands share the _InChEqState type, so one helper joins the high and low
        /// bytes for both.
        /// </summary>
        static int Gain(commonData._InChEqState band) { return (band.GainH << 8) | band.GainL; }
        static int Freq(commonData._InChEqState band) { return (band.FreqH << 8) | band.FreqL; }

        [Fact]
        public void LinkingFromTheSecondChannelCopiesItsSettingsToTheFirstAndItsSlot()
        {
            // CHLinkerClicked with copy direction 1: channel 2 is the source.
            ch2.invalidata(GridChannel.UPTYPE.GAIN, 3, 4.5f);
            // Index 25 addresses output band 4 (25 - 21), because indices 0 to 20 are the input
            // bands; its value is stored ×10 as Peaking_Q, so 2.0 becomes 20.
            ch2.invalidata(GridChannel.UPTYPE.EQ, 25, 2.0f);
            ch2.VolGain = -12;
            ch2.IsMute = 1;
            ch2.HiPassFreq = 80;
            ch2.HiSlopeIndex = 2;
            ch2.LowPassFreq = 5000;
            ch2.LowSlopeIndex = 3;

            // ch2 is the source: its values are copied onto ch1, and each side's LinkNo holds its
            // partner's index.
            ch2.linkToOther(ch1, true);

            Assert.Equal(1, ch1.LinkNo);
            Assert.Equal(0, ch2.LinkNo);
            Assert.Equal(4.5f, ch1.Gains[3]);
            Assert.Equal(2.0f, ch1.Eqs[25]);
            Assert.Equal(-12f, ch1.VolGain);
            Assert.Equal(1, ch1.IsMute);
            Assert.Equal(80, ch1.HiPassFreq);
            Assert.Equal(2, ch1.HiSlopeIndex);
            Assert.Equal(5000, ch1.LowPassFreq);
            Assert.Equal(3, ch1.LowSlopeIndex);
            var s = commonData.settingData;
            // 4.5 dB becomes 4.5 × 10 + 150 = 195.
            Assert.Equal(195, Gain(s.inEqState1[3]));
            Assert.Equal(20, s.chEqState1[4].Peaking_Q);
            Assert.Equal(80, (s.highFreq1.FreqH << 8) | s.highFreq1.FreqL);
            Assert.Equal(2, s.highSlope1.SlopeValue);
            Assert.Equal(5000, (s.lowFreq1.FreqH << 8) | s.lowFreq1.FreqL);
            Assert.Equal(3, s.lowSlope1.SlopeValue);
            // The source's own slope is left as it was.
            Assert.Equal(96, s.ch1Level); // (60 - 12) * 2, as CHVolSliderChanged sends it
            Assert.Equal(3, s.lowSlope2.SlopeValue); // the source's own slot keeps its slope
        }

        [Fact]
        public void LinkedBandsAndLevelsMirrorToThePartnerUntilUnlinked()
        {
            ch1.linkToOther(ch2, true);

            // Freqs[22] is output band 1 (22 - 21), written to chEqState1[1] and mirrored to
            // chEqState2[1]; a gain of -3.5 dB becomes 115.
            ch1.invalidata(GridChannel.UPTYPE.FREQ, 22, 3000);
            ch1.invalidata(GridChannel.UPTYPE.GAIN, 5, -3.5f);
            ch2.VolGain = -20;

            Assert.Equal(3000, ch2.Freqs[22]);
            Assert.Equal(-3.5f, ch2.Gains[5]);
            Assert.Equal(-20f, ch1.VolGain);
            var s = commonData.settingData;
            Assert.Equal(3000, Freq(s.chEqState1[1]));
            Assert.Equal(3000, Freq(s.chEqState2[1]));
            Assert.Equal(115, Gain(s.inEqState1[5]));
            Assert.Equal(115, Gain(s.inEqState2[5]));

            // Passing null unlinks both sides, so the later 6 dB (6 × 10 + 150 = 210) reaches only
            // ch1's slot.
            ch1.linkToOther(null, true);
            ch1.invalidata(GridChannel.UPTYPE.GAIN, 5, 6f);

            Assert.Equal(-1, ch1.LinkNo);
            Assert.Equal(-1, ch2.LinkNo);
            Assert.Equal(-3.5f, ch2.Gains[5]);
            Assert.Equal(210, Gain(commonData.settingData.inEqState1[5]));
            Assert.Equal(115, Gain(commonData.settingData.inEqState2[5]));
        }

        [Fact]
        public void ResetAndBypassOfTheEqReachThePartnerAndTheSettings()
        {
            ch1.linkToOther(ch2, true);
            ch1.invalidata(GridChannel.UPTYPE.GAIN, 30, 5f);

            // Bypass shows a flat gain on the partner (0 dB, stored 150); clearing it brings back
            // 5 dB, stored 200.
            ch1.IsBypassEQ = 1;
            ch1.restoreEq();
            Assert.Equal(0f, ch2.Gains[30]);
            Assert.Equal(150, Gain(commonData.settingData.chEqState2[9]));

            ch1.IsBypassEQ = 0;
            ch1.restoreEq();
            Assert.Equal(5f, ch2.Gains[30]);
            Assert.Equal(200, Gain(commonData.settingData.chEqState1[9]));

            ch1.invalidata(GridChannel.UPTYPE.FREQ, 0, 30);
            ch1.invalidata(GridChannel.UPTYPE.EQ, 0, 5f);
            // Reset returns Freqs[0] to 20 and Eqs[0] to 3, stored as Q 30, and flattens the gains
            // on both linked channels.
            ch1.resetEQ();
            Assert.Equal(0f, ch2.Gains[30]);
            Assert.Equal(20, ch1.Freqs[0]);
            Assert.Equal(new[] { 20f, 20f, 3f }, new[] { ch2.Freqs[0], Freq(commonData.settingData.inEqState2[0]), ch2.Eqs[0] });
            Assert.Equal(30, commonData.settingData.inEqState1[0].Peaking_Q);
            Assert.Equal(150, Gain(commonData.settingData.chEqState2[9]));
        }

        [Fact]
        public void ChoosingASpeakerSetsPositionAndTypeAndReportsIt()
        {
            // Index 19 maps to position 7 and type 6 and is reported with isSet True; the device
            // path below reports False.
            ch2.setSpeakerTypeBySelectIndex(19);
            Assert.Equal(7, ch2.getSpeakerPos());
            Assert.Equal(6, ch2.getSpeakerType());
            Assert.Equal(19, ch2.SpeakerSelectIndex);

            // From the device: a known pair finds its index, a zero resets the choice.
            ch2.setSpeakerTypeAndPos(5, 3);
            Assert.Equal(14, ch2.SpeakerSelectIndex);
            ch2.setSpeakerTypeAndPos(0, 3);
            Assert.Equal(0, ch2.SpeakerSelectIndex);
            Assert.Equal(0, ch2.getSpeakerType());

            Assert.Equal(new[] { "1:7:6:True", "1:5:3:False", "1:0:0:False" }, car.Calls);
        }

        [Fact]
        public void ChStateFollowsSelectionAndMute()
        {
            var states = new List<string>();
            // ChState combines selection and mute: SelectedMute when both hold, Mute or Selected
            // alone, and empty when neither.
            ch1.IsSelected = (int)GridChannel.SelectType.SELECT;
            states.Add(ch1.ChState);
            ch1.IsMute = 1;
            states.Add(ch1.ChState);
            ch1.IsSelected = (int)GridChannel.SelectType.UNSELECT;
            states.Add(ch1.ChState);
            ch1.IsMute = 0;
            states.Add(ch1.ChState);

            Assert.Equal(new[] { "Selected", "SelectedMute", "Mute", "" }, states);
        }
    }
}
