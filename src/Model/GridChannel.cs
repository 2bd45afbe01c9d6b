/*
 * Holds one output channel's state for a data-bound view: volume and its limits, mute and
 * selection flags, high- and low-pass frequencies and slopes, speaker position and type, and 31 EQ
 * bands of frequency, gain and Q. Setters raise PropertyChanged and, once oriLink or linkToOther
 * has paired the channel with another, mirror values into that partner. EQ edits go through
 * invalidata, which notifies the view and calls syncLinkChData; syncLinkChData packs the changed
 * arrays into the shared commonData.settingData slots of this channel and its partner through
 * UISetEQParameter. Pass-filter changes are packed into the partner's slot by
 * UISetHiLoFreqAndSlope. A link is set up in both directions only when isInversion is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorbeLio.Model
{
    class GridChannel :INotifyPropertyChanged
    {

        private int channelNo;        
        public static int CH_MAX = 8;

        /// <summary>
        /// Number of EQ bands. gains, lastGains, eqs, enables and the default freqs table all have
        /// this length, and UISetEQParameter splits the bands into 0–20 and 21–30.
        /// </summary>
        public const int BAND_MAX = 31;
        /// <summary>
        /// Default Q for every band; UISetEQParameter sends it as 3 * 10 = 30.
        /// </summary>
        public const float DEF_EQ = 3;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// isMute and isSelected are 0/1 flags that changeChState combines into ChState.
        /// </summary>
        private int isMute;
        private int isSelected;
        private string chState;

        /// <summary>
        /// Selects which EQ array invalidata notifies or edits; ALL re-notifies all three arrays.
        /// </summary>
        public enum UPTYPE
        {
            GAIN = 0,
            EQ = 1,
            FREQ = 2,
            ALL = 3
        }

        public enum SelectType
        {
            UNSELECT = 0,
            SELECT = 1
        }

        //扬声器位置和类型集合
        private byte[] speakerPosArray = { 0, 2, 3, 1, 6, 2, 3, 2, 3, 2, 3, 4, 5, 4, 5, 4, 5, 4, 5, 7, 8 };
        /// <summary>
        /// Parallel to speakerPosArray: entry i of both tables forms the position/type pair for
        /// speaker select index i, so both tables must keep the same length (21 entries).
        /// </summary>
        private byte[] speakerTypeArray = { 0, 4, 4, 7, 8, 3, 3, 2, 2, 1, 1, 4, 4, 3, 3, 2, 2, 1, 1, 6, 6 };

        //频率
        private int[] freqs = {20, 25, 31, 40, 50, 63, 80, 100, 125, 160, 200, 250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 
                2000, 2500,
                3150, 4000, 5000, 6300, 8000, 10000, 12500, 16000, 20000};
        private float volGain;

        public int IsMute
        {
            get { return isMute; }
            set
            {
                // The guard skips both the notification and the ChState recomputation when the
                // flag is rewritten with its current value.
                if (isMute != value)
                {
                    isMute = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsMute"));
                    }
                    this.changeChState();
                }
            }
        }

        //增益
        private float[] gains = new float[BAND_MAX]; //电平
        /// <summary>
        /// Holds the gains that restoreEq stashes while EQ is bypassed and puts back when EQ is
        /// restored; resetEQ points it at the zeroed gains.
        /// </summary>
        private float[] lastGains = new float[BAND_MAX]; //电平
        //Q值
        private float[] eqs = new float[BAND_MAX];

        //EQ开关状态
        private bool[] enables = new bool[BAND_MAX];

        private String speakerName;

        public String SpeakerName
        {
            get { return speakerName; }
            set {
                speakerName = value;
            }
            
        }
        
        public float VolGain //ch channel gain;
        {
            get { return volGain; }
            set {
                // This inequality check also ends the mirroring. The partner's setter writes the
                // value back into this channel, finds it unchanged and stops, so two linked
                // channels do not recurse forever.
                if (volGain != value)
                {
                    volGain = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("VolGain"));
                    }

                    if(linkedChanel != null)
                    {
                        linkedChanel.VolGain = value;
                    }
                    
                }
              }
        }
        /// <summary>
        /// Channel number of the linked partner, or -1 when unlinked. It picks which settingData
        /// slot receives the partner's values.
        /// </summary>
        private int linkNo;
        public int LinkNo
        {
            get { return linkNo; }
            set { linkNo = value; }
        }
        /// <summary>
        /// Partner channel. Setters mirror into it, and syncLinkChData writes its slot as well.
        /// </summary>
        private GridChannel linkedChanel;
        private int isBypassEQ;

        public int ChannelNo
        {
            get { return channelNo; }
            set { channelNo = value; }
        }

        private float volGainMax;
        public float VolGainMax
        {
            get { return volGainMax; }
            // Notifies on every assignment, with no equality check.
            set
            {
                volGainMax = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("VolGainMax"));
                } 

            }
        }

        private float volGainMin;
        public float VolGainMin
        {
            get { return volGainMin; }
            set { 
                volGainMin = value;
               
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("VolGainMin"));
                } 
            }
        }

        /// <summary>
        /// The Gains setter sets this to 1 whenever a new gains array has a nonzero band. restoreEq
        /// reads it to decide whether to stash or restore gains.
        /// </summary>
        public int IsBypassEQ
        {
            get { return isBypassEQ; }
            set {
                if (isBypassEQ != value)
                {
                    isBypassEQ = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsBypassEQ"));
                    } 
                  
                    
                }
            }
        }
        /// <summary>
        /// Starting limits given to VolGainMax and VolGainMin by the constructor; the initial
        /// volume equals GAIN_MIN.
        /// </summary>
        private const float GAIN_MAX = 6;
        private const float GAIN_MIN = -60;
        private byte speakerPos;
        private byte speakerType;
        private int speakerSelectIndex;
        /// <summary>
        /// hiPassFreq, lowPassFreq and the two slope indices are what UISetHiLoFreqAndSlope packs
        /// into settingData.
        /// </summary>
        private int hiPassFreq;
        private int lowPassFreq;
        private int hiSlopeIndex;
        private int lowSlopeIndex;
       
        /// <summary>
        /// Receives position/type updates from both speaker setters, so it must be non-null before
        /// either of them is called.
        /// </summary>
        private IMcuCallback mCbk;


        public int IsSelected
        {
            get { return isSelected; }
            set
            {

                if (isSelected != value)
                
                {
                    isSelected = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
                    }
                    this.changeChState();
                }
            }
        }

        /// <summary>
        /// Maps the two flags to a state name: selected and muted gives "SelectedMute", only
        /// selected gives "Selected", only muted gives "Mute", and neither gives an empty string.
        /// </summary>
        private void changeChState()
        {
            if(this.isSelected == 1 && this.isMute ==1){
                this.ChState = "SelectedMute";
            }else if(this.isSelected ==1){
                this.ChState = "Selected";
            }else if(this.isMute == 1){
                this.ChState = "Mute";
            }else{
                this.ChState = "";
            }
        }

        public string ChState
        {
            get { return chState; }
            set {
                // Logs every assignment, including ones that leave the value unchanged.
                Console.WriteLine("ChState=" + value);
                if (chState != value)
                {
                    chState = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ChState"));
                    }
                } 
                
            }
        }

        private int togglePhase;
        public int TogglePhase
        {
            get { return togglePhase; }
            set {
                if (togglePhase != value)
                {
                    togglePhase = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("TogglePhase"));
                    }
                }
            }
        }

        private int cliped;
        public int Cliped
        {
           get { return cliped; }
            set {
              
                if (cliped != value)
                {
                    cliped = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Cliped"));
                    } 
                   

                }
                }
            }

        private ushort delayValue;

        public ushort DelayValue
        {
            get { return delayValue; }
            // Raises no PropertyChanged, so a bound view does not see delay changes made here.
            set { if (value != delayValue)
            {
                delayValue = value;
            }
             }
        }

        /// <summary>
        /// Writes this channel's pass frequencies and slopes into the settingData fields numbered
        /// chNo + 1 (chNo 0 uses highFreq1 and so on). Any chNo outside 0–5, including -1, writes
        /// nothing.
        /// </summary>
        void UISetLinkedChHiLoFreq(int chNo)
        {
            switch (chNo)
            {
                case 0:
                    UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq1, ref commonData.settingData.highSlope1, ref commonData.settingData.lowFreq1, ref commonData.settingData.lowSlope1);
                    break;
                case 1:
                    UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq2, ref commonData.settingData.highSlope2, ref commonData.settingData.lowFreq2, ref commonData.settingData.lowSlope2);
                    break;

                case 2:
                    UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq3, ref commonData.settingData.highSlope3, ref commonData.settingData.lowFreq3, ref commonData.settingData.lowSlope3);
                    break;
                case 3:
                    UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq4, ref commonData.settingData.highSlope4, ref commonData.settingData.lowFreq4, ref commonData.settingData.lowSlope4);
                    break;
                case 4:
                    UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq5, ref commonData.settingData.highSlope5, ref commonData.settingData.lowFreq5, ref commonData.settingData.lowSlope5);
                    break;
                case 5:
                    UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq6, ref commonData.settingData.highSlope6, ref commonData.settingData.lowFreq6, ref commonData.settingData.lowSlope6);
                    break;
            }
        }
        public int HiPassFreq
        {
            get { return hiPassFreq; }
            set { if (hiPassFreq != value)
            {
                hiPassFreq = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HiPassFreq"));
                } 

                // The partner's field is written directly, skipping its setter, so the partner
                // raises no notification and nothing bounces back. The values are then packed into
                // the partner's slot (linkNo), not into this channel's own slot.
                if (linkedChanel != null)
                {
                    linkedChanel.hiPassFreq = value;
                    UISetLinkedChHiLoFreq(linkNo);
                }
            }
          }
        }

        public int LowPassFreq
        {
            get { return lowPassFreq; }
            set { if (lowPassFreq != value)
            {
                lowPassFreq = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LowPassFreq"));
                } 
                // Same direct-field mirroring and partner-slot packing as HiPassFreq.
                if (linkedChanel != null)
                {
                    linkedChanel.lowPassFreq = value;
                    UISetLinkedChHiLoFreq(linkNo);
                }
            }
                }
        }

        public int HiSlopeIndex
        {
            get { return hiSlopeIndex; }
            set { if (hiSlopeIndex != value)
            {
                hiSlopeIndex = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HiSlopeIndex"));
                } 
                if (linkedChanel != null)
                {
                    linkedChanel.hiSlopeIndex = value;
                    UISetLinkedChHiLoFreq(linkNo);
                }
            }
            }
        }

        public int LowSlopeIndex
        {
            get { return lowSlopeIndex; }
            set { if (lowSlopeIndex != value)
            {
                lowSlopeIndex = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LowSlopeIndex"));
                } 
                if (linkedChanel != null)
                {
                    linkedChanel.lowSlopeIndex = value;
                    UISetLinkedChHiLoFreq(linkNo);
                }
            }
            }
        }

        /// <summary>
        /// index must lie within the 21-entry tables. The chosen pair is stored and reported to the
        /// callback with the flag true.
        /// </summary>
        public void setSpeakerTypeBySelectIndex(int index)
        {
            this.speakerPos = speakerPosArray[index];
            this.speakerType = speakerTypeArray[index];
            this.SpeakerSelectIndex = index;
            this.mCbk.GridChaeUIUpdateCarSpeaker(this.ChannelNo, speakerPos,  speakerType,true);
        }
        /// <summary>
        /// Looks up the select index whose table pair matches pos and type, then reports the pair
        /// to the callback with the flag false.
        /// </summary>
        public void setSpeakerTypeAndPos(byte pos, byte type)
        {
            this.speakerPos = pos;
            this.speakerType = type;

            for (int i = 0, j = speakerTypeArray.Length; i < j; i++)
            {
                // A zero position or zero type is caught on the first pass and resets the index,
                // type and position to 0 before any table match is tried.
                if (this.speakerPos == 0 || this.speakerType == 0)
                {
                    this.SpeakerSelectIndex = 0;
                    this.speakerType = 0;
                    this.speakerPos = 0;
                    break;
                }
                // The first matching entry wins. If nothing matches, SpeakerSelectIndex keeps its
                // previous value while the new pos and type stay stored.
                if (this.speakerPos == speakerPosArray[i] && this.speakerType == speakerTypeArray[i])
                {
                    this.SpeakerSelectIndex = i;
                    break;
                }
            }
            this.mCbk.GridChaeUIUpdateCarSpeaker(this.ChannelNo, speakerPos, speakerType,false);
        }

        public byte getSpeakerType()
        {
            return speakerType;
        }

        public byte getSpeakerPos()
        {
            return speakerPos;
        }

        public int SpeakerSelectIndex
        {
            get {
        
                return  speakerSelectIndex; }
            set {
                
                // No equality check, so every assignment notifies.
                speakerSelectIndex = value;
                if (PropertyChanged != null)
                {                    
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SpeakerSelectIndex"));
                }
             }
        }

        public int[] Freqs
        {
            get { return freqs; }
            set { 
                // Replacing the array raises Freqs; invalidata and linkToOther later write into
                // whichever array is current.
                freqs = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Freqs"));
                }
                
             }
        }

        public float[] Gains
        {
            get { return gains; }
            set { 
           
                
                // The comparison is by array reference. Reassigning the same array, or editing it
                // in place, raises nothing and skips the bypass check.
                if (gains != value)
                {
                    gains = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Gains"));
                    }
                    // Any nonzero band sets IsBypassEQ to 1. An all-zero array leaves the flag as
                    // it was, so this setter never clears it.
                    foreach (float f in gains)
                    {
                        if (f != 0)
                        {
                            //gains 有一个值不为0，需要进来Bypass 模式
                            this.IsBypassEQ = 1; // default 1  to bypass eq
                            break;
                        }
                    }
                }
            }
        }

        public float[] Eqs
        {
            get { return eqs; }
            set { 
                eqs = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Eqs"));
                }
            }
        }

        public bool[] Enables
        {
            get { return enables; }
            set { enables = value; }
        }


        public GridChannel(int chNo, IMcuCallback win)
        {
            this.ChannelNo = chNo;
            this.mCbk = win;
            this.VolGainMax = GAIN_MAX;
            // volGain is assigned through its field, so no VolGain notification fires. A linkNo of
            // -1 marks the channel as unlinked.
            this.volGain = this.VolGainMin = GAIN_MIN;
            this.linkNo = -1;
            this.isSelected = 0;
            this.hiSlopeIndex = 0; 
            this.speakerSelectIndex = 0;
            this.hiPassFreq = 20;
            this.lowPassFreq = 20000;

            for (int i = 0; i < BAND_MAX; i++)
            {
                eqs[i] = DEF_EQ;
            }
        }


        /// <summary>
        /// Splits each frequency into big-endian bytes: 20000 = 0x4E20 gives FreqH 78 and FreqL 32.
        /// Each slope index is narrowed to a byte, and frequencies above 65535 lose their upper
        /// bits.
        /// </summary>
        private void UISetHiLoFreqAndSlope( ref commonData._HighFreq highFreq,ref commonData._HighSlope highSlope, ref commonData._LowFreq lowFreq,ref commonData._LowSlope lowSlope)
        {
            highFreq.FreqH = (byte)(((hiPassFreq) >> 8) & 0xff);
            highFreq.FreqL = (byte)(((hiPassFreq) ) & 0xff);
            highSlope.SlopeValue = (byte)this.hiSlopeIndex;
            lowFreq.FreqH = (byte)(((lowPassFreq) >> 8) & 0xff);
            lowFreq.FreqL = (byte)(((lowPassFreq) ) & 0xff);
            lowSlope.SlopeValue = (byte)this.lowSlopeIndex; 

        }

        /// <summary>
        /// Encodes the 31 bands into two structure arrays: bands 0–20 go to inEQ[0..20] and bands
        /// 21–30 go to chEQ[0..9]. Each array argument may be null to leave that field untouched;
        /// when all three are null, nothing is written.
        /// </summary>
        private void UISetEQParameter(ref commonData._InChEqState[] chEQ, ref commonData._InChEqState[] inEQ,int[] freqs, float[] gains, float[]qValues)
        {
           
            int i = 0;

            if (gains == null  && freqs == null && qValues == null)
            {
                System.Console.WriteLine("UISetEQParameter  not any change ,return!!:");
                return;
            }

              for (i = 0; i < 21; i++)
              {

                  if (gains != null)
                 {
                     // Gain is stored in tenths, offset by 150. For example, -3.5 gives -35 + 150
                     // = 115, so GainH is 0 and GainL is 115. Convert.ToInt16 rounds the product
                     // to the nearest integer.
                     int gain = Convert.ToInt16((gains[i] * 10 +150));
                     inEQ[i].GainH = (byte)(((gain) >> 8) & 0xff);
                     inEQ[i].GainL = (byte)(((gain) ) & 0xff);
                 }

                  if (freqs != null)
                  {
                      int freq = freqs[i];
                      inEQ[i].FreqH = (byte)(((freq) >> 8) & 0xff);
                      inEQ[i].FreqL = (byte)(((freq) ) & 0xff);
                  }
                  if (qValues != null)
                  {
                      // Q is stored in tenths, so the default 3 becomes 30. Convert.ToByte throws
                      // OverflowException if the scaled value falls outside 0–255.
                      inEQ[i].Peaking_Q = Convert.ToByte((qValues[i] * 10));
                  }
              }

            for (i = 21; i < BAND_MAX; i++)
            { 
              
                 if (gains != null)
                 {
                     int gain = Convert.ToInt16((gains[i] * 10 + 150));
                     chEQ[i - 21].GainH = (byte)(((gain) >> 8) & 0xff);
                     chEQ[i - 21].GainL = (byte)(((gain) ) & 0xff);
                 }

                  if (freqs != null)
                  {
                      int freq = freqs[i];
                      chEQ[i - 21].FreqH = (byte)(((freq) >> 8) & 0xff);
                      chEQ[i - 21].FreqL = (byte)(((freq) ) & 0xff);
                  }
                  if (qValues != null)
                  {
                      chEQ[i - 21].Peaking_Q = Convert.ToByte((qValues[i] * 10));
                  }

             }

        }


        /// <summary>
        /// Links this channel to ch. With isInversion, ch also points back and receives this
        /// channel's whole state. EQ arrays are copied into the partner's existing arrays, while
        /// mute, volume and pass settings go through the partner's setters so that its view is
        /// notified.
        /// </summary>
        public void linkToOther(GridChannel ch, bool isInversion)
        {
            oriLink(ch, isInversion);
            if (ch != null)
            {
                if (isInversion)
                {
                    // oriLink has already made the partner point back here, so this call only
                    // re-sets that link; passing false stops it there.
                    linkedChanel.linkToOther(this, false);
                    // CopyTo fills the partner's own arrays, so the arrays stay separate objects
                    // and no Gains/Eqs/Freqs notification or bypass check runs.
                    this.gains.CopyTo(linkedChanel.Gains, 0);
                    this.eqs.CopyTo(linkedChanel.Eqs, 0);
                    this.freqs.CopyTo(linkedChanel.Freqs, 0);
                    linkedChanel.IsMute = this.isMute;
                    linkedChanel.VolGain = this.volGain;
                    // When a value differs, the partner's setter writes it back into this
                    // channel's field, where it is already equal. It also packs the partner's pass
                    // settings into this channel's slot.
                    linkedChanel.HiPassFreq = this.hiPassFreq;
                    linkedChanel.HiSlopeIndex = this.hiSlopeIndex;
                    linkedChanel.LowPassFreq = this.lowPassFreq;
                    linkedChanel.LowSlopeIndex = this.lowSlopeIndex;

                    // Only partners numbered 0–5 get their level, pass filters and EQ written into
                    // settingData here; for partners 6 and 7 nothing is written.
                    switch (this.linkNo)
                    {
                        case 0:
                            // The level goes in half-dB steps offset by 60 dB, as the level
                            // slider sends it.
                            commonData.settingData.ch1Level = (byte)((linkedChanel.VolGain + 60) * 2);                            
                            // Packs this channel's pass settings, which now equal the partner's,
                            // into the partner's slot.
                            UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq1, ref commonData.settingData.highSlope1, ref commonData.settingData.lowFreq1, ref commonData.settingData.lowSlope1);

                            UISetEQParameter(ref commonData.settingData.chEqState1, ref commonData.settingData.inEqState1
                                , linkedChanel.Freqs, linkedChanel.Gains, linkedChanel.Eqs);

                            break;
                        case 1:
                            // Example: a volume of -10 gives (-10 + 60) * 2 = 100; -60 gives 0 and
                            // 6 gives 132.
                            commonData.settingData.ch2Level = (byte)((linkedChanel.VolGain + 60) * 2);
                            UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq2, ref commonData.settingData.highSlope2, ref commonData.settingData.lowFreq2, ref commonData.settingData.lowSlope2);
                           
                            UISetEQParameter(ref commonData.settingData.chEqState2, ref commonData.settingData.inEqState2
                                 , linkedChanel.Freqs, linkedChanel.Gains, linkedChanel.Eqs);  
                            break;

                        case 2:

                            commonData.settingData.ch3Level = (byte)((linkedChanel.VolGain + 60) * 2);
                            UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq3, ref commonData.settingData.highSlope3, ref commonData.settingData.lowFreq3, ref commonData.settingData.lowSlope3);

                            UISetEQParameter(ref commonData.settingData.chEqState3, ref commonData.settingData.inEqState3
                                 , linkedChanel.Freqs, linkedChanel.Gains, linkedChanel.Eqs);
                            break;
                        case 3:
                            commonData.settingData.ch4Level = (byte)((linkedChanel.VolGain + 60) * 2);
                            UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq4, ref commonData.settingData.highSlope4, ref commonData.settingData.lowFreq4, ref commonData.settingData.lowSlope4);

                            UISetEQParameter(ref commonData.settingData.chEqState4, ref commonData.settingData.inEqState4
                                 , linkedChanel.Freqs, linkedChanel.Gains, linkedChanel.Eqs);
                            break;
                        case 4:
                            commonData.settingData.ch5Level = (byte)((linkedChanel.VolGain + 60) * 2);
                            UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq5, ref commonData.settingData.highSlope5, ref commonData.settingData.lowFreq5, ref commonData.settingData.lowSlope5);
                            UISetEQParameter(ref commonData.settingData.chEqState5, ref commonData.settingData.inEqState5
                                            , linkedChanel.Freqs, linkedChanel.Gains, linkedChanel.Eqs);
                            break;
                        case 5:
                            commonData.settingData.ch6Level = (byte)((linkedChanel.VolGain + 60) * 2);
                            UISetHiLoFreqAndSlope(ref commonData.settingData.highFreq6, ref commonData.settingData.highSlope6, ref commonData.settingData.lowFreq6, ref commonData.settingData.lowSlope6);

                            UISetEQParameter(ref commonData.settingData.chEqState6, ref commonData.settingData.inEqState6
                              , linkedChanel.Freqs, linkedChanel.Gains, linkedChanel.Eqs);

                            break;

                    }
                }
            }
        }


        /// <summary>
        /// Sets only the link references. Given a channel, this channel points at ch and, with
        /// isInversion, ch points back; the false passed on stops the recursion after one step.
        /// Given null with isInversion, the partner's link is cleared first, then this side is
        /// cleared.
        /// </summary>
        public void oriLink(GridChannel ch, bool isInversion)
        {
            if (ch != null)
            {
                linkNo = ch.ChannelNo;
                linkedChanel = ch;
                if (isInversion)
                {
                    linkedChanel.oriLink(this, false);
                }
            }
            else
            {
                if (isInversion)
                {
                    if (linkedChanel != null)
                    {
                        // Goes through the partner's linkToOther, which calls oriLink(null, false)
                        // on the partner. The partner has to be unlinked before linkedChanel is
                        // nulled below, since afterwards it could no longer be reached.
                        linkedChanel.linkToOther(null, false);
                    }
                }

                linkNo = -1;
                linkedChanel = null;

            }
        }
        
       
        //UI更新EQ需要调用的方法
        public void invalidata(UPTYPE type)
        {
            // With ALL, the default "Gains" notification fires here and the block below adds Eqs
            // and Freqs.
            string updateProp = "Gains";
            if (type == UPTYPE.EQ)
            {
                updateProp = "Eqs";
            }
            else if (type == UPTYPE.FREQ)
            {
                updateProp = "Freqs";
            }

            if (PropertyChanged != null)
            {
                
                PropertyChanged(this, new PropertyChangedEventArgs(updateProp));
            }

            if (type == UPTYPE.ALL && PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Eqs"));
                PropertyChanged(this, new PropertyChangedEventArgs("Freqs"));
            }


        }

        //UI更新EQ需要调用的方法
        public void invalidata(UPTYPE type, int band, float value)
        {
            // Changes one band of one array and mirrors it into the partner's array. Only the
            // changed array is then packed into settingData, since arrays left null are skipped by
            // UISetEQParameter. band must be 0–30.
            float[] qValuesTmp = null;
            int[] freqsTmp = null;
            float[] gainsTmp = null;
            string updateProp = "";
            if (type == UPTYPE.EQ) //更新QValues
            {
                if (this.Eqs[band] != value)
                {
                    this.Eqs[band] = value;

                    updateProp = "Eqs";                    
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(updateProp));
                    }


                    if (linkedChanel != null)
                    {
                        // The partner's element is written in place, so the partner raises no
                        // notification of its own.
                        linkedChanel.Eqs[band] = value;
                    }

                    qValuesTmp = this.Eqs;
                }
            }
            else if (type == UPTYPE.FREQ)
            {
                // The value is truncated to an int before comparing. So 1250.7 is stored as 1250,
                // and 1250.2 against a stored 1250 counts as no change.
                if (this.Freqs[band] != (int)value)
                {
                    this.Freqs[band] = (int)value;
                    updateProp = "Freqs";                    
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(updateProp));
                    }
                    if (linkedChanel != null)
                    {
                        linkedChanel.Freqs[band] = (int)value;
                    }

                    freqsTmp = this.Freqs;
                }

            }
            else if (type == UPTYPE.GAIN)
            {
                if (this.Gains[band] != value)
                {
                    this.Gains[band] = value;
                    updateProp = "Gains";                    
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(updateProp));
                    }

                    if (linkedChanel != null)
                    {
                        linkedChanel.Gains[band] = value;
                    }
                    gainsTmp = this.Gains;
                }
               
            }
            else if (type == UPTYPE.ALL && PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Gains"));
                PropertyChanged(this, new PropertyChangedEventArgs("Eqs"));
                PropertyChanged(this, new PropertyChangedEventArgs("Freqs"));
            }

            // When nothing changed, every argument is null and UISetEQParameter returns without
            // writing.
            syncLinkChData(freqsTmp, gainsTmp, qValuesTmp);
        }

        /// <summary>
        /// Writes the given arrays into this channel's slot (channel 0 uses chEqState1/inEqState1,
        /// up to channel 7 with slot 8) and, when linked, into the partner's slot using the same
        /// arrays.
        /// </summary>
        private void syncLinkChData(int[] freqs, float[] gains, float []qValues)
        {
            switch (channelNo)
            {
                case 0:
                    UISetEQParameter(ref commonData.settingData.chEqState1, ref commonData.settingData.inEqState1, freqs, gains, qValues);
                    break;
                case 1:
                    UISetEQParameter(ref commonData.settingData.chEqState2, ref commonData.settingData.inEqState2, freqs, gains, qValues);
                    break;
                case 2:
                    UISetEQParameter(ref commonData.settingData.chEqState3, ref commonData.settingData.inEqState3, freqs, gains, qValues);
                    break;
                case 3:
                    UISetEQParameter(ref commonData.settingData.chEqState4, ref commonData.settingData.inEqState4, freqs, gains, qValues);
                    break;
                case 4:
                    UISetEQParameter(ref commonData.settingData.chEqState5, ref commonData.settingData.inEqState5, freqs, gains, qValues);
                    break;
                case 5:
                    UISetEQParameter(ref commonData.settingData.chEqState6, ref commonData.settingData.inEqState6, freqs, gains, qValues);
                    break;
                case 6:
                    UISetEQParameter(ref commonData.settingData.chEqState7, ref commonData.settingData.inEqState7, freqs, gains, qValues);
                    break;
                case 7:
                    UISetEQParameter(ref commonData.settingData.chEqState8, ref commonData.settingData.inEqState8, freqs, gains, qValues);
                    break;  
            }

            if (linkedChanel != null)
            {
                switch (linkNo)
                {
                    case 0:
                        UISetEQParameter(ref commonData.settingData.chEqState1, ref commonData.settingData.inEqState1, freqs, gains, qValues);
                        break;
                    case 1:
                        UISetEQParameter(ref commonData.settingData.chEqState2, ref commonData.settingData.inEqState2, freqs, gains, qValues);
                        break;
                    case 2:
                        UISetEQParameter(ref commonData.settingData.chEqState3, ref commonData.settingData.inEqState3, freqs, gains, qValues);
                        break;
                    case 3:
                        UISetEQParameter(ref commonData.settingData.chEqState4, ref commonData.settingData.inEqState4, freqs, gains, qValues);
                        break;
                    case 4:
                        UISetEQParameter(ref commonData.settingData.chEqState5, ref commonData.settingData.inEqState5, freqs, gains, qValues);
                        break;
                    case 5:
                        UISetEQParameter(ref commonData.settingData.chEqState6, ref commonData.settingData.inEqState6, freqs, gains, qValues);
                        break;
                    case 6:
                        UISetEQParameter(ref commonData.settingData.chEqState7, ref commonData.settingData.inEqState7, freqs, gains, qValues);
                        break;
                    case 7:
                        UISetEQParameter(ref commonData.settingData.chEqState8, ref commonData.settingData.inEqState8, freqs, gains, qValues);
                        break;
                }
            }
        }

        /// <summary>
        /// Restores default Q, frequencies and flat gains, and writes all three into settingData
        /// for this channel and its partner. lastGains is left pointing at the zeroed gains, so a
        /// later restore yields flat gains.
        /// </summary>
        public void resetEQ()
        {

            for (int i = 0; i < BAND_MAX; i++)
            {
                eqs[i] = DEF_EQ;
            }

            // Reassigning the same array only raises the Eqs notification after the in-place fill
            // above.
            this.Eqs = this.eqs;
            this.Freqs = new int[] {20, 25, 31, 40, 50, 63, 80, 100, 125, 160, 200, 250, 
                315, 400, 500, 630, 800, 1000, 1250, 1600,2000, 2500,
                3150, 4000, 5000, 6300, 8000, 10000, 12500, 16000,20000};
            // An all-zero array passes the Gains setter without touching IsBypassEQ.
            this.Gains = new float[BAND_MAX];
            syncLinkChData(this.Freqs, this.Gains, this.Eqs);
            lastGains = gains;
            if (linkedChanel != null)
            {
                // The partner receives the same gains array object, so later in-place gain edits
                // are shared between the two channels. freqs and eqs are instead copied into the
                // partner's own arrays.
                linkedChanel.Gains = this.Gains;
                this.freqs.CopyTo(linkedChanel.Freqs, 0);
                this.eqs.CopyTo(linkedChanel.Eqs, 0);
            }
        }

        /// <summary>
        /// When IsBypassEQ is 1, the current gains are stashed in lastGains and replaced by zeros;
        /// otherwise lastGains is reassigned. Restoring nonzero gains sets IsBypassEQ back to 1
        /// through the Gains setter, and restoring the very array already held raises nothing.
        /// </summary>
        public void restoreEq()
        {
            if (this.IsBypassEQ == 1)
            {
                lastGains = this.gains;
                this.Gains = new float[BAND_MAX];
            }
            else
            {
                this.Gains = lastGains;
            }
            // Only gains are packed; frequencies and Q stay as they are in settingData.
            syncLinkChData(null, this.Gains, null);
            if (linkedChanel != null)
            {
                // As in resetEQ, the partner ends up sharing this channel's gains array.
                linkedChanel.Gains = this.Gains;
            }
        }

        /// <summary>
        /// Re-raises TogglePhase and IsBypassEQ so that bound views re-read them even though the
        /// values are unchanged.
        /// </summary>
        public void switchLangage()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("TogglePhase"));
                PropertyChanged(this, new PropertyChangedEventArgs("IsBypassEQ"));
            }
        }
    }
}
