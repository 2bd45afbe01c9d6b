/*
 * Backs a dialog that chooses the direction for copying settings between linked channel pairs. All
 * pair data sits in static fields, so other code can query it without the window instance. The
 * data stays empty until isCopyLinkValid scans the speaker assignment of the eight channels and
 * fills the pair list, the per-pair masks and the combined mask. The radio buttons set the
 * direction; OK records result 1 and, for right-to-left, swaps the ends of every pair.
 * GetCopyLinkOtherChannel maps a channel to its partner through the masks.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using TorbeLio.Model;

namespace TorbeLio
{
    /// <summary>
    /// WindowLinker.xaml 的交互逻辑
    /// </summary>
    public partial class WindowLinker : Window
    {
        /// <summary>
        /// 1 after OK and 0 after any other button; it is static, so the value outlives the window
        /// and is read through getWindowLinkerResult.
        /// </summary>
        public static int mResult = 0;

        //keep chNoLinkFrom >chNoLinkTo
        public static List<_Struct_CopyLinkChannel> mListCopyLinkChannel = new List<_Struct_CopyLinkChannel>(GridChannel.CH_MAX);

        /// <summary>
        /// One linked pair as 0-based channel indexes, as filled by isCopyLinkValid, not the
        /// 1-based numbers that GetCopyLinkOtherChannel takes.
        /// </summary>
        public struct _Struct_CopyLinkChannel
        {
            public byte chNoLinkFrom;
            public byte chNoLinkTo;
        }

        public enum copyType
        {
            LEFTTORIGHT,
            RIGHTTOLEFT
        }

        public static copyType mCopyType;
        /// <summary>
        /// One bit mask per pair, with bit n standing for 0-based channel n; null until
        /// isCopyLinkValid first runs.
        /// </summary>
        public static List<byte> mListCopyChannelPair = null;
        /// <summary>
        /// OR of every pair mask, so a set bit means that channel belongs to at least one pair.
        /// </summary>
        public static byte mByteCopyPair = 0;
        public WindowLinker()
        {
            InitializeComponent();
            // Selects left-to-right as the default direction each time the window is created.
            rb_ltor.IsChecked = true;
        }

        public static int getWindowLinkerResult()
        {
            return mResult;
        }

        public static void setWindowLinkerResult(int setValue)
        {
            mResult = setValue;
        }

        /// <summary>
        /// Hands back the static list instance itself, not a copy, so later changes such as the
        /// right-to-left swap are visible through it.
        /// </summary>
        public static byte getWindowLinkerCopyChannelPair(ref List<_Struct_CopyLinkChannel> listCopy)
        {
            listCopy = mListCopyLinkChannel;
            return mByteCopyPair;
        }

        void box_ok(object sender, RoutedEventArgs e)
        {
            if (string.Compare((sender as Button).Name, "box_btn_ok") == 0)
            {
                mResult = 1;

                if (mCopyType == copyType.RIGHTTOLEFT)
                {
                    //reverse the from to 
                    _Struct_CopyLinkChannel tempStruct;
                    // The entries are copied out before the static list is cleared and refilled
                    // with from and to exchanged. Because the list is static, the swap stays until
                    // isCopyLinkValid rebuilds it.
                    List<_Struct_CopyLinkChannel> tempListCopyLinkChannel = new List<_Struct_CopyLinkChannel>(6);
 
                    //backup old struct
                    foreach(_Struct_CopyLinkChannel temp in mListCopyLinkChannel)
                    {
                        tempListCopyLinkChannel.Add(temp);
                    }
                    mListCopyLinkChannel.Clear();

                    for (int i = 0; i < tempListCopyLinkChannel.Count; i++)
                    {
                        tempStruct.chNoLinkFrom = tempListCopyLinkChannel[i].chNoLinkTo;
                        tempStruct.chNoLinkTo = tempListCopyLinkChannel[i].chNoLinkFrom;
                        mListCopyLinkChannel.Add(tempStruct);
                    }
                }

            }
            else
            {
                mResult = 0;
            }

            this.Close();
        }

        /* Return left copy to channel  or right copy  from channel*/
        public static byte GetCopyLinkOtherChannel(byte chNo)
        {
            byte ret = 255;
            byte tempPair = 0;
            // Turns the 1-based channel number into a bit index, so channel 3 becomes bit 2
            // (0x04). Channel 0 wraps to 255 in the byte, and the int shift then uses 255 mod 32,
            // a bit no byte mask holds, so the result is 255.
            chNo -= 1;
            if (mListCopyChannelPair != null)
            {
                foreach (byte pairMask in mListCopyChannelPair)
                {
                    if ((pairMask & (1 << chNo)) == (1 << chNo))
                    {
                        // Clearing the caller's bit leaves the partner's single bit: with mask
                        // 0x0C and channel 3 that is 0x08, which the switch maps to channel 4.
                        // Only the first mask that holds the channel is used, and a remainder that
                        // is not one bit leaves 255.
                        tempPair = (byte)(pairMask & ~(1 << chNo));
                        switch (tempPair)
                        {
                            case 1:
                                ret = 1;
                                break;
                            case 2:
                                ret = 2;
                                break;
                            case 4:
                                ret = 3;
                                break;
                            case 8:
                                ret = 4;
                                break;
                            case 0x10:
                                ret = 5;
                                break;
                            case 0x20:
                                ret = 6;
                                break;
                            case 0x40:
                                ret = 7;
                                break;
                            case 0x80:
                                ret = 8;
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                }
            }
            return ret;
        }

        private void OnCopyDirectionChecked(object sender, RoutedEventArgs e)
        {
            // The direction follows the radio button's Name; any other name leaves mCopyType
            // unchanged.
            string name = (sender as RadioButton).Name;

            if (string.Compare(name, "rb_ltor") == 0)
            {
                mCopyType = copyType.LEFTTORIGHT;
            }
            else if (string.Compare(name, "rb_rtol") == 0)
            {
                mCopyType = copyType.RIGHTTOLEFT;
            }
        }

        public static copyType GetCopyType()
        {
            return mCopyType;
        }

        public static bool isCopyLinkValid(ref List<_Struct_CopyLinkChannel> listCopyChannel)
        {

            bool ret = false;

            byte[] channelSpeakerAreaMap =
            {
                commonData.settingData.speakerAssign.CH1SpeakerArea, 
                commonData.settingData.speakerAssign.CH2SpeakerArea,
                commonData.settingData.speakerAssign.CH3SpeakerArea, 
                commonData.settingData.speakerAssign.CH4SpeakerArea, 
                commonData.settingData.speakerAssign.CH5SpeakerArea, 
                commonData.settingData.speakerAssign.CH6SpeakerArea, 
                commonData.settingData.speakerAssign.CH7SpeakerArea, 
                commonData.settingData.speakerAssign.CH8SpeakerArea
            };

            byte[] channelSpeakerTypeMap =
            {            
                commonData.settingData.speakerAssign.CH1SpeakerType, 
                commonData.settingData.speakerAssign.CH2SpeakerType,
                commonData.settingData.speakerAssign.CH3SpeakerType, 
                commonData.settingData.speakerAssign.CH4SpeakerType, 
                commonData.settingData.speakerAssign.CH5SpeakerType, 
                commonData.settingData.speakerAssign.CH6SpeakerType, 
                commonData.settingData.speakerAssign.CH7SpeakerType, 
                commonData.settingData.speakerAssign.CH8SpeakerType
            };

            int i = 0;
            int j = 0;
            _Struct_CopyLinkChannel structCopyChannel;
            // Earlier results are reset, so each call reflects only the current assignment; the
            // pair-mask list is created on first use.
            if (mListCopyChannelPair != null)
            {
                mListCopyChannelPair.Clear();
            }
            else
            {
                mListCopyChannelPair = new List<byte>(6);
            }
            mListCopyLinkChannel.Clear();
            mByteCopyPair = 0;

            // Every channel whose area is 2, 4 or 7 is paired with every channel whose area is one
            // higher and whose speaker type matches. For example, CH1 in area 2 and CH2 in area 3
            // of the same type give from 0, to 1 and mask 0x03. A channel that matches several
            // partners yields several pairs.
            for (i = 0; i < channelSpeakerAreaMap.Length; i++)
            {
                byte speakearea = channelSpeakerAreaMap[i];
                byte speakerType = channelSpeakerTypeMap[i];
                for (j = 0; j < channelSpeakerAreaMap.Length; j++)
                {
                    switch (speakearea)
                    {
                        case 2:
                        case 4:
                        case 7:
                            // the partner area is the next one
                            if ((channelSpeakerAreaMap[j] == (speakearea + 1)) && (speakerType == channelSpeakerTypeMap[j]))
                            {
                                ret = true;
                                structCopyChannel.chNoLinkFrom = (byte)i;
                                structCopyChannel.chNoLinkTo = (byte)j;
                                mListCopyLinkChannel.Add(structCopyChannel);
                                mListCopyChannelPair.Add((byte)(1 << i | 1 << j));
                                mByteCopyPair |= (byte)(1 << i | 1 << j);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // The ref argument receives the static list itself, and the return value is true when
            // at least one pair was found.
            listCopyChannel = mListCopyLinkChannel;
            return ret;
        }
    }
}
