/*
 * Holds the shared state the application exchanges with the MCU: the message IDs, small byte-level
 * structs that each describe one setting, and one large static settings record that gathers them.
 * Many setting structs start with a ChSelected byte, a mask built from the ChSelected enum,
 * followed by one or two data bytes. Many settings appear once unsuffixed and again once per
 * channel 1 to 8. Other code writes fields of the static settingData in place and passes single
 * sub-structs by reference to the API, as the input dialog does for power times. The static
 * command trackers start at cmdInvalid, and a 1036-byte unmanaged buffer sized for one upgrade
 * packet is allocated once when the class is initialized.
 */
using System;
using System.Runtime.InteropServices;
namespace TorbeLio
{

    /// <summary>
    /// 定义一些通用的数据
    /// </summary>
    public class commonData
    {
        #region 和MCU 交互有关的数据

        /// <summary>
        /// 用于保存应用程序和MCU交互过程中所用到的数据
        /// </summary>
        public struct _StructSettingData
        {
            public byte mainVol;//主音量 0 ~ 60
            public byte muteState;//bit0 静音控制_0_解除静音_1_静音
            public byte subLevel;//Sub电平0 ~ 10
            public byte inputSrc;//输入信号源选择0xff_模拟0x5a_光纤0xa5_同轴
            public byte linkState;//DSP调节参数列表里的channel选中了几个。 bit0 ~ bit7 分别对应 channel 1~8

            public byte gain40Hz;//40Hz增益0 ~ 4
            public byte clipData;//clip限幅0 ~ 15

            /// <summary>
            /// Each count byte sits directly before the gain byte it goes with. The plain pair
            /// covers all analog channels, and the suffixed pairs cover channels 1 and 2, 3 and 4,
            /// 5 and 6, and the coaxial and optical pair.
            /// </summary>
            public byte inputGainNumber;//一起调节的模拟通道数量。 全部调节是每个通道都为1 
            public byte inputGain;// 0 ~ -40 dB
            public byte inputGainNumber12;//一起调节的模拟通道1和2数量
            public byte inputGain12;// 0 ~ -40 dB
            public byte inputGainNumber34;//一起调节的模拟通道3和4数量
            public byte inputGain34;// 0 ~ -40 dB
            public byte inputGainNumber56;//一起调节的模拟通道5和6数量
            public byte inputGain56;// 0 ~ -40 dB
            public byte inputGainNumberLR;//一起调节的同轴和光纤通道数量
            public byte inputGainLR;// 0 ~ -40 dB

            /// <summary>
            /// Read, save and delete each use a type byte followed by a mode byte, so the three
            /// operations share one two-byte shape.
            /// </summary>
            public byte presetType;//用户UI界面上的存储区域。0A 00 = A 用户预设区域，B~~C是配置文件区域  0B 00 = B用户预设区域，0A~~C 配置文件区域
            public byte presetMode;//读取的配置文件序号
            public byte savePresetType;//用户UI界面上的存储区域
            public byte savePresetMode;//要存储到配置文件区域的一个序号
            public byte deletePresetType;// 用户UI界面上的存储区域
            public byte deletePresetMode;//要存储到配置文件区域的一个序号

            public byte extControlSwitch;//外部控制使能
            public byte maxInputLevel;//最大输入电平
            public byte maxOutLevel;//最大输出电平
            /// <summary>
            /// The struct is nested by value, so the record carries all 16 assignment bytes inline,
            /// and copying the record copies them.
            /// </summary>
            public _SpeakerAssign speakerAssign;//8个通道分别是什么区域和扬声器类型 00 = Front L;01=Front R;
            /// <summary>
            /// The unsuffixed field and the eight numbered fields are separate values of the same
            /// struct, each with its own ChSelected mask. Writing analogInputChPercentage leaves
            /// analogInputCh1Percentage through analogInputCh8Percentage unchanged.
            /// </summary>
            public _AnalogInputChannelPercentage analogInputChPercentage;
            public _AnalogInputChannelPercentage analogInputCh1Percentage;
            public _AnalogInputChannelPercentage analogInputCh2Percentage;
            public _AnalogInputChannelPercentage analogInputCh3Percentage;
            public _AnalogInputChannelPercentage analogInputCh4Percentage;
            public _AnalogInputChannelPercentage analogInputCh5Percentage;
            public _AnalogInputChannelPercentage analogInputCh6Percentage;
            public _AnalogInputChannelPercentage analogInputCh7Percentage;
            public _AnalogInputChannelPercentage analogInputCh8Percentage;
            public _DigitalInputChannelPercentage digitalInputChPercentage;
            public _DigitalInputChannelPercentage digitalInputCh1Percentage;
            public _DigitalInputChannelPercentage digitalInputCh2Percentage;
            public _DigitalInputChannelPercentage digitalInputCh3Percentage;
            public _DigitalInputChannelPercentage digitalInputCh4Percentage;
            public _DigitalInputChannelPercentage digitalInputCh5Percentage;
            public _DigitalInputChannelPercentage digitalInputCh6Percentage;
            public _DigitalInputChannelPercentage digitalInputCh7Percentage;
            public _DigitalInputChannelPercentage digitalInputCh8Percentage;
            /// <summary>
            /// chEqState and inEqState are single structs, but their numbered siblings are arrays.
            /// Those arrays are null in a default record until code assigns them, and indexing one
            /// before then throws NullReferenceException.
            /// </summary>
            public _InChEqState chEqState;//通道均衡器状态信息
            public _InChEqState[] chEqState1;
            public _InChEqState[] chEqState2;
            public _InChEqState[] chEqState3;
            public _InChEqState[] chEqState4;
            public _InChEqState[] chEqState5;
            public _InChEqState[] chEqState6;
            public _InChEqState[] chEqState7;
            public _InChEqState[] chEqState8;
            public _InChEqState inEqState;
            public _InChEqState[] inEqState1;
            public _InChEqState[] inEqState2;
            public _InChEqState[] inEqState3;
            public _InChEqState[] inEqState4;
            public _InChEqState[] inEqState5;
            public _InChEqState[] inEqState6;
            public _InChEqState[] inEqState7;
            public _InChEqState[] inEqState8;
            public _CopyParameter copyParamter;//拷贝参数
            public _HighLowPassMode highLowPassMode;
            public _HighLowPassMode highLowPassMode1;
            public _HighLowPassMode highLowPassMode2;
            public _HighLowPassMode highLowPassMode3;
            public _HighLowPassMode highLowPassMode4;
            public _HighLowPassMode highLowPassMode5;
            public _HighLowPassMode highLowPassMode6;
            public _HighLowPassMode highLowPassMode7;
            public _HighLowPassMode highLowPassMode8;
            /// <summary>
            /// This field holds both cutoffs and both slopes for one selection in a single struct,
            /// while the highSlope, highFreq, lowSlope and lowFreq groups below each hold one of
            /// these values.
            /// </summary>
            public _AllFreqAndSlop allFrepSlop;
            public _HighSlope highSlope;
            public _HighSlope highSlope1;
            public _HighSlope highSlope2;
            public _HighSlope highSlope3;
            public _HighSlope highSlope4;
            public _HighSlope highSlope5;
            public _HighSlope highSlope6;
            public _HighSlope highSlope7;
            public _HighSlope highSlope8;
            public _HighFreq highFreq;
            public _HighFreq highFreq1;
            public _HighFreq highFreq2;
            public _HighFreq highFreq3;
            public _HighFreq highFreq4;
            public _HighFreq highFreq5;
            public _HighFreq highFreq6;
            public _HighFreq highFreq7;
            public _HighFreq highFreq8;
            public _LowSlope lowSlope;
            public _LowSlope lowSlope1;
            public _LowSlope lowSlope2;
            public _LowSlope lowSlope3;
            public _LowSlope lowSlope4;
            public _LowSlope lowSlope5;
            public _LowSlope lowSlope6;
            public _LowSlope lowSlope7;
            public _LowSlope lowSlope8;
            public _LowFreq lowFreq;
            public _LowFreq lowFreq1;
            public _LowFreq lowFreq2;
            public _LowFreq lowFreq3;
            public _LowFreq lowFreq4;
            public _LowFreq lowFreq5;
            public _LowFreq lowFreq6;
            public _LowFreq lowFreq7;
            public _LowFreq lowFreq8;
            public _ChMuteState chMuteState;
            public _ChMuteState chMuteState1;
            public _ChMuteState chMuteState2;
            public _ChMuteState chMuteState3;
            public _ChMuteState chMuteState4;
            public _ChMuteState chMuteState5;
            public _ChMuteState chMuteState6;
            public _ChMuteState chMuteState7;
            public _ChMuteState chMuteState8;
            public _ChPhase180 chPhase180;
            public _ChPhase180 chPhase1801;
            public _ChPhase180 chPhase1802;
            public _ChPhase180 chPhase1803;
            public _ChPhase180 chPhase1804;
            public _ChPhase180 chPhase1805;
            public _ChPhase180 chPhase1806;
            public _ChPhase180 chPhase1807;
            public _ChPhase180 chPhase1808;
            public _ChDelay chDelay;
            public _ChDelay chDelay1;
            public _ChDelay chDelay2;
            public _ChDelay chDelay3;
            public _ChDelay chDelay4;
            public _ChDelay chDelay5;
            public _ChDelay chDelay6;
            public _ChDelay chDelay7;
            public _ChDelay chDelay8;
            public _ChDistance chDistance;
            public _ChDistance chDistance1;
            public _ChDistance chDistance2;
            public _ChDistance chDistance3;
            public _ChDistance chDistance4;
            public _ChDistance chDistance5;
            public _ChDistance chDistance6;
            public _ChDistance chDistance7;
            public _ChDistance chDistance8;
            public _CurEqParameter curEqParameter;
            public _CurEqParameter curEqParameter1;
            public _CurEqParameter curEqParameter2;
            public _CurEqParameter curEqParameter3;
            public _CurEqParameter curEqParameter4;
            public _CurEqParameter curEqParameter5;
            public _CurEqParameter curEqParameter6;
            public _CurEqParameter curEqParameter7;
            public _CurEqParameter curEqParameter8;
            public _CurChFilter curChFilter;
            public _CurChFilter curChFilter1;
            public _CurChFilter curChFilter2;
            public _CurChFilter curChFilter3;
            public _CurChFilter curChFilter4;
            public _CurChFilter curChFilter5;
            public _CurChFilter curChFilter6;
            public _CurChFilter curChFilter7;
            public _CurChFilter curChFilter8;
            /// <summary>
            /// Each channel level is a plain byte with no selector struct, one field per channel,
            /// eight in all.
            /// </summary>
            public byte ch1Level;
            public byte ch2Level;
            public byte ch3Level;
            public byte ch4Level;
            public byte ch5Level;
            public byte ch6Level;
            public byte ch7Level;
            public byte ch8Level;
            /// <summary>
            /// curScene is a ushort while curSceneNameIdx is a byte, so the two are not
            /// interchangeable without a cast.
            /// </summary>
            public ushort curScene;
            public _Struct_AMPStatus ampStatus;//功率放大器状态信息
            /// <summary>
            /// upgradeData inside this struct is an array reference, so it is null in a default
            /// record. Copying the record copies the reference, not the 1024 bytes.
            /// </summary>
            public _Struct_MCUUpdateData mcuUpgradeData;//MCU升级相关的数据
            public _Struct_PowerOnTime powerOnTime;//开机时间
            public _Struct_PowerOffTime powerOffTime;//关机时间
            public _Struct_ResetToFactory resetToFactory;//恢复出厂设置
            public byte noAvailableCommPort;
            public byte curSceneNameIdx;
            /// <summary>
            /// This array is null until it is assigned. defaultSceneName below provides ten names
            /// that can fill it.
            /// </summary>
            public string[] allSceneName;
            public byte mcuVer;
            public byte mcuType;
        }

        /// <summary>
        /// 用于设置HighLowPassMode
        /// </summary>
        public struct _HighLowPassMode
        {
            public byte ChSelected;//通道选择信息,该成员的使用非常重要。我这里涉及到设置那些通道。bit0 ~ bit7 分别对应 channel 1~8
            public byte Reserve;//保留位
            public byte DataMode;//值 6 = -6dB/Oct; 12 = -12dB/Oct; 18 = -18dB/Oct; 24 = -24dB/Oct; 36 = -36dB/Oct; 48 = -48dB/Oct;
        }

        /// <summary>
        /// 用于设置HighSlope
        /// </summary>
        public struct _HighSlope
        {
            /// <summary>
            /// This struct has the same three-byte shape as _HighLowPassMode: the selector mask, a
            /// reserved byte, then the value.
            /// </summary>
            public byte ChSelected;
            public byte Reserve;
            public byte SlopeValue;
        }

        /// <summary>
        /// 用于设置HighFreq
        /// </summary>
        public struct _HighFreq
        {
            /// <summary>
            /// Unlike the slope structs, this one has no reserved byte. The two bytes after the
            /// mask carry the frequency, with FreqH declared before FreqL.
            /// </summary>
            public byte ChSelected;
            public byte FreqH;
            public byte FreqL;
        }

        /// <summary>
        /// 用于设置LowSlope
        /// </summary>
        public struct _LowSlope
        {
            /// <summary>
            /// It has the same mask, reserved byte and value layout as _HighSlope, so code that
            /// builds one can build the other.
            /// </summary>
            public byte ChSelected;
            public byte Reserve;
            public byte SlopeValue;
        }

        /// <summary>
        /// 用于设置LowFreq
        /// </summary>
        public struct _LowFreq
        {
            public byte ChSelected;
            public byte FreqH;
            public byte FreqL;
        }

        /// <summary>
        /// 	用于设置Chmute
        /// </summary>
        public struct _ChMuteState
        {
            /// <summary>
            /// MuteState sits in the third byte, after the mask and a reserved byte, just as the
            /// slope value does in the slope structs.
            /// </summary>
            public byte ChSelected;
            public byte Reserve;
            public byte MuteState;
        }

        /// <summary>
        /// 用于设置Chphase180
        /// </summary>
        public struct _ChPhase180
        {
            /// <summary>
            /// This is the same three-byte layout as _ChMuteState, with PhaseState as the value
            /// byte.
            /// </summary>
            public byte ChSelected;
            public byte Reserve;
            public byte PhaseState;
        }

        /// <summary>
        /// 用于设置ChDelay
        /// </summary>
        public struct _ChDelay
        {
            /// <summary>
            /// Like _HighFreq, the two bytes after the mask hold one quantity, with the H byte
            /// first.
            /// </summary>
            public byte ChSelected;
            public byte DelayH;
            public byte DelayL;
        }

        /// <summary>
        /// 用于设置ChDistance
        /// </summary>
        public struct _ChDistance
        {
            /// <summary>
            /// This struct follows the same mask, H byte, L byte order as _ChDelay.
            /// </summary>
            public byte ChSelected;
            public byte DistanceH;
            public byte DistanceyL;
        }

        /// <summary>
        /// Three bytes in red, green, blue order, with no selector mask.
        /// </summary>
        public struct _Color
        {
            public byte Red;
            public byte Green;
            public byte Blue;
        }

        /// <summary>
        /// Two bytes per channel, area then type, ordered channel 1 to 8, for 16 bytes in all.
        /// </summary>
        public struct _SpeakerAssign
        {
            public byte CH1SpeakerArea;
            public byte CH1SpeakerType;
            public byte CH2SpeakerArea;
            public byte CH2SpeakerType;
            public byte CH3SpeakerArea;
            public byte CH3SpeakerType;
            public byte CH4SpeakerArea;
            public byte CH4SpeakerType;
            public byte CH5SpeakerArea;
            public byte CH5SpeakerType;
            public byte CH6SpeakerArea;
            public byte CH6SpeakerType;
            public byte CH7SpeakerArea;
            public byte CH7SpeakerType;
            public byte CH8SpeakerArea;
            public byte CH8SpeakerType;
        }

        /// <summary>
        /// After the mask come six percentage bytes, one for each of the MaxNumInputCh = 6 input
        /// channels.
        /// </summary>
        public struct _AnalogInputChannelPercentage
        {
            public byte ChSelected;
            public byte Ch1Percentage;
            public byte Ch2Percentage;
            public byte Ch3Percentage;
            public byte Ch4Percentage;
            public byte Ch5Percentage;
            public byte Ch6Percentage;
        }

        /// <summary>
        /// The digital form has only two percentage bytes after its mask.
        /// </summary>
        public struct _DigitalInputChannelPercentage
        {
            public byte ChSelected;
            public byte Ch1Percentage;
            public byte Ch2Percentage;
        }

        /// <summary>
        /// Seven bytes: the mask, the high-pass frequency pair, the low-pass frequency pair, then
        /// the high and low slope values.
        /// </summary>
        public struct _AllFreqAndSlop
        {
            public byte ChSelected;
            public byte HFreqH;
            public byte HFreqL;
            public byte LFreqH;
            public byte LFreqL;
            public byte HSlopeValue;
            public byte LSlopeValue;
        }

        /// <summary>
        /// 用于设置_InChEqState
        /// </summary>
        public struct _InChEqState
        {
            /// <summary>
            /// Nine bytes in the same order as _Struct_InEqSetting and _Struct_ChEqSetting. The
            /// three structs match field for field in layout, though their names differ.
            /// </summary>
            public byte ChSelected;
            public byte Band;
            public byte FreqH;
            public byte FreqL;
            public byte GainH;
            public byte GainL;
            public byte Shelf_Q;
            public byte Peaking_Q;
            public byte DataType;
        }

        /// <summary>
        /// The mask is followed by what is copied and in which direction.
        /// </summary>
        public struct _CopyParameter
        {
            public byte ChSelected;
            public byte DataType;
            public byte DataCopyDirection;
        }

        /// <summary>
        /// Here ChSelected is the second byte, after Type, not the first.
        /// </summary>
        public struct _RTAType
        {
            public byte Type;
            public byte ChSelected;
            public byte EqType;
        }

        public struct _Struct_InEqSetting
        {
            public byte channel;
            public byte bang;
            public byte freq_hiByte;
            public byte freq_lowByte;
            public byte gain_hiByte;
            public byte gain_lowbyte;
            public byte shelfQ;
            public byte peakingQ;
            public byte type;
        }

        public struct _Struct_ChEqSetting
        {
            public byte channel;
            public byte bang;
            public byte freq_hiByte;
            public byte freq_lowByte;
            public byte gain_hiByte;
            public byte gain_lowbyte;
            public byte shelfQ;
            public byte peakingQ;
            public byte type;
        }

        /// <summary>
        /// These six percentage bytes have no selector mask in front of them.
        /// </summary>
        public struct _SpdifPercent
        {
            public byte Ch1Percentage;
            public byte Ch2Percentage;
            public byte Ch3Percentage;
            public byte Ch4Percentage;
            public byte Ch5Percentage;
            public byte Ch6Percentage;
        }

        /// <summary>
        /// A generic three-byte form, the same size as the single-setting structs: the selector
        /// plus two data bytes.
        /// </summary>
        public struct _Data3Param
        {
            public byte ChSelected;
            public byte Data1;
            public byte Data2;
        }

        public struct _CurEqParameter
        {
            public byte ChSelected;
            public byte ByteEqType;
        }

        /// <summary>
        /// Reserve comes before ChSelected, the reverse of _CurEqParameter, so the mask is the
        /// second byte here.
        /// </summary>
        public struct _CurChFilter
        {
            public byte Reserve;
            public byte ChSelected;
        }

        /// <summary>
        /// 用于保存MCU升级相关的数据，只应用程序的MCU升级有关的界面使用
        /// </summary>
        public struct _Struct_MCUUpdateData
        {
            /// <summary>
            /// With default sequential layout, the three ints take 12 bytes and upgradeData follows
            /// inline as exactly 1024 bytes. That gives 1036 bytes, the value computed into
            /// commonData.size.
            /// </summary>
            public int curPackageNum;//		固件升级过程中 当前文件的序号。范围：0~totalPackage。
            public int totalPackageNum;//	整个固件文件共计切分的文件数
            //(注意：这里是整个固件文件，不是单次固件数据的长度)
            public int totalFileLen;//		整个固件文件的长度，而不是单次固件的长度。
            //注意：该数据需要在升级开始前接收。
            //这个数据值可以放在固件文件的数据前，就是固件文件的头部信息。
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            public Byte[] upgradeData;//		存储1KB固件数据。
        }

        /// <summary>
        /// 用于保存功率放大器状态信息
        /// </summary>
        public struct _Struct_AMPStatus
        {
            /// <summary>
            /// With one implied decimal, a raw byte of 123 reads as 12.3, so the byte range 0 to
            /// 255 covers 0.0 to 25.5.
            /// </summary>
            public Byte ampVoltage;//功率放大器电压。HEX 格式 1位小数
            public Byte ampOutput;//功率放大器输出。HEX 格式 1位小数
            /// <summary>
            /// Because this is signed, the same one-decimal reading gives -12.8 to 12.7.
            /// </summary>
            public sbyte ampTemperature;//功率放大器温度。HEX 格式 1位小数
        }
        /// <summary>
        /// 用于保存 开机时间
        /// </summary>
        public struct _Struct_PowerOnTime
        {
            /// <summary>
            /// box_ok in the input dialog fills this pair from one int, with H = (value &gt;&gt; 8)
            /// &amp; 0xFF and L = value &amp; 0xFF. For example, 300 seconds is stored as 0x01,
            /// 0x2C.
            /// </summary>
            public Byte powerOnTimeH;//unit Second
            public Byte powerOnTimeL;
        }
        /// <summary>
        /// 用于保存关机时间
        /// </summary>
        public struct _Struct_PowerOffTime
        {
            public Byte powerOffTimeH;//unit Second
            public Byte powerOffTimeL;
        }
        /// <summary>
        /// 恢复出厂设置
        /// </summary>
        public struct _Struct_ResetToFactory
        {
            /// <summary>
            /// Both bytes are reserved, so this message carries no setting data.
            /// </summary>
            public Byte reserved;
            public Byte reserved1;
        }
        /// <summary>
        /// 定义与MCU交互的消息ID
        /// </summary>
        public enum commandID
        {
            /// <summary>
            /// Members without an explicit value count up from the one before. cmdSendMainVolume is
            /// 0, and the run ends at cmdSendLoFreq = 23.
            /// </summary>
            cmdSendMainVolume,
            cmdSendMuteState,
            cmdSendSubLevel,
            cmdSendInputSource,
            cmdSendLinkComplete,
            cmdSendInputLevel,
            cmdSendManagerPreset,
            cmdSendSavePreset,
            cmdSendDeletePreset,
            cmdSendUpLoadPreset,
            cmdSendExtControlSwitch,
            cmdSendMaxInputLevel,
            cmdSendMaxOutputLevel,
            cmdSendSpeakerAssign,
            cmdSendAInputSetupPercent,
            cmdSendDInputSetupPercent,
            cmdSendChEqState,
            cmdSendInEqState,
            cmdSendCopyParameter,
            cmdSendHiSlopeMode,
            cmdSendHiSlope,
            cmdSendHiFreq,
            cmdSendLoSlope,
            cmdSendLoFreq,
            /// <summary>
            /// This member is pinned at 85, out of order. The explicit 24 on the next member
            /// resumes the run after cmdSendLoFreq, and 85 falls just after cmdMcuSendClip (84), so
            /// no value is used twice.
            /// </summary>
            cmdSendChAllSlope = 85,
            cmdSendChMuteState = 24,
            cmdSendPhase180,
            cmdSendDelay,
            cmdSendDistance,
            /// <summary>
            /// The eight per-channel level commands take 28 to 35.
            /// </summary>
            cmdSendCH1Level,
            cmdSendCH2Level,
            cmdSendCH3Level,
            cmdSendCH4Level,
            cmdSendCH5Level,
            cmdSendCH6Level,
            cmdSendCH7Level,
            cmdSendCH8Level,
            /// <summary>
            /// The four ask commands take 36 to 39.
            /// </summary>
            cmdAskCurUiIdParameter,
            cmdAskReset_Eq,
            cmdAskReset_Filter,
            cmdAskMCUVersion,
            cmdSendChVol,
            cmdSendMute,
            cmdSendCrossover,
            cmdSendSpeakerType,
            /// <summary>
            /// cmdSendSpeakerType is 43, so this value of 44 continues the sequence without a gap. It
            /// is written explicitly to pin the code in place.
            /// </summary>
            cmdSendSpeAna = 44,
            cmdSendSpeAnaMic,
            cmdSendSpeAnaDigAno,
            cmdSendSpeAnaRange,
            cmdSendFilterLastChannle,
            cmdSendInEqLastChannle,
            cmdSendChEqLastChannle,
            cmdSendSdpifPercent,
            cmdSendMainVolCol,
            cmdSendSubVolCol,
            cmdSendMemoryACol,
            cmdSendMemoryBCol,
            cmdSendSpidfOut,
            cmdSendUpdateMemory,
            cmdSendMode,
            /// <summary>
            /// Values from 59 to 63 are skipped. The members after this one run from 64 to 73, so
            /// cmdSendPowerOnTime is 71 and cmdSendPowerOffTime is 72.
            /// </summary>
            cmdSendNolinkAppCol = 64,
            cmdSendlinkAppCol,
            cmdSendHandingCol,
            cmdSendRTAPlayStopState,
            cmdSendRTACollectSpeed,
            cmdSendCurScene,
            cmdSendAMPStatus,
            cmdSendPowerOnTime,
            cmdSendPowerOffTime,
            cmdSendResetToFactory,
            /// <summary>
            /// The count restarts at 81, so cmdSendSignalLevel, cmdMcuSend40HzGain and
            /// cmdMcuSendClip are 82, 83 and 84. Values 74 to 80 are unused.
            /// </summary>
            cmdMcuSendSceneName = 81,
            cmdSendSignalLevel,
            cmdMcuSend40HzGain,
            cmdMcuSendClip,
            /// <summary>
            /// 0x8A is 138.
            /// </summary>
            cmdMcuUpgrade = 0x8A,
            cmdMcuSendAvailableCommPort = 0xF0,
            cmdUnlineUpLine = 0xF1,
            cmdUnlineImPortScene = 0xF2,
            /// <summary>
            /// Every member fits in one byte, 0 to 0xFF. cmdInvalid takes the top value and is the
            /// starting value of the static command fields below.
            /// </summary>
            cmdInvalid = 0xFF
        }
        #endregion

        #region other

        /// <summary>
        /// 用于定义CHx选中的情况
        /// </summary>
        public enum ChSelected
        {
            /// <summary>
            /// Each member is one bit, so channels combine with bitwise OR. Channels 1 and 3 give
            /// 0x01 | 0x04 = 0x05, and all eight give 0xFF.
            /// </summary>
            Ch1Selected = 0x01,
            Ch2Selected = 0x02,
            Ch3Selected = 0x04,
            Ch4Selected = 0x08,
            Ch5Selected = 0x10,
            Ch6Selected = 0x20,
            Ch7Selected = 0x40,
            Ch8Selected = 0x80
        }
        /// <summary>
        /// This equals the six percentage bytes in _AnalogInputChannelPercentage and _SpdifPercent.
        /// </summary>
        public const int MaxNumInputCh = 6;
        /// <summary>
        /// This equals the top of mainVol's 0 to 60 range.
        /// </summary>
        public const int TOTALVOLDBMAX = 60;
        /// <summary>
        /// 0x0401 is WM_USER (0x0400) plus 1, the first message number in the range reserved for an
        /// application's private window messages.
        /// </summary>
        public const int WM_UPDATE_UI = 0x0401;//send message from backgrount thread to UI thread
        /// <summary>
        /// These three trackers are static and shared by all code in the process, and each starts
        /// at cmdInvalid.
        /// </summary>
        public static commandID curCmdAPToMcu = commandID.cmdInvalid;
        public static commandID curCmdMcuToAP = commandID.cmdInvalid;
        public static commandID cmdAPToMcuToBeSend = commandID.cmdInvalid;
        public static bool bCombinedCmd = false;

        /// <summary>
        /// Because settingData is a struct in a static field, code changes it in place through
        /// commonData.settingData.x, and passing a member by ref gives the callee that same
        /// storage. Assigning it to settingData_Bak copies the value fields, but the arrays inside
        /// stay shared between both records.
        /// </summary>
        public static _StructSettingData settingData;
        public static _StructSettingData settingData_Bak;

        /// <summary>
        /// Evaluates to 12 bytes of ints plus 1024 inline bytes, which is 1036.
        /// </summary>
        public static int size = Marshal.SizeOf(typeof(commonData._Struct_MCUUpdateData));
        /// <summary>
        /// This runs once during type initialization. AllocHGlobal does not zero the block, so its
        /// bytes are undefined until a struct is written into it.
        /// </summary>
        public static IntPtr mcuUpgradeDataPtr = Marshal.AllocHGlobal(size);

        public const int MAX_SCENE_COUNT = 10;
        /// <summary>
        /// The rename dialog uses a literal 10 for both its input limit and the name bytes it
        /// sends, the same value as this constant.
        /// </summary>
        public const int MAX_SCENE_NAME_LEN = 10;
        /// <summary>
        /// Ten entries, "1" to "10", one for each of the MAX_SCENE_COUNT scenes.
        /// </summary>
        public static string[] defaultSceneName = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
        #endregion
    }
}
