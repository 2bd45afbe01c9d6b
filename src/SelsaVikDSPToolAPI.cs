/*
 * Connects a managed UI to a native driver library through P/Invoke and keeps the device settings
 * it reads in the shared commonData.settingData. Outgoing changes go through API setter wrappers.
 * Each one calls the native setter and, in most cases, then records the command id in
 * commonData.curCmdAPToMcu. Incoming replies arrive as a command id: UIDataReceivedProcess calls
 * the matching getter, files per-channel results into numbered slots chosen by the reply's
 * ChSelected field, and tells the IMcuCallback stored by APISelsaVikDSPToolDll_ServiceStart which
 * id changed. Struct-valued calls copy through a temporary unmanaged buffer that is freed before
 * returning, and initCommData fills the shared settings with defaults.
 */
using HaokeControl;
using TorbeLio.Model;
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace TorbeLio
{
    /// <summary>
    /// Every member is static and none takes a lock, so the callback field and every commonData
    /// field written here form one shared state for the whole process. Callers that reach these
    /// members from more than one thread must order those calls themselves.
    /// </summary>
    public class SelsaVikDSPToolAPI
    {
        /// <summary>
        /// Native code calls back through this signature with the reply's 16-bit command id, using
        /// the C calling convention; UIDataReceivedProcess has the same shape. The marshaler does
        /// not keep a delegate alive after it has been handed to native code through
        /// RegisterCallback. The caller must therefore hold the instance in a field for as long as
        /// the native side may still call it, or the garbage collector can reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public delegate void UIDataReceived(ushort u16CmdId);
        #region 保存连接成功后的回调函数

        /// <summary>
        /// Receives UI notifications for driver replies. It is set by
        /// APISelsaVikDSPToolDll_ServiceStart and cleared by APISelsaVikDSPToolDll_Close.
        /// </summary>
        private static IMcuCallback mCbk;

        /// <summary>
        /// These native integer helpers are imported as they stand. Each takes plain 32-bit ints by
        /// value with the C calling convention, so the caller pops the arguments. CharSet.Ansi has
        /// no effect here because no string crosses the boundary.
        /// </summary>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SelsaVikDSPToolDll_Add(int value1, int value2);

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SelsaVikDSPToolDll_Sub(int value1, int value2);

        /// <summary>
        /// Both arguments are passed by reference, so the native function receives two pointers and
        /// its writes land directly in the caller's two variables.
        /// </summary>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SelsaVikDSPToolDll_Swap(ref int first, ref int second);

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SelsaVikDSPToolDll_Close();

        /// <summary>
        /// APISelsaVikDSPToolDll_ServiceStart calls this import and hands its int result back to
        /// its own caller unchanged. The meaning of that value is defined by the native library,
        /// not by this class.
        /// </summary>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SelsaVikDSPToolDll_ServiceStart();

        /// <summary>
        /// Passing null marshals as a null function pointer, which is how
        /// APISelsaVikDSPToolDll_Close unregisters. A non-null delegate becomes a native-callable
        /// thunk that stays valid only while the delegate itself is reachable from managed code.
        /// </summary>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void RegisterCallback(UIDataReceived fun);

        /// <summary>
        /// 注销回调函数
        /// </summary>
        /// <returns></returns>
        public static int APISelsaVikDSPToolDll_Close()
        {
            // The native callback is unregistered first, so the native side is told to stop
            // calling before the UI callback below is dropped. A reply already being handled still
            // meets the null check in UIDataReceivedProcess.
            RegisterCallback(null);
            // Once mCbk is null, UIDataReceivedProcess and UIShowOnUnline both return at once, so
            // later replies neither read driver data nor reach the UI.
            mCbk = null;
            // The result is the constant 0, so no status from the native side is reported to the
            // caller here.
            return 0;
        }//APISelsaVikDSPToolDll_Close end

        #endregion
        /// <summary>
        /// dll的开放接口
        /// </summary>
        /// <param name="obj">数据回调处理函数指针</param>
        /// <returns></returns>
        public static int APISelsaVikDSPToolDll_ServiceStart(object obj)
        {
            // The as cast yields null, without raising an error, when obj is null or does not
            // implement IMcuCallback. In that case every later reply is discarded by the null
            // check in UIDataReceivedProcess. The field is set before the native service starts,
            // so a reply that arrives straight away already finds it.
            mCbk = obj as IMcuCallback;
            // The native start status is returned as it is. mCbk stays set even if that status
            // reports a failure.
            return SelsaVikDSPToolDll_ServiceStart();
        }//APISelsaVikDSPToolDll_ServiceStart end

        /// <summary>
        /// 注册回调函数
        /// </summary>
        /// <param name="fun"></param>
        public static void APIRegisterCallback(UIDataReceived fun)
        {
            // The delegate is forwarded unchanged and is not stored anywhere in this class, so the
            // keep-alive rule described at UIDataReceived applies to whoever calls this wrapper.
            RegisterCallback(fun);
        }//APIRegisterCallback end

        /// <summary>
        /// 数据回调处理函数
        /// </summary>
        /// <param name="u16CmdId"></param>
        #region 所有指令回调处理函数

        public static void UIDataReceivedProcess(ushort u16CmdID)
        {
            // Without a registered UI callback the reply is not even read from the driver.
            // commonData.settingData keeps its previous values until a callback is set.
            if (mCbk == null)
            {
                return;
            }

            // The raw id is cast to the enum without a range check. An id with no matching case,
            // named or not, reaches the default branch and is only logged. Most cases read the
            // reply through a getter that writes by reference into a field of
            // commonData.settingData, then call DLLUpdateUI so the UI reads a value that is
            // already stored.
            switch ((commonData.commandID)u16CmdID)
            {
                // Example: for a main-volume reply, GetMainVolume writes the byte into
                // settingData.mainVol, and only then does the UI get cmdSendMainVolume. A handler
                // that reads mainVol therefore sees the new value.
                case commonData.commandID.cmdSendMainVolume:
                    {
                        APIGetMainVolume(ref commonData.settingData.mainVol);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendMainVolume); //call back the event
                    }
                    break;
                // The read-then-notify order is the same as for main volume: the mute byte is
                // written into settingData.muteState before the UI is told.
                case commonData.commandID.cmdSendMuteState:
                    {
                        APIGetMuteState(ref commonData.settingData.muteState);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendMuteState); //call back the event
                    }
                    break;
                // The sub level byte goes into settingData.subLevel, and the UI is told with
                // cmdSendSubLevel only after the write.
                case commonData.commandID.cmdSendSubLevel:
                    {
                        APIGetSubLevel(ref commonData.settingData.subLevel);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendSubLevel); //call back the event        
                    }
                    break;
                // Both ids share one branch. A signal-level reply also reads the input source byte
                // and reports cmdSendInputSource, so the UI never receives cmdSendSignalLevel from
                // this dispatcher.
                case commonData.commandID.cmdSendInputSource:
                case commonData.commandID.cmdSendSignalLevel:
                    {
                        APIGetInputSource(ref commonData.settingData.inputSrc);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendInputSource); //call back the event      
                    }
                    break;
                // The link state byte is stored in settingData.linkState before the UI hears
                // cmdSendLinkComplete.
                case commonData.commandID.cmdSendLinkComplete:
                    {
                        APIGetLinkComplete(ref commonData.settingData.linkState);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendLinkComplete); //call back the event     
                    }
                    break;

                //this series appear in the first time to power up the device
                case commonData.commandID.cmdSendInputLevel:
                    {
                        // The pair index and gain are first read into the scratch fields
                        // inputGainNumber and inputGain, then copied into the slot for that pair.
                        // The scratch fields therefore always hold the most recent reply, whatever
                        // its index.
                        APIGetInputLevel(ref commonData.settingData.inputGainNumber, ref commonData.settingData.inputGain);

                        // Index 0 maps to the 12 slot, 1 to 34, 2 to 56 and 3 to LR. Example: a
                        // reply with index 2 and gain 40 sets inputGainNumber56 to 2 and
                        // inputGain56 to 40 and leaves the other three slots as they were.
                        switch (commonData.settingData.inputGainNumber)
                        {
                            case 0:
                                commonData.settingData.inputGainNumber12 = commonData.settingData.inputGainNumber;
                                commonData.settingData.inputGain12 = commonData.settingData.inputGain;
                                break;

                            case 1:
                                commonData.settingData.inputGainNumber34 = commonData.settingData.inputGainNumber;
                                commonData.settingData.inputGain34 = commonData.settingData.inputGain;
                                break;

                            case 2:
                                commonData.settingData.inputGainNumber56 = commonData.settingData.inputGainNumber;
                                commonData.settingData.inputGain56 = commonData.settingData.inputGain;
                                break;

                            case 3:
                                commonData.settingData.inputGainNumberLR = commonData.settingData.inputGainNumber;
                                commonData.settingData.inputGainLR = commonData.settingData.inputGain;
                                break;

                            // Any other index is kept only in the scratch fields, and no numbered
                            // slot changes.
                            default:
                                break;
                        }//switch
                    }
                    // This branch ends without calling DLLUpdateUI. The UI sees input level
                    // changes only when it reads the pair slots at some other time.
                    break;

                case commonData.commandID.cmdSendManagerPreset:
                    {
                        // Type and mode are read together in one native call into presetType and
                        // presetMode before the UI is notified.
                        APIGetManagerPreset(ref commonData.settingData.presetType, ref commonData.settingData.presetMode);

                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendManagerPreset); //回调应立即调用             
                    }
                    break;
                case commonData.commandID.cmdSendSavePreset:
                    {
                        // Save replies follow the same two-byte pattern and go into savePresetType
                        // and savePresetMode before notification.
                        APIGetSavePreset(ref commonData.settingData.savePresetType, ref commonData.settingData.savePresetMode);

                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendSavePreset); //回调应立即调用          
                    }
                    break;

                case commonData.commandID.cmdSendDeletePreset:
                    {
                        // Delete replies follow the same two-byte pattern and go into
                        // deletePresetType and deletePresetMode before notification.
                        APIGetDeletePreset(ref commonData.settingData.deletePresetType, ref commonData.settingData.deletePresetMode);

                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendDeletePreset); //回调应立即调用          
                    }
                    break;

                case commonData.commandID.cmdSendExtControlSwitch:
                    {
                        APIGetExtControlSwitch(ref commonData.settingData.extControlSwitch);
                    }
                    break;

                // Max input and max output level replies are stored without a UI notification.
                // Only the fields in settingData change, and the UI has to read them itself.
                case commonData.commandID.cmdSendMaxInputLevel:
                    {
                        APIGetMaxInputLevel(ref commonData.settingData.maxInputLevel);
                    }
                    break;

                case commonData.commandID.cmdSendMaxOutputLevel:
                    {
                        APIGetMaxOutputLevel(ref commonData.settingData.maxOutLevel);
                    }
                    break;

                case commonData.commandID.cmdSendSpeakerAssign:
                    {
                        // The speaker assignment arrives as a whole structure that
                        // APIGetSpeakerAssign copies out of an unmanaged buffer. It replaces
                        // settingData.speakerAssign as a single value.
                        APIGetSpeakerAssign(ref commonData.settingData.speakerAssign);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendSpeakerAssign); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendAInputSetupPercent:
                    {
                        // ChSelected is zero-based here: 0 to 7 for channels 1 to 8. Example:
                        // ChSelected 2 copies the structure into analogInputCh3Percentage. A value
                        // of 8 or more matches no case, and only the scratch field
                        // analogInputChPercentage holds the data.
                        APIGetAInputSetupPercent(ref commonData.settingData.analogInputChPercentage);

                        switch (commonData.settingData.analogInputChPercentage.ChSelected)
                        {
                            case 0:
                                commonData.settingData.analogInputCh1Percentage = commonData.settingData.analogInputChPercentage;
                                break;

                            case 1:
                                commonData.settingData.analogInputCh2Percentage = commonData.settingData.analogInputChPercentage;
                                break;

                            case 2:
                                commonData.settingData.analogInputCh3Percentage = commonData.settingData.analogInputChPercentage;
                                break;

                            case 3:
                                commonData.settingData.analogInputCh4Percentage = commonData.settingData.analogInputChPercentage;
                                break;

                            case 4:
                                commonData.settingData.analogInputCh5Percentage = commonData.settingData.analogInputChPercentage;
                                break;

                            case 5:
                                commonData.settingData.analogInputCh6Percentage = commonData.settingData.analogInputChPercentage;
                                break;

                            case 6:
                                commonData.settingData.analogInputCh7Percentage = commonData.settingData.analogInputChPercentage;
                                break;

                            case 7:
                                commonData.settingData.analogInputCh8Percentage = commonData.settingData.analogInputChPercentage;
                                break;
                        }
                        // The UI is notified whether or not a channel slot was updated, including
                        // for an unmatched ChSelected.
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendAInputSetupPercent); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendDInputSetupPercent:
                    {
                        // This uses the same zero-based mapping as the analog branch: 0 goes into
                        // digitalInputCh1Percentage and 7 into digitalInputCh8Percentage. Unlike
                        // the analog branch, it does not notify the UI afterwards.
                        APIGetDInputSetupPercent(ref commonData.settingData.digitalInputChPercentage);

                        switch (commonData.settingData.digitalInputChPercentage.ChSelected)
                        {
                            case 0:
                                commonData.settingData.digitalInputCh1Percentage = commonData.settingData.digitalInputChPercentage;
                                break;

                            case 1:
                                commonData.settingData.digitalInputCh2Percentage = commonData.settingData.digitalInputChPercentage;
                                break;

                            case 2:
                                commonData.settingData.digitalInputCh3Percentage = commonData.settingData.digitalInputChPercentage;
                                break;

                            case 3:
                                commonData.settingData.digitalInputCh4Percentage = commonData.settingData.digitalInputChPercentage;
                                break;

                            case 4:
                                commonData.settingData.digitalInputCh5Percentage = commonData.settingData.digitalInputChPercentage;
                                break;

                            case 5:
                                commonData.settingData.digitalInputCh6Percentage = commonData.settingData.digitalInputChPercentage;
                                break;

                            case 6:
                                commonData.settingData.digitalInputCh7Percentage = commonData.settingData.digitalInputChPercentage;
                                break;

                            case 7:
                                commonData.settingData.digitalInputCh8Percentage = commonData.settingData.digitalInputChPercentage;
                                break;
                        }
                    }
                    break;

                case commonData.commandID.cmdSendChEqState:
                    {
                        // Output channel EQ replies carry one band at a time. Band is 1-based, and
                        // ChSelected is a one-bit mask per channel, from 0x01 for channel 1 up to
                        // 0x80 for channel 8. Example: ChSelected 0x04 with Band 3 stores the
                        // structure at chEqState3[2].
                        APIGetChEqState(ref commonData.settingData.chEqState);
                        int band = commonData.settingData.chEqState.Band;
                        // The upper bound comes from chEqState1, which initCommData sizes to 10,
                        // and it is used for all eight channels. Band 11 or more is logged and the
                        // method leaves.
                        if (band > commonData.settingData.chEqState1.Length)
                        {
                            Console.WriteLine("\n Invalid chEQ data ,commonData.settingData.chEqState.ChSelected:" + commonData.settingData.chEqState.ChSelected + " band:" + band + " Q:" + commonData.settingData.inEqState.Peaking_Q);
                            // This returns from the whole method, not just from the case, so an
                            // oversized band produces no UI notification.
                            return;
                        }

                        // A mask with more than one bit set, such as 0x03 or 0x81, matches no case
                        // and reaches the default.
                        switch (commonData.settingData.chEqState.ChSelected)
                        {
                            case 0x01:
                                commonData.settingData.chEqState1[band - 1] = commonData.settingData.chEqState;
                                break;

                            case 0x02:
                                commonData.settingData.chEqState2[band - 1] = commonData.settingData.chEqState;
                                break;

                            case 0x04:
                                commonData.settingData.chEqState3[band - 1] = commonData.settingData.chEqState;
                                break;

                            case 0x08:
                                commonData.settingData.chEqState4[band - 1] = commonData.settingData.chEqState;
                                break;

                            case 0x10:
                                commonData.settingData.chEqState5[band - 1] = commonData.settingData.chEqState;
                                break;

                            case 0x20:
                                commonData.settingData.chEqState6[band - 1] = commonData.settingData.chEqState;
                                break;

                            case 0x40:
                                commonData.settingData.chEqState7[band - 1] = commonData.settingData.chEqState;
                                break;

                            case 0x80:
                                commonData.settingData.chEqState8[band - 1] = commonData.settingData.chEqState;
                                break;

                            // An unmatched mask is logged and then still reaches the notification
                            // below, because this default uses break rather than return.
                            default:
                                Console.WriteLine("\n commonData.commandID.cmdSendInEqState>> wrong ! commonData.settingData.chEqState.ChSelected:" + commonData.settingData.inEqState.ChSelected);
                                break;
                        }

                        // The UI is told even when no per-channel array was written, so a handler
                        // should not assume that a numbered array changed.
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendChEqState); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendInEqState:
                    {
                        // Input EQ replies use the same one-bit channel masks and 1-based bands as
                        // output EQ, but each input channel array holds 21 bands. Example:
                        // ChSelected 0x80 with Band 21 writes inEqState8[20].
                        APIGetIhEqState(ref commonData.settingData.inEqState);
                        int band = commonData.settingData.inEqState.Band;
                        // The bound is inEqState1's length, which is 21 after initCommData, and it
                        // is applied to all eight input channels.
                        if (band > commonData.settingData.inEqState1.Length)
                        {
                            Console.WriteLine("\n Invalid inEQ data ,commonData.settingData.inEqState.ChSelected:" + commonData.settingData.inEqState.ChSelected + " inEQband:" + band);
                            return;
                        }

                        switch (commonData.settingData.inEqState.ChSelected)
                        {
                            case 0x01:
                                commonData.settingData.inEqState1[band - 1] = commonData.settingData.inEqState;
                                break;

                            case 0x02:
                                commonData.settingData.inEqState2[band - 1] = commonData.settingData.inEqState;
                                break;

                            case 0x04:
                                commonData.settingData.inEqState3[band - 1] = commonData.settingData.inEqState;
                                break;

                            case 0x08:
                                commonData.settingData.inEqState4[band - 1] = commonData.settingData.inEqState;
                                break;

                            case 0x10:
                                commonData.settingData.inEqState5[band - 1] = commonData.settingData.inEqState;
                                break;

                            case 0x20:
                                commonData.settingData.inEqState6[band - 1] = commonData.settingData.inEqState;
                                break;

                            case 0x40:
                                commonData.settingData.inEqState7[band - 1] = commonData.settingData.inEqState;
                                break;

                            case 0x80:
                                commonData.settingData.inEqState8[band - 1] = commonData.settingData.inEqState;
                                break;

                            default:
                                Console.WriteLine("\n commonData.commandID.cmdSendInEqState>> wrong ! commonData.settingData.inEqState.ChSelected:" + commonData.settingData.inEqState.ChSelected);
                                // Unlike the output EQ branch, an unmatched mask returns here, so
                                // the UI is not notified for it.
                                return;
                        }

                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendInEqState); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendCopyParameter:
                    {
                        // The copy parameter structure is read as one value into
                        // settingData.copyParamter before the UI is notified.
                        APIGetCopyParameter(ref commonData.settingData.copyParamter);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendCopyParameter);    //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendHiSlopeMode:
                    {
                        // In the filter mode, slope and frequency branches, ChSelected is 1-based
                        // (1 to 8), not a bit mask. Example: ChSelected 3 copies the mode into
                        // highLowPassMode3. The mode branch ends without a UI notification.
                        APIGetHighLowPassMode(ref commonData.settingData.highLowPassMode);

                        switch (commonData.settingData.highLowPassMode.ChSelected)
                        {
                            case 1:
                                commonData.settingData.highLowPassMode1 = commonData.settingData.highLowPassMode;
                                break;

                            case 2:
                                commonData.settingData.highLowPassMode2 = commonData.settingData.highLowPassMode;
                                break;

                            case 3:
                                commonData.settingData.highLowPassMode3 = commonData.settingData.highLowPassMode;
                                break;

                            case 4:
                                commonData.settingData.highLowPassMode4 = commonData.settingData.highLowPassMode;
                                break;

                            case 5:
                                commonData.settingData.highLowPassMode5 = commonData.settingData.highLowPassMode;
                                break;

                            case 6:
                                commonData.settingData.highLowPassMode6 = commonData.settingData.highLowPassMode;
                                break;

                            case 7:
                                commonData.settingData.highLowPassMode7 = commonData.settingData.highLowPassMode;
                                break;

                            case 8:
                                commonData.settingData.highLowPassMode8 = commonData.settingData.highLowPassMode;
                                break;
                        }
                    }
                    break;

                case commonData.commandID.cmdSendHiSlope:
                    {
                        // Example: ChSelected 5 copies the slope into highSlope5. Values outside 1
                        // to 8 leave every numbered slot untouched, and only the scratch field
                        // highSlope changes.
                        APIGetHighSlope(ref commonData.settingData.highSlope);

                        switch (commonData.settingData.highSlope.ChSelected)
                        {
                            case 1:
                                commonData.settingData.highSlope1 = commonData.settingData.highSlope;
                                break;

                            case 2:
                                commonData.settingData.highSlope2 = commonData.settingData.highSlope;
                                break;

                            case 3:
                                commonData.settingData.highSlope3 = commonData.settingData.highSlope;
                                break;

                            case 4:
                                commonData.settingData.highSlope4 = commonData.settingData.highSlope;
                                break;

                            case 5:
                                commonData.settingData.highSlope5 = commonData.settingData.highSlope;
                                break;

                            case 6:
                                commonData.settingData.highSlope6 = commonData.settingData.highSlope;
                                break;

                            case 7:
                                commonData.settingData.highSlope7 = commonData.settingData.highSlope;
                                break;

                            case 8:
                                commonData.settingData.highSlope8 = commonData.settingData.highSlope;
                                break;
                        }
                        // Notification happens after the slot copy, whether or not a slot matched.
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendHiSlope); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendHiFreq:
                    {
                        // The mapping is the same 1-based one as in the slope branch, storing into
                        // highFreq1 through highFreq8 before cmdSendHiFreq is reported.
                        APIGetHighFreq(ref commonData.settingData.highFreq);

                        switch (commonData.settingData.highFreq.ChSelected)
                        {
                            case 1:
                                commonData.settingData.highFreq1 = commonData.settingData.highFreq;
                                break;

                            case 2:
                                commonData.settingData.highFreq2 = commonData.settingData.highFreq;
                                break;

                            case 3:
                                commonData.settingData.highFreq3 = commonData.settingData.highFreq;
                                break;

                            case 4:
                                commonData.settingData.highFreq4 = commonData.settingData.highFreq;
                                break;

                            case 5:
                                commonData.settingData.highFreq5 = commonData.settingData.highFreq;
                                break;

                            case 6:
                                commonData.settingData.highFreq6 = commonData.settingData.highFreq;
                                break;

                            case 7:
                                commonData.settingData.highFreq7 = commonData.settingData.highFreq;
                                break;

                            case 8:
                                commonData.settingData.highFreq8 = commonData.settingData.highFreq;
                                break;
                        }

                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendHiFreq); //回调应立即调用      
                    }
                    break;

                case commonData.commandID.cmdSendLoSlope:
                    {
                        // Low-pass slope replies follow the high slope pattern, going into
                        // lowSlope1 through lowSlope8 with ChSelected counted from 1.
                        APIGetLowSlope(ref commonData.settingData.lowSlope);

                        switch (commonData.settingData.lowSlope.ChSelected)
                        {
                            case 1:
                                commonData.settingData.lowSlope1 = commonData.settingData.lowSlope;
                                break;

                            case 2:
                                commonData.settingData.lowSlope2 = commonData.settingData.lowSlope;
                                break;

                            case 3:
                                commonData.settingData.lowSlope3 = commonData.settingData.lowSlope;
                                break;

                            case 4:
                                commonData.settingData.lowSlope4 = commonData.settingData.lowSlope;
                                break;

                            case 5:
                                commonData.settingData.lowSlope5 = commonData.settingData.lowSlope;
                                break;

                            case 6:
                                commonData.settingData.lowSlope6 = commonData.settingData.lowSlope;
                                break;

                            case 7:
                                commonData.settingData.lowSlope7 = commonData.settingData.lowSlope;
                                break;

                            case 8:
                                commonData.settingData.lowSlope8 = commonData.settingData.lowSlope;
                                break;
                        }
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendLoSlope); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendLoFreq:
                    {
                        // Low-pass frequency replies use the same 1-based mapping, into lowFreq1
                        // through lowFreq8, followed by a cmdSendLoFreq notification.
                        APIGetLowFreq(ref commonData.settingData.lowFreq);

                        switch (commonData.settingData.lowFreq.ChSelected)
                        {
                            case 1:
                                commonData.settingData.lowFreq1 = commonData.settingData.lowFreq;
                                break;

                            case 2:
                                commonData.settingData.lowFreq2 = commonData.settingData.lowFreq;
                                break;
                            case 3:
                                commonData.settingData.lowFreq3 = commonData.settingData.lowFreq;
                                break;

                            case 4:
                                commonData.settingData.lowFreq4 = commonData.settingData.lowFreq;
                                break;

                            case 5:
                                commonData.settingData.lowFreq5 = commonData.settingData.lowFreq;
                                break;

                            case 6:
                                commonData.settingData.lowFreq6 = commonData.settingData.lowFreq;
                                break;
                            case 7:
                                commonData.settingData.lowFreq7 = commonData.settingData.lowFreq;
                                break;

                            case 8:
                                commonData.settingData.lowFreq8 = commonData.settingData.lowFreq;
                                break;
                        }
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendLoFreq); //回调应立即调用         
                    }
                    break;

                case commonData.commandID.cmdSendChAllSlope:
                    {
                        // All four getters run before any numbered slot is written, so the scratch
                        // fields lowFreq, lowSlope, highFreq and highSlope are complete when the
                        // switch copies them.
                        APIGetLowFreq(ref commonData.settingData.lowFreq);
                        APIGetLowSlope(ref commonData.settingData.lowSlope);
                        APIGetHighFreq(ref commonData.settingData.highFreq);
                        APIGetHighSlope(ref commonData.settingData.highSlope);

                        // The slot is chosen by lowFreq.ChSelected alone, and all four structures
                        // are written to that channel. Example: lowFreq.ChSelected 2 writes
                        // lowFreq2, lowSlope2, highFreq2 and highSlope2, whatever ChSelected the
                        // other three structures carry.
                        switch (commonData.settingData.lowFreq.ChSelected)
                        {
                            case 1:
                                commonData.settingData.lowFreq1 = commonData.settingData.lowFreq;
                                commonData.settingData.lowSlope1 = commonData.settingData.lowSlope;
                                commonData.settingData.highFreq1 = commonData.settingData.highFreq;
                                commonData.settingData.highSlope1 = commonData.settingData.highSlope;
                                break;

                            case 2:
                                commonData.settingData.lowFreq2 = commonData.settingData.lowFreq;
                                commonData.settingData.lowSlope2 = commonData.settingData.lowSlope;
                                commonData.settingData.highFreq2 = commonData.settingData.highFreq;
                                commonData.settingData.highSlope2 = commonData.settingData.highSlope;
                                break;

                            case 3:
                                commonData.settingData.lowFreq3 = commonData.settingData.lowFreq;
                                commonData.settingData.lowSlope3 = commonData.settingData.lowSlope;
                                commonData.settingData.highFreq3 = commonData.settingData.highFreq;
                                commonData.settingData.highSlope3 = commonData.settingData.highSlope;
                                break;

                            case 4:
                                commonData.settingData.lowFreq4 = commonData.settingData.lowFreq;
                                commonData.settingData.lowSlope4 = commonData.settingData.lowSlope;
                                commonData.settingData.highFreq4 = commonData.settingData.highFreq;
                                commonData.settingData.highSlope4 = commonData.settingData.highSlope;
                                break;

                            case 5:
                                commonData.settingData.lowFreq5 = commonData.settingData.lowFreq;
                                commonData.settingData.lowSlope5 = commonData.settingData.lowSlope;
                                commonData.settingData.highFreq5 = commonData.settingData.highFreq;
                                commonData.settingData.highSlope5 = commonData.settingData.highSlope;
                                break;

                            case 6:
                                commonData.settingData.lowFreq6 = commonData.settingData.lowFreq;
                                commonData.settingData.lowSlope6 = commonData.settingData.lowSlope;
                                commonData.settingData.highFreq6 = commonData.settingData.highFreq;
                                commonData.settingData.highSlope6 = commonData.settingData.highSlope;
                                break;

                            case 7:
                                commonData.settingData.lowFreq7 = commonData.settingData.lowFreq;
                                commonData.settingData.lowSlope7 = commonData.settingData.lowSlope;
                                commonData.settingData.highFreq7 = commonData.settingData.highFreq;
                                commonData.settingData.highSlope7 = commonData.settingData.highSlope;
                                break;

                            case 8:
                                commonData.settingData.lowFreq8 = commonData.settingData.lowFreq;
                                commonData.settingData.lowSlope8 = commonData.settingData.lowSlope;
                                commonData.settingData.highFreq8 = commonData.settingData.highFreq;
                                commonData.settingData.highSlope8 = commonData.settingData.highSlope;
                                break;
                        }
                        //回调应立即调用     
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendChAllSlope);
                    }
                    break;

                case commonData.commandID.cmdSendChMuteState:
                    {
                        // Channel mute is stored as one structure in settingData.chMuteState.
                        // There is no per-channel fan-out in this branch.
                        APIGetChMuteState(ref commonData.settingData.chMuteState);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendChMuteState);  //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendPhase180:
                    {
                        // Phase uses one-bit channel masks, like the EQ branches, from 0x01 for
                        // chPhase1801 up to 0x80 for chPhase1808. Example: ChSelected 0x10 writes
                        // chPhase1805.
                        APIGetChPhase180(ref commonData.settingData.chPhase180);

                        switch (commonData.settingData.chPhase180.ChSelected)
                        {
                            case 0x01:
                                commonData.settingData.chPhase1801 = commonData.settingData.chPhase180;
                                break;

                            case 0x02:
                                commonData.settingData.chPhase1802 = commonData.settingData.chPhase180;
                                break;

                            case 0x04:
                                commonData.settingData.chPhase1803 = commonData.settingData.chPhase180;
                                break;

                            case 0x08:
                                commonData.settingData.chPhase1804 = commonData.settingData.chPhase180;
                                break;

                            case 0x10:
                                commonData.settingData.chPhase1805 = commonData.settingData.chPhase180;
                                break;

                            case 0x20:
                                commonData.settingData.chPhase1806 = commonData.settingData.chPhase180;
                                break;

                            case 0x40:
                                commonData.settingData.chPhase1807 = commonData.settingData.chPhase180;
                                break;

                            case 0x80:
                                commonData.settingData.chPhase1808 = commonData.settingData.chPhase180;
                                break;
                        }
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendPhase180); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendDelay:
                    {
                        // Delay uses the same one-bit masks, so ChSelected 0x40 writes chDelay7.
                        // An unmatched mask updates only the scratch field chDelay.
                        APIGetChDelay(ref commonData.settingData.chDelay);

                        switch (commonData.settingData.chDelay.ChSelected)
                        {
                            case 0x01:
                                commonData.settingData.chDelay1 = commonData.settingData.chDelay;
                                break;

                            case 0x02:
                                commonData.settingData.chDelay2 = commonData.settingData.chDelay;
                                break;

                            case 0x04:
                                commonData.settingData.chDelay3 = commonData.settingData.chDelay;
                                break;

                            case 0x08:
                                commonData.settingData.chDelay4 = commonData.settingData.chDelay;
                                break;

                            case 0x10:
                                commonData.settingData.chDelay5 = commonData.settingData.chDelay;
                                break;

                            case 0x20:
                                commonData.settingData.chDelay6 = commonData.settingData.chDelay;
                                break;

                            case 0x40:
                                commonData.settingData.chDelay7 = commonData.settingData.chDelay;
                                break;

                            case 0x80:
                                commonData.settingData.chDelay8 = commonData.settingData.chDelay;
                                break;
                        }
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendDelay); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendDistance:
                    {
                        // Distance uses the same masks as delay, 0x01 to 0x80 for chDistance1 to
                        // chDistance8. This branch does not notify the UI.
                        APIGetChDistance(ref commonData.settingData.chDistance);

                        switch (commonData.settingData.chDistance.ChSelected)
                        {
                            case 0x01:
                                commonData.settingData.chDistance1 = commonData.settingData.chDistance;
                                break;

                            case 0x02:
                                commonData.settingData.chDistance2 = commonData.settingData.chDistance;
                                break;

                            case 0x04:
                                commonData.settingData.chDistance3 = commonData.settingData.chDistance;
                                break;

                            case 0x08:
                                commonData.settingData.chDistance4 = commonData.settingData.chDistance;
                                break;

                            case 0x10:
                                commonData.settingData.chDistance5 = commonData.settingData.chDistance;
                                break;

                            case 0x20:
                                commonData.settingData.chDistance6 = commonData.settingData.chDistance;
                                break;

                            case 0x40:
                                commonData.settingData.chDistance7 = commonData.settingData.chDistance;
                                break;

                            case 0x80:
                                commonData.settingData.chDistance8 = commonData.settingData.chDistance;
                                break;
                        }
                    }
                    break;

                case commonData.commandID.cmdSendCH1Level:
                    {
                        // Each of the eight channel level ids has its own getter, its own field
                        // from ch1Level to ch8Level, and its own notification. Nothing is shared
                        // between them.
                        APIGetCH1Level(ref commonData.settingData.ch1Level);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendCH1Level); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendCH2Level:
                    {
                        APIGetCH2Level(ref commonData.settingData.ch2Level);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendCH2Level); //回调应立即调用                         
                    }
                    break;

                case commonData.commandID.cmdSendCH3Level:
                    {
                        APIGetCH3Level(ref commonData.settingData.ch3Level);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendCH3Level); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendCH4Level:
                    {
                        APIGetCH4Level(ref commonData.settingData.ch4Level);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendCH4Level); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendCH5Level:
                    {
                        APIGetCH5Level(ref commonData.settingData.ch5Level);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendCH5Level); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendCH6Level:
                    {
                        APIGetCH6Level(ref commonData.settingData.ch6Level);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendCH6Level); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendCH7Level:
                    {
                        APIGetCH7Level(ref commonData.settingData.ch7Level);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendCH7Level); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendCH8Level:
                    {
                        APIGetCH8Level(ref commonData.settingData.ch8Level);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendCH8Level); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdAskCurUiIdParameter:
                    {
                        // The requested id is read into curEqParameter.ByteEqType. The UI is
                        // notified only when that byte is 0x04 and the driver reports data ready
                        // for type 0. Because && short-circuits, APIGetDataIsReady is not called
                        // at all for any other byte value.
                        APIGetRequstParameter(ref commonData.settingData.curEqParameter.ByteEqType);
                        if (commonData.settingData.curEqParameter.ByteEqType == 0x04 &&  (APIGetDataIsReady(0) == true))
                        {
                            mCbk.DLLUpdateUI(commonData.commandID.cmdAskCurUiIdParameter); //回调应立即调用     
                        }
                    }
                    break;

                case commonData.commandID.cmdAskMCUVersion:
                    {
                        // Version and type are read in two separate calls before a single
                        // notification, so the UI handler can read both mcuVer and mcuType.
                        APIGetMcuVersion(ref commonData.settingData.mcuVer);
                        APIGetMcuType(ref commonData.settingData.mcuType);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdAskMCUVersion); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendUpdateMemory:
                    {
                        // No data is read for this id; the UI is only told that it arrived.
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendUpdateMemory); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendCurScene:
                    {
                        // The current scene is a 16-bit value, read into settingData.curScene
                        // through a ushort reference.
                        APIGetCurScene(ref commonData.settingData.curScene);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendCurScene); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendAMPStatus:
                    {
                        // The amplifier status arrives as one structure that replaces
                        // settingData.ampStatus before notification.
                        APIGetAMPStatus(ref commonData.settingData.ampStatus);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendAMPStatus); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendPowerOnTime:
                    {
                        // Power-on and power-off times are each read as one whole structure
                        // through their own getter before the matching notification.
                        APIGetPowerOnTime(ref commonData.settingData.powerOnTime);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendPowerOnTime); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendPowerOffTime:
                    {
                        APIGetPowerOffTime(ref commonData.settingData.powerOffTime);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendPowerOffTime); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdSendResetToFactory:
                    {
                        // The reset structure replaces settingData.resetToFactory before the UI is
                        // told.
                        APIGetResetToFactory(ref commonData.settingData.resetToFactory);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdSendResetToFactory); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdMcuSend40HzGain:
                    {
                        // The gain reply is a single byte stored in settingData.gain40Hz before
                        // the UI is told.
                        APIGet40HzGain(ref commonData.settingData.gain40Hz);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdMcuSend40HzGain); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdMcuSendClip:
                    {
                        // Clip data is a single byte stored in settingData.clipData before the UI
                        // is told.
                        APIGetClip(ref commonData.settingData.clipData);
                        mCbk.DLLUpdateUI(commonData.commandID.cmdMcuSendClip); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdMcuUpgrade:
                    {
                        // The upgrade and comm-port ids carry no data read here, so the UI handler
                        // must fetch whatever it needs itself.
                        mCbk.DLLUpdateUI(commonData.commandID.cmdMcuUpgrade); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdMcuSendAvailableCommPort:
                    {
                        mCbk.DLLUpdateUI(commonData.commandID.cmdMcuSendAvailableCommPort); //回调应立即调用     
                    }
                    break;

                case commonData.commandID.cmdMcuSendSceneName:
                    {
                        // The buffer holds a length byte, a 1-based scene number and then the name
                        // bytes. Example: bData[0] = 7 and bData[1] = 3 give a name length of 5
                        // and index 2, with the name taken from bData[2] through bData[6].
                        byte[] bData = new byte[12];
                        APIGetSceneName(ref bData);

                        // The length byte counts the two header bytes, so 2 is subtracted. A value
                        // of 2 gives 0 and the reply is dropped. Any length above
                        // commonData.MAX_SCENE_NAME_LEN is dropped too, and neither case notifies
                        // the UI. The copy below also needs 2 + length to fit within the 12-byte
                        // buffer.
                        byte length = (byte)((bData[0] - 2));
                        if ((length <= 0) || (length > commonData.MAX_SCENE_NAME_LEN))
                            break;

                        byte[] name = new byte[length];
                        // The index is stored in settingData before the range check, so a rejected
                        // reply still leaves its out-of-range value in curSceneNameIdx.
                        commonData.settingData.curSceneNameIdx = (byte)(bData[1] - 1);
                        // allSceneName holds 10 entries. A scene number of 0 or above 10 gives an
                        // index of 10 or more, and the reply is dropped.
                        if (commonData.settingData.curSceneNameIdx >= commonData.MAX_SCENE_COUNT)    //arrary size:10
                            break;
                        // Exactly length bytes are copied, starting after the two header bytes,
                        // into a name array of that exact size.
                        Array.Copy(bData, 2, name, 0, length);
                        // Encoding.Default decodes with the process default encoding: the ANSI
                        // code page on .NET Framework and UTF-8 on .NET Core. The same bytes can
                        // therefore give different text depending on the runtime.
                        commonData.settingData.allSceneName[commonData.settingData.curSceneNameIdx] = System.Text.Encoding.Default.GetString(name);
                        // The UI is told only after the name is stored at its index, so a handler
                        // can read allSceneName[curSceneNameIdx].
                        mCbk.DLLUpdateUI(commonData.commandID.cmdMcuSendSceneName); //回调应立即调用     

                    }
                    break;

                //“上发setup拷贝预设 (PreSetOK)”, this command is useless , so it is ignored
                case commonData.commandID.cmdSendUpLoadPreset:
                //"回复：请求写scene参数表 (cmdAskReset_Eq)"
                case commonData.commandID.cmdAskReset_Eq:
                //"回复 : 请求写边频参数表 (cmdAskReset_Filter)"
                case commonData.commandID.cmdAskReset_Filter:
                    // These three ids are accepted silently: nothing is read, nothing is logged
                    // and the UI is not told, unlike the ids grouped below.
                    break;

                //error handling
                case commonData.commandID.cmdSendSpeAna:
                // These ids share the default branch with any id that has no case. They are logged
                // with their numeric value, and nothing is read or reported to the UI.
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
                case commonData.commandID.cmdSendNolinkAppCol:
                case commonData.commandID.cmdSendlinkAppCol:
                case commonData.commandID.cmdSendHandingCol:
                case commonData.commandID.cmdSendRTAPlayStopState:
                case commonData.commandID.cmdSendRTACollectSpeed:
                default:
                    // The numeric id is printed rather than the enum name, so an id with no named
                    // member still shows up in console output.
                    Console.WriteLine("\n UIDataReceivedProcess() default ,u16CmdId:" + u16CmdID);
                    break;
            }//switch end
        }


        ///数据错误或回应状态
        public static void UIShowOnUnline(commonData.commandID cmdId)
        {
            // This is the same guard as in UIDataReceivedProcess: without a callback the id is
            // dropped.
            if (mCbk == null)
            {
                return;
            }

            // The given id is forwarded to the UI without reading any driver data, so the UI
            // handler acts on the id alone.
            mCbk.DLLUpdateUI(cmdId); //call back the event   
        }
       

        #endregion


        /// <summary>
        /// Array 8<br />Bytes:Main Vol
        /// </summary>
        /// <param name="mainVol"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMainVolume(ref byte mainVol);

        /// <summary>
        /// This is a thin pass-through: the native getter writes the byte straight into the
        /// variable the caller referenced.
        /// </summary>
        public static void APIGetMainVolume(ref byte mainVol)
        {
            GetMainVolume(ref mainVol);
        }//APIGetMainVolume end

        /// <summary>
        /// Array 8<br />Bytes:Main Vol
        /// </summary>
        /// <param name="mainVol"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMainVolume(byte mainVol);

        /// <summary>
        /// Setters in this class share a pattern. The native setter is called first and, for most
        /// of them, the matching command id is then written into commonData.curCmdAPToMcu.
        /// </summary>
        public static void APISetMainVolume(byte mainVol)
        {
            SetMainVolume(mainVol);
            // The id is stored after the native call, so it always names the most recent command
            // sent. The next setter that records an id overwrites it, and setters that record none
            // leave the previous id in place.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendMainVolume;
        }//APISetMainVolume end

        //////////////////////////
        #region Mute State

        /// <summary>
        /// Array 8<br />Bytes:muteState
        /// </summary>
        /// <param name="muteState"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMuteState(ref byte muteState);

        /// <summary>
        /// Array 8<br />Bytes:muteState
        /// </summary>
        /// <param name="muteState"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMuteState(byte muteState);

        /// <summary>
        /// The mute getter is a pass-through whose native call writes the byte directly into the
        /// referenced variable.
        /// </summary>
        public static void APIGetMuteState(ref byte muteState)
        {
            GetMuteState(ref muteState);
        }//APIGetMuteState end


        public static void APISetMuteState(byte muteState)
        {
            // The value is passed by value, and the native setter receives a copy of the byte.
            SetMuteState(muteState);
            // The recorded id is cmdSendMuteState, the same id that the mute reply branch in
            // UIDataReceivedProcess handles.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendMuteState;
        }//APISetMuteState end

        #endregion

        //////////////////////////
        #region Sub Level
        /// <summary>
        /// Array 5<br />Bytes:Sub Level
        /// </summary>
        /// <param name="subLevel"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSubLevel(ref byte subLevel);

        public static void APIGetSubLevel(ref byte subLevel)
        {
            // The native getter fills subLevel through its reference, with no checks on the
            // managed side.
            GetSubLevel(ref subLevel);
        }//APIGetSubLevel end


        /// <summary>
        /// Array 5<br />Bytes:Sub Level
        /// </summary>
        /// <param name="subLevel"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSubLevel(byte subLevel);

        public static void APISetSubLevel(byte subLevel)
        {
            // The native call comes before the id is recorded, so curCmdAPToMcu only changes after
            // the driver has accepted the call.
            SetSubLevel(subLevel);
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendSubLevel;
        }//APISetSubLevel end

        #endregion
        //////////////////////////
        #region Input Source

        /// <summary>
        /// Array 5<br />Bytes:Input source
        /// </summary>
        /// <param name="inputSrc"></param>

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetInputSource(ref byte inputSrc);

        public static void APIGetInputSource(ref byte inputSrc)
        {
            // The input source byte is written by the native getter directly into inputSrc.
            GetInputSource(ref inputSrc);
        }//APIGetInputSource end

        /// <summary>
        /// Array 5<br />Bytes:Input source
        /// </summary>
        /// <param name="inputSrc"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInputSource(byte inputSrc);

        public static void APISetInputSource(byte inputSrc)
        {
            SetInputSource(inputSrc);
            // The recorded id is cmdSendInputSource, which is also the id the UI receives for
            // signal-level replies.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendInputSource;
        }//APISetInputSource end

        #endregion

        //////////////////////////
        #region Link Complete

        /// <summary>
        /// Array 8<br />Bytes:Link complete
        /// </summary>
        /// <param name="linkComplete"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetLinkComplete(ref byte linkComplete);

        /// <summary>
        /// Array 8<br />Bytes:Link complete
        /// </summary>
        /// <param name="linkComplete"></param>

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLinkComplete(byte linkComplete);

        public static void APIGetLinkComplete(ref byte linkComplete)
        {
            // The link state byte is filled by the native getter through the reference.
            GetLinkComplete(ref linkComplete);
        }//APIGetLinkComplete end

        public static void APISetLinkComplete(byte linkComplete)
        {
            SetLinkComplete(linkComplete);
            // The recorded id is cmdSendLinkComplete, the same id the link reply branch reports.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendLinkComplete;
        }//APISetLinkComplete end
        
        //格式：输出通道的 40Hz 的 EQ 增益
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Get40HzGain(ref byte gain40Hz);

        public static void APIGet40HzGain(ref byte gain40Hz)
        {
            // The 40Hz gain and clip getters have no setter counterpart in this class, so no
            // command id is ever recorded for them.
            Get40HzGain(ref gain40Hz);
        }//APIGet40HzGain end
        //格式：输出通道的 Clip 指示信号
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetClip(ref byte clipData);

        public static void APIGetClip(ref byte clipData)
        {
            // The clip byte is written by the native getter directly into the variable passed in.
            GetClip(ref clipData);
        }//APIGetClip end

        #endregion           
        //////////////////////////
        #region Input Level
        /// <summary>
        /// Array 5<br />Bytes:inputCh
        /// </summary>
        /// <param name="inputCh"></param>
        /// <param name="inptLevel"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetInputLevel(ref byte inputCh, ref byte inptLevel);

        public static void APIGetInputLevel(ref byte inputCh, ref byte inptLevel)
        {
            // Channel and level come back together in one native call, which the reply dispatcher
            // relies on to file the level into the right pair slot.
            GetInputLevel(ref inputCh, ref inptLevel);
        }//APIGetInputLevel end

        /// <summary>
        /// Array 5<br />Bytes:inputCh
        /// </summary>
        /// <param name="inputCh"></param>
        /// <param name="inptLevel"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInputLevel(byte inputCh, byte inptLevel);

        public static void APISetInputLevel(byte inputCh, byte inptLevel)
        {
            SetInputLevel(inputCh, inptLevel);
            // Recording cmdSendInputLevel ties this call to the reply branch that fans out into
            // the 12, 34, 56 and LR slots.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendInputLevel;
        }//APISetInputLevel end

        #endregion 
        ////////////////////////////
        #region Manager select  preset

        /// <summary>
        /// Array 9<br />Bytes:preset type ,preset mode
        /// </summary>
        /// <param name="presetType"></param>
        /// <param name="presetMode"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetManagerPreset(ref byte presetType, ref byte presetMode);

        public static void APIGetManagerPreset(ref byte presetType, ref byte presetMode)
        {
            // Type and mode are both filled in one native call through two references.
            GetManagerPreset(ref presetType, ref presetMode);
        }//APIGetManagerPreset end

        /// <summary>
        /// Array 9<br />Bytes:preset type ,preset mode
        /// </summary>
        /// <param name="presetType"></param>
        /// <param name="presetMode"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetManagerPreset(byte presetType, byte presetMode);

        public static void APISetManagerPreset(byte presetType, byte presetMode)
        {
            SetManagerPreset(presetType, presetMode);
            // The recorded id is cmdSendManagerPreset, matching the preset reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendManagerPreset;
        }//APISetManagerPreset end

        #endregion 
        //////////////////////////
        #region Manager  save preset

        /// <summary>
        /// Array 9<br />Bytes:save preset type ,save preset mode
        /// </summary>
        /// <param name="savePresetType"></param>
        /// <param name="savePresetMode"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSavePreset(ref byte savePresetType, ref byte savePresetMode);

        public static void APIGetSavePreset(ref byte savePresetType, ref byte savePresetMode)
        {
            // Save type and mode are returned together through two references.
            GetSavePreset(ref savePresetType, ref savePresetMode);
        }//APIGetSavePreset end

        /// <summary>
        /// Array 9<br />Bytes:save preset type ,save preset mode
        /// </summary>
        /// <param name="savePresetType"></param>
        /// <param name="savePresetMode"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSavePreset(byte savePresetType, byte savePresetMode);

        public static void APISetSavePreset(byte savePresetType, byte savePresetMode)
        {
            SetSavePreset(savePresetType, savePresetMode);
            // The recorded id is cmdSendSavePreset, matching the save reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendSavePreset;
        }//APISetSavePreset end

        #endregion 
        //////////////////////////
        #region Manager delete preset

        /// <summary>
        /// Array 9<br />Bytes:delete preset type ,delete preset mode
        /// </summary>
        /// <param name="delPresetType"></param>
        /// <param name="delPresetMode"></param>

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetDeletePreset(ref byte delPresetType, ref byte delPresetMode);

        public static void APIGetDeletePreset(ref byte delPresetType, ref byte delPresetMode)
        {
            // Delete type and mode are returned together through two references.
            GetDeletePreset(ref delPresetType, ref delPresetMode);
        }//APIGetDeletePreset end

        /// <summary>
        /// Array 9<br />Bytes:delete preset type ,delete preset mode
        /// </summary>
        /// <param name="delPresetType"></param>
        /// <param name="delPresetMode"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDeletePreset(byte delPresetType, byte delPresetMode);

        public static void APISetDeletePreset(byte delPresetType, byte delPresetMode)
        {
            SetDeletePreset(delPresetType, delPresetMode);
            // The recorded id is cmdSendDeletePreset, matching the delete reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendDeletePreset;
        }//APISetDeletePreset end

        #endregion 
        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetAskUpLoadPreset(ref byte askUpLoadPresetType, ref byte askUpLoadPresetMode);

        public static void APIGetAskUpLoadPreset(ref byte askUpLoadPresetType, ref byte askUpLoadPresetMode)
        {
            // The upload-preset type and mode are read as two bytes in one native call.
            GetAskUpLoadPreset(ref askUpLoadPresetType, ref askUpLoadPresetMode);
        }//APIGetAskUpLoadPreset end

        /// <summary>
        /// Array 10<br />Bytes:ask uploadPreset type ,uploadPreset mode
        /// </summary>
        /// <param name="askUpLoadPresetType"></param>
        /// <param name="askUpLoadPresetMode"></param>

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAskUpLoadPreset(byte askUpLoadPresetType, byte askUpLoadPresetMode);

        public static void APISetAskUpLoadPreset(byte askUpLoadPresetType, byte askUpLoadPresetMode)
        {
            SetAskUpLoadPreset(askUpLoadPresetType, askUpLoadPresetMode);
            // The recorded id is cmdSendUpLoadPreset, an id that the reply dispatcher accepts
            // without reading or notifying.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendUpLoadPreset;
        }//APISetAskUpLoadPreset end

        //////////////////////////


        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetExtControlSwitch(ref byte extControlSwitch);

        public static void APIGetExtControlSwitch(ref byte extControlSwitch)
        {
        }//APIGetExtControlSwitch end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetExtControlSwitch(byte extControlSwitch);

        public static void APISetExtControlSwitch(byte extControlSwitch)
        {
            // Unlike most setters here, this one records no command id, so curCmdAPToMcu keeps
            // whatever id was stored before.
            SetExtControlSwitch(extControlSwitch);
        }//APISetExtControlSwitch end
                
        /// <summary>
        /// Array 6<br />Bytes:Max input Level
        /// </summary>
        /// <param name="maxInputLevel"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMaxInputLevel(ref byte maxInputLevel);

        public static void APIGetMaxInputLevel(ref byte maxInputLevel)
        {
            // The max input level byte is filled by the native getter through the reference.
            GetMaxInputLevel(ref maxInputLevel);
        }//APIGetMaxInputLevel end

        /// <summary>
        /// Array 6<br />Bytes:Max input Level
        /// </summary>
        /// <param name="maxInputLevel"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMaxInputLevel(byte maxInputLevel);

        public static void APISetMaxInputLevel(byte maxInputLevel)
        {
            SetMaxInputLevel(maxInputLevel);
            // The recorded id is cmdSendMaxInputLevel; replies with that id are stored but do not
            // notify the UI.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendMaxInputLevel;
        }//APISetMaxInputLevel end

        /// <summary>
        /// Array 7<br />Bytes:Max output Level
        /// </summary>
        /// <param name="maxOutputLevel"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMaxOutputLevel(ref byte maxOutputLevel);

        public static void APIGetMaxOutputLevel(ref byte maxOutputLevel)
        {
            // The max output level byte is filled by the native getter through the reference.
            GetMaxOutputLevel(ref maxOutputLevel);
        }//APIGetMaxOutputLevel end

        /// <summary>
        /// Array 7<br />Bytes:Max output Level
        /// </summary>
        /// <param name="maxOutputLevel"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMaxOutputLevel(byte maxOutputLevel);

        public static void APISetMaxOutputLevel(byte maxOutputLevel)
        {
            SetMaxOutputLevel(maxOutputLevel);
            // The recorded id is cmdSendMaxOutputLevel; replies with that id are stored but do not
            // notify the UI.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendMaxOutputLevel;
        }//APISetMaxOutputLevel end

        /// <summary>
        /// Array 8<br />Bytes:Speaker Assign
        /// </summary>
        /// <param name="speakerAssign"></param>
        //输出喇叭的类型//Output Ch,"a.speaker type"
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSpeakerAssign(IntPtr speakerAssign);

        public static void APIGetSpeakerAssign(ref commonData._SpeakerAssign speakerAssign)
        {
            // An unmanaged block of the structure's marshaled size is allocated; AllocHGlobal does
            // not clear it. The incoming value of speakerAssign is never passed to native code,
            // and only the output is used.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._SpeakerAssign)));
            // The native getter writes the structure into the block it is given.
            GetSpeakerAssign(ptr);
            // PtrToStructure builds a new managed value from the block and assigns it through the
            // ref parameter, replacing the caller's value entirely.
            speakerAssign = (commonData._SpeakerAssign)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._SpeakerAssign));

            // The block is freed straight after the copy. The managed result is a separate copy
            // and does not point into the freed block.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }

        /// <summary>
        /// Array 8<br />Bytes:Speaker Assign
        /// </summary>
        /// <param name="speakerAssign"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSpeakerAssign(IntPtr speakerAssign);

        public static void APISetSpeakerAssign(ref commonData._SpeakerAssign speakerAssign)
        {
        
            // The setter works in the reverse direction: the structure is marshaled into the block
            // first, and the native setter then reads it.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._SpeakerAssign)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(speakerAssign, ptr, true);
            SetSpeakerAssign(ptr);
            // The block is freed as soon as the native setter returns, so native code must not
            // keep the pointer past the call.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendSpeakerAssign, even though the two lines below queue a
            // high-frequency command to follow.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendSpeakerAssign;

            //combined commands ,send " cmdSendHiFreq" after this time eom.
            commonData.bCombinedCmd = true;
            commonData.cmdAPToMcuToBeSend = commonData.commandID.cmdSendHiFreq;
            
        }//APISetSpeakerAssign end
     
        //输出通道的 Slop(斜率和频率
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSpeakerFrepSlop(IntPtr allFrepSlop);

        //保存预设THD+N（SETUP主页面上的平滑测试功能）使用
        //输出通道的 Slop(斜率和频率)
        //音量控制：Array 6<br />Bytes:Slop  Command ID : 23<br />
        //切换到通讯连接页面和其他页面时，此命令代替getchslope命令
        public static void APISeSpeakerFrepSlop(ref commonData._AllFreqAndSlop allFrepSlop)
        {
            // The full slope and frequency structure is marshaled into a block and handed to the
            // native setter. No command id is recorded here.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._AllFreqAndSlop)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(allFrepSlop, ptr, true);
            SetSpeakerFrepSlop(ptr);
            // The block is freed right after the native call returns.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISeSpeakerFrepSlop end


        /// <summary>
        /// Array 8<br />Bytes:Analog Input Ch Percentage channel
        /// </summary>
        /// <param name="analogInChPercentage"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetAInputSetupPercent(IntPtr analogInChPercentage);

        public static void APIGetAInputSetupPercent(ref commonData._AnalogInputChannelPercentage analogInChPercentage)
        {
            // This getter uses the same allocate, fill, copy and free sequence, sized for the
            // analog percentage structure.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._AnalogInputChannelPercentage)));
            GetAInputSetupPercent(ptr);
            // The copied structure carries ChSelected, which the reply dispatcher uses as a
            // zero-based channel index.
            analogInChPercentage = (commonData._AnalogInputChannelPercentage)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._AnalogInputChannelPercentage));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetAInputSetupPercent end

        /// <summary>
        /// Array 8<br />Bytes:Analog Input Ch Percentage channel
        /// </summary>
        /// <param name="analogInChPercentage"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAInputSetupPercent(IntPtr analogInChPercentage);

        public static void APISetAInputSetupPercent(ref commonData._AnalogInputChannelPercentage analogInChPercentage)
        {
            // The analog percentage structure is marshaled into the block before the native setter
            // reads it.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._AnalogInputChannelPercentage)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(analogInChPercentage, ptr, true);
            SetAInputSetupPercent(ptr);

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendAInputSetupPercent, the id under which analog percentage
            // replies notify the UI.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendAInputSetupPercent;
        }//APISetAInputSetupPercent end
        #region IdealEQ side

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInputSrcPercent(IntPtr curChFilter);


        /// <summary>
        /// 边频：保存预设THD+N（SETUP主页面上的平滑测试功能）使用
        /// </summary>
        /// <param name="curChFilter"></param>
        public static void APISetInputSrcPercent(ref commonData._CurChFilter curChFilter)
        {
            // Despite its name, this wrapper marshals a _CurChFilter structure. It records no
            // command id.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._CurChFilter)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(curChFilter, ptr, true);
            SetInputSrcPercent(ptr);

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISetInputSrcPercent end

        #endregion 

        /// <summary>
        /// Array 8<br />Bytes:Analog Input Ch Percentage channel
        /// </summary>
        /// <param name="digitalInChPercentage"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetDInputSetupPercent(IntPtr digitalInChPercentage);

        public static void APIGetDInputSetupPercent(ref commonData._DigitalInputChannelPercentage digitalInChPercentage)
        {
            // The digital percentage getter mirrors the analog one, with its own structure size.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._DigitalInputChannelPercentage)));
            GetDInputSetupPercent(ptr);
            digitalInChPercentage = (commonData._DigitalInputChannelPercentage)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._DigitalInputChannelPercentage));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetDInputSetupPercent end
        /// <summary>
        /// Array 8<br />Bytes:Analog Input Ch Percentage channel
        /// </summary>
        /// <param name="digitalInChPercentage"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDInputSetupPercent(IntPtr digitalInChPercentage);

        public static void APISetDInputSetupPercent(ref commonData._DigitalInputChannelPercentage digitalInChPercentage)
        {
            // The digital percentage structure is marshaled and passed to the native setter, then
            // the block is freed.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._DigitalInputChannelPercentage)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(digitalInChPercentage, ptr, true);
            SetDInputSetupPercent(ptr);

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendDInputSetupPercent; its replies are filed by channel but
            // do not notify the UI.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendDInputSetupPercent;
        }//APISetDInputSetupPercent end

        //输入通道的上的EQ点
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetIhEqState(IntPtr IhEqState);

        public static void APIGetIhEqState(ref commonData._InChEqState IhEqState)
        {
            // Input EQ and output EQ share the _InChEqState layout, so one structure type serves
            // both kinds of channel in both directions.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._InChEqState)));
            GetIhEqState(ptr);
            // The new value replaces IhEqState, including its Band and ChSelected, which the
            // dispatcher then uses to pick the array slot.
            IhEqState = (commonData._InChEqState)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._InChEqState));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetIhEqState(IntPtr IhEqState);

        public static void APISetInEqState(ref commonData._InChEqState IhEqState)
        {
            // Setting an input EQ point marshals one band's structure, carrying its own ChSelected
            // and Band.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._InChEqState)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(IhEqState, ptr, true);
            SetIhEqState(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendInEqState, matching the input EQ reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendInEqState;
        }
        /// <summary>
        /// 喇叭通道的上的EQ点
        /// </summary>
        /// <param name="ChEqState"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetChEqState(IntPtr ChEqState);

        public static void APIGetChEqState(ref commonData._InChEqState ChEqState)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._InChEqState)));
            // This getter uses the same _InChEqState layout as the input EQ getter but a different
            // native function.
            GetChEqState(ptr);
            ChEqState = (commonData._InChEqState)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._InChEqState));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetChEqState end
        /// <summary>
        /// 对应调音页面，设置喇叭通道的EQ点，
        /// </summary>
        /// <param name="ChEqState"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetChEqState(IntPtr ChEqState);

        public static void APISetChEqState(ref commonData._InChEqState ChEqState)
        {
            // One output EQ band is marshaled per call, so setting several bands takes several
            // calls.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._InChEqState)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(ChEqState, ptr, true);
            SetChEqState(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendChEqState, matching the output EQ reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendChEqState;
        }//APISetChEqState end

        //格式：拷贝功能，拷贝源通道，拷贝目标通道
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCopyParameter(IntPtr copyParameter);

        public static void APIGetCopyParameter(ref commonData._CopyParameter copyParameter)
        {
            // The copy parameter structure is copied out whole through the temporary block.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._CopyParameter)));
            GetCopyParameter(ptr);
            copyParameter = (commonData._CopyParameter)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._CopyParameter));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetCopyParameter end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCopyParameter(IntPtr copyParameter);

        public static void APISetCopyParameter(ref commonData._CopyParameter copyParameter)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._CopyParameter)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(copyParameter, ptr, true);
            SetCopyParameter(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendCopyParameter, matching the copy reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendCopyParameter;
        }//APISetCopyParameter end
        //格式：高通/低通滤波器需互相紧连按顺序设置为：高通模式，高通斜率，高通频率，低通模式，低通斜率，低通频率
        //上OEM页面显示不同色调以提醒设置顺序
        //// 高低通滤波器模式：
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetHighLowPassMode(IntPtr highLowPassMode);

        public static void APIGetHighLowPassMode(ref commonData._HighLowPassMode highLowPassMode)
        {
            // The mode structure comes back whole, with a 1-based ChSelected that the dispatcher
            // uses to pick highLowPassMode1 through highLowPassMode8.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._HighLowPassMode)));
            GetHighLowPassMode(ptr);
            highLowPassMode = (commonData._HighLowPassMode)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._HighLowPassMode));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetHighLowPassMode end

        /// <summary>
        /// 边频切换时先查询获取通道号和滤波器模式
        /// </summary>
        /// <param name="highLowPassMode"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetHighLowPassMode(IntPtr highLowPassMode);

        public static void APISetHighLowPassMode(ref commonData._HighLowPassMode highLowPassMode)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._HighLowPassMode)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(highLowPassMode, ptr, true);
            SetHighLowPassMode(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendHiSlopeMode, the id under which mode replies are filed.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendHiSlopeMode;
        }//APISetHighLowPassMode end
        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetHighSlope(IntPtr highSlope);

        /// <summary>
        /// 高低通滤波器斜率
        /// </summary>
        /// <param name="highSlope"></param>
        public static void APIGetHighSlope(ref commonData._HighSlope highSlope)
        {
            // The high slope structure is copied out whole through the temporary block.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._HighSlope)));
            GetHighSlope(ptr);
            highSlope = (commonData._HighSlope)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._HighSlope));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetHighSlope end
        /// <summary>
        /// 高低通滤波器斜率
        /// </summary>
        /// <param name="highSlope"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetHighSlope(IntPtr highSlope);

        public static void APISetHighSlope(ref commonData._HighSlope highSlope)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._HighSlope)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(highSlope, ptr, true);
            SetHighSlope(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendHiSlope, matching the high slope reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendHiSlope;
        }//APISetHighSlope end
        //格式：取边频频点标称值，此命令还可切换到当前通道
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetHighFreq(IntPtr highFreq);

        public static void APIGetHighFreq(ref commonData._HighFreq highFreq)
        {
            // The high frequency structure comes back through the temporary block, with its
            // frequency split across FreqH and FreqL.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._HighFreq)));
            GetHighFreq(ptr);
            highFreq = (commonData._HighFreq)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._HighFreq));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetHighFreq end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetHighFreq(IntPtr highFreq);

        public static void APISetHighFreq(ref commonData._HighFreq highFreq)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._HighFreq)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(highFreq, ptr, true);
            SetHighFreq(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendHiFreq, the same command that APISetSpeakerAssign queues
            // as its follow-up.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendHiFreq;
        }//APISetHighFreq end

        //格式：高低通滤波器斜率
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetLowSlope(IntPtr lowSlope);

        public static void APIGetLowSlope(ref commonData._LowSlope lowSlope)
        {
            // The low slope structure is copied out whole through the temporary block.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._LowSlope)));
            GetLowSlope(ptr);
            lowSlope = (commonData._LowSlope)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._LowSlope));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetLowSlope end
        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLowSlope(IntPtr lowSlope);

        public static void APISetLowSlope(ref commonData._LowSlope lowSlope)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._LowSlope)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(lowSlope, ptr, true);
            SetLowSlope(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendLoSlope, matching the low slope reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendLoSlope;
        }//APISetLowSlope end
        //格式：取边频频点标称值，此命令还可切换到当前通道
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetLowFreq(IntPtr lowFrq);

        public static void APIGetLowFreq(ref commonData._LowFreq lowFrq)
        {
            // The low frequency structure comes back through the temporary block. Its ChSelected
            // also picks the slot for all four filter values in the combined reply.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._LowFreq)));
            GetLowFreq(ptr);
            lowFrq = (commonData._LowFreq)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._LowFreq));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetLowFreq end
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLowFreq(IntPtr lowFrq);

        public static void APISetLowFreq(ref commonData._LowFreq lowFrq)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._LowFreq)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(lowFrq, ptr, true);
            SetLowFreq(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendLoFreq, matching the low frequency reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendLoFreq;
        }//APISetLowFreq end


        // 通道静音设置 
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetChMuteState(IntPtr chMuteState);

        public static void APIGetChMuteState(ref commonData._ChMuteState chMuteState)
        {
            // Channel mute comes back as one structure, with no per-channel fan-out afterwards.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._ChMuteState)));
            GetChMuteState(ptr);
            chMuteState = (commonData._ChMuteState)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._ChMuteState));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetChMuteState end
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetChMuteState(IntPtr chMuteState);

        public static void APISetChMuteState(ref commonData._ChMuteState chMuteState)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._ChMuteState)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(chMuteState, ptr, true);
            SetChMuteState(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendChMuteState, matching the mute reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendChMuteState;
        }//APISetChMuteState end

        //// 通道相位设置 
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetChPhase180(IntPtr chPhase180);

        public static void APIGetChPhase180(ref commonData._ChPhase180 chPhase180)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._ChPhase180)));
            GetChPhase180(ptr);
            // The phase structure's ChSelected is a one-bit mask, which the dispatcher maps to
            // chPhase1801 through chPhase1808.
            chPhase180 = (commonData._ChPhase180)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._ChPhase180));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetChPhase180 end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetChPhase180(IntPtr chPhase180);

        public static void APISetChPhase180(ref commonData._ChPhase180 chPhase180)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._ChPhase180)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(chPhase180, ptr, true);
            SetChPhase180(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendPhase180, matching the phase reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendPhase180;
        }//APISetChPhase180 end
        //通道延时设置
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetChDelay(IntPtr chDelay);

        public static void APIGetChDelay(ref commonData._ChDelay chDelay)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._ChDelay)));
            GetChDelay(ptr);
            // The delay structure comes back with DelayH and DelayL bytes and a one-bit channel
            // mask.
            chDelay = (commonData._ChDelay)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._ChDelay));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetChDelay end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetChDelay(IntPtr chDelay);

        public static void APISetChDelay(ref commonData._ChDelay chDelay)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._ChDelay)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(chDelay, ptr, true);
            SetChDelay(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendDelay, matching the delay reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendDelay;
        }//APISetChDelay end
        //通道距离设置
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        //格式：通道距离(单位:毫米)
        public static extern void GetChDistance(IntPtr chDistance);

        public static void APIGetChDistance(ref commonData._ChDistance chDistance)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._ChDistance)));
            GetChDistance(ptr);
            // The distance structure comes back whole; the dispatcher files it by one-bit mask
            // without notifying the UI.
            chDistance = (commonData._ChDistance)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._ChDistance));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetChDistance end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetChDistance(IntPtr chDistance);

        public static void APISetChDistance(ref commonData._ChDistance chDistance)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._ChDistance)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(chDistance, ptr, true);
            SetChDistance(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendDistance, the id under which distance replies are filed.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendDistance;
        }//APISetChDistance end
        //输抵通道电平显示(按248个灯格方式
        #region CH1
        /// <summary>
        ///CH1 16Bytes:电平显示
        /// </summary>
        /// <param name="level"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCH1Level(ref byte level);

        public static void APIGetCH1Level(ref byte level)
        {
            // Each channel level getter writes one byte through its reference, and each channel
            // has its own native import.
            GetCH1Level(ref level);
        }//APIGetCH1Level end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCH1Level(byte level);

        public static void APISetCH1Level(byte level)
        {
            SetCH1Level(level);
            // Each channel level setter records its own id, from cmdSendCH1Level to
            // cmdSendCH8Level, matching the reply branch for that channel.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendCH1Level;
        }//APISetCH1Level end
        #endregion

        #region CH2
        /// <summary>
        ///CH2 16Bytes:电平显示
        /// </summary>
        /// <param name="level"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCH2Level(ref byte level);

        public static void APIGetCH2Level(ref byte level)
        {
            // Channel 2 follows the channel 1 pattern with its own native getter.
            GetCH2Level(ref level);
        }//APIGetCH2Level end
        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCH2Level(byte level);

        public static void APISetCH2Level(byte level)
        {
            SetCH2Level(level);
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendCH2Level;
        }//APISetCH2Level end

        #endregion

        #region CH3
        /// <summary>
        ///CH3 16Bytes:电平显示
        /// </summary>
        /// <param name="level"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCH3Level(ref byte level);

        public static void APIGetCH3Level(ref byte level)
        {
            // Channel 3 follows the channel 1 pattern with its own native getter.
            GetCH3Level(ref level);
        }//APIGetCH3Level end
        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCH3Level(byte level);

        public static void APISetCH3Level(byte level)
        {
            SetCH3Level(level);
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendCH3Level;
        }//APISetCH3Level end

        #endregion 

        #region CH4

        /// <summary>
        ///CH4 16Bytes:电平显示
        /// </summary>
        /// <param name="level"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCH4Level(ref byte level);

        public static void APIGetCH4Level(ref byte level)
        {
            // Channel 4 follows the channel 1 pattern with its own native getter.
            GetCH4Level(ref level);
        }//APIGetCH4Level end
        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCH4Level(byte level);

        public static void APISetCH4Level(byte level)
        {
            SetCH4Level(level);
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendCH4Level;
        }//APISetCH4Level end
        #endregion

        #region CH5
        /// <summary>
        ///CH5 16Bytes:电平显示
        /// </summary>
        /// <param name="level"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCH5Level(ref byte level);

        public static void APIGetCH5Level(ref byte level)
        {
            // Channel 5 follows the channel 1 pattern with its own native getter.
            GetCH5Level(ref level);
        }//APIGetCH5Level end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCH5Level(byte level);

        public static void APISetCH5Level(byte level)
        {
            SetCH5Level(level);
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendCH5Level;
        }//APISetCH5Level end

        #endregion

        #region CH6
        /// <summary>
        ///CH6 16Bytes:电平显示
        /// </summary>
        /// <param name="level"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCH6Level(ref byte level);

        public static void APIGetCH6Level(ref byte level)
        {
            // Channel 6 follows the channel 1 pattern with its own native getter.
            GetCH6Level(ref level);
        }//APIGetCH6Level end
        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCH6Level(byte level);

        public static void APISetCH6Level(byte level)
        {
            SetCH6Level(level);
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendCH6Level;
        }//APISetCH6Level end
        #endregion
        #region CH7
        /// <summary>
        ///CH7 16Bytes:电平显示
        /// </summary>
        /// <param name="level"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCH7Level(ref byte level);

        public static void APIGetCH7Level(ref byte level)
        {
            // Channel 7 follows the channel 1 pattern with its own native getter.
            GetCH7Level(ref level);
        }//APIGetCH7Level end
        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCH7Level(byte level);

        public static void APISetCH7Level(byte level)
        {
            SetCH7Level(level);
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendCH7Level;
        }//APISetCH7Level end
        #endregion
        #region CH8
        /// <summary>
        ///CH8 16Bytes:电平显示
        /// </summary>
        /// <param name="level"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCH8Level(ref byte level);

        public static void APIGetCH8Level(ref byte level)
        {
            // Channel 8 follows the channel 1 pattern with its own native getter.
            GetCH8Level(ref level);
        }//APIGetCH8Level end
        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCH8Level(byte level);

        public static void APISetCH8Level(byte level)
        {
            SetCH8Level(level);
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendCH8Level;
        }//APISetCH8Level end
        #endregion

        //请求当前 UI ID 参数 (cmdAskCurUiIdParameter)  指令格式: byte格式: 请求的UI的 ID 值 
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetRequstParameter(ref byte requstParameter);

        public static void APIGetRequstParameter(ref byte requstParameter)
        {
            // The requested id byte is written by the native getter. The dispatcher reads it into
            // curEqParameter.ByteEqType to decide whether to notify.
            GetRequstParameter(ref requstParameter);
        }//APIGetRequstParameter end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRequstParameter(byte requstParameter);

        public static void APISetRequstParameter(byte requstParameter)
        {
            SetRequstParameter(requstParameter);
            // The recorded id is cmdAskCurUiIdParameter, whose replies reach the UI only for 0x04
            // with data ready.
            commonData.curCmdAPToMcu = commonData.commandID.cmdAskCurUiIdParameter;
        }//APISetRequstParameter end
        //格式：请求写 Scene 参数表 (cmdAskReset_Eq) 的参数表里存放喇叭通道的配置参数 和存放输入通道的配置参数 和喇叭通道EQ参数表
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCurEqParameter(IntPtr curEqParameter);

        public static void APIGetCurEqParameter(ref commonData._CurEqParameter curEqParameter)
        {
            // The whole EQ parameter table structure is copied out through one temporary block.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._CurEqParameter)));
            GetCurEqParameter(ptr);
            curEqParameter = (commonData._CurEqParameter)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._CurEqParameter));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetCurEqParameter end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCurEqParameter(IntPtr curEqParameter);

        public static void APISetCurEqParameter(ref commonData._CurEqParameter curEqParameter)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._CurEqParameter)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(curEqParameter, ptr, true);
            SetCurEqParameter(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdAskReset_Eq, which the reply dispatcher accepts silently.
            commonData.curCmdAPToMcu = commonData.commandID.cmdAskReset_Eq;
        }//APISetCurEqParameter end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void RestoreCurEqParameter(IntPtr curEqParameter);

        public static void APIRestoreCurEqParameter(ref commonData._CurEqParameter curEqParameter)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._CurEqParameter)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(curEqParameter, ptr, true);
            // Restore marshals the table the same way as set, but through a different native
            // function.
            RestoreCurEqParameter(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // Restore records the same id as set, so curCmdAPToMcu alone cannot tell which of the
            // two was issued last.
            commonData.curCmdAPToMcu = commonData.commandID.cmdAskReset_Eq;
        }//APIRestoreCurEqParameter end
        //格式：请求边频参数处理值 (cmdAskReset_Filter) 的参数表里存放喇叭通道的边频滤波器(高低通滤波器，通道类型,参数)
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCurChFilter(IntPtr curChFilter);

        public static void APIGetCurChFilter(ref commonData._CurChFilter curChFilter)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._CurChFilter)));
            GetCurChFilter(ptr);
            // The filter table structure is copied out whole through the temporary block.
            curChFilter = (commonData._CurChFilter)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._CurChFilter));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetCurChFilter end

        /// <summary>
        ///请求边频参数处理值 (cmdAskReset_Filter) 的参数表里存放喇叭通道的边频滤波器(高低通滤波器，通道类型,参数)
        /// </summary>
        /// <param name="curChFilter"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCurChFilter(IntPtr curChFilter);

        public static void APISetCurChFilter(ref commonData._CurChFilter curChFilter)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._CurChFilter)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(curChFilter, ptr, true);
            SetCurChFilter(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdAskReset_Filter, which the reply dispatcher accepts silently.
            commonData.curCmdAPToMcu = commonData.commandID.cmdAskReset_Filter;
        }//APISetCurChFilter end

        /// <summary>
        /// RTA
        /// </summary>
        /// <param name="curRtaId"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCurRtaId(ref byte curRtaId);

        public static void APIGetCurRtaId(ref byte curRtaId)
        {
            // The RTA id byte is written by the native getter through the reference.
            GetCurRtaId(ref curRtaId);
        }//APIGetCurRtaId end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCurRtaId(byte curRtaId);

        public static void APISetCurRtaId(byte curRtaId)
        {
            SetCurRtaId(curRtaId);
            // The recorded id is cmdSendSpeAna; replies with that id fall into the logging default
            // of the dispatcher.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendSpeAna;
        }//APISetCurRtaId end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMicData();

        public static void APIGetMicData(ref byte curRtaId)
        {
            GetMicData();
        }//APIGetMicData end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMicData();

        public static void APISetMicData(byte curRtaId)
        {
            SetMicData();
            // The recorded id is cmdSendSpeAnaMic, another id that the dispatcher only logs.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendSpeAnaMic;
        }//APISetMicData end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetRTAType(IntPtr rtaType);

        public static void APIGetRTAType(ref commonData._RTAType rtaType)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._RTAType)));
            GetRTAType(ptr);
            // The RTA type structure is copied out whole through the temporary block.
            rtaType = (commonData._RTAType)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._RTAType));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetRTAType end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRTAType(IntPtr rtaType);

        public static void APISetRTAType(ref commonData._RTAType rtaType)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._RTAType)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(rtaType, ptr, true);
            SetRTAType(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // The recorded id is cmdSendSpeAnaDigAno, also handled only by logging in the
            // dispatcher.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendSpeAnaDigAno;
        }//APISetRTAType end

        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSpdifPercent(IntPtr spdifPercent);

        public static void APIGetSpdifPercent(ref commonData._SpdifPercent spdifPercent)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._SpdifPercent)));
            GetSpdifPercent(ptr);
            // The SPDIF percentage structure is copied out whole through the temporary block.
            spdifPercent = (commonData._SpdifPercent)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._SpdifPercent));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetSpdifPercent end

        /// <summary>
        /// 获取设置预设页面功能：数字直通和数字传感选择
        /// </summary>
        /// <param name="spdifPercent"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSpdifPercent(IntPtr spdifPercent);

        public static void APISetSpdifPercent(ref commonData._SpdifPercent spdifPercent)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._SpdifPercent)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(spdifPercent, ptr, true);
            // The SPDIF setter records no command id, so the previous value of curCmdAPToMcu
            // stays.
            SetSpdifPercent(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISetSpdifPercent end

        //格式：RGB565格式-主音量颜色
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMainVolCol(IntPtr mainVolColor);

        public static void APIGetMainVolCol(ref commonData._Color mainVolColor)
        {
            // The four colour getters all use the _Color layout with this same allocate, fill,
            // copy and free pattern.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Color)));
            GetMainVolCol(ptr);
            mainVolColor = (commonData._Color)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._Color));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetMainVolCol end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMainVolCol(IntPtr mainVolColor);

        public static void APISetMainVolCol(ref commonData._Color mainVolColor)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Color)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(mainVolColor, ptr, true);
            // The colour setters pass the marshaled _Color to native code and record no command
            // id.
            SetMainVolCol(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISetMainVolCol end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSUBVolCol(IntPtr subVolColor);

        public static void APIGetSUBVolCol(ref commonData._Color subVolColor)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Color)));
            // The sub volume colour uses the same _Color layout as the main volume colour.
            GetSUBVolCol(ptr);
            subVolColor = (commonData._Color)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._Color));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetSUBVolCol end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSUBVolCol(IntPtr subVolColor);

        public static void APISetSUBVolCol(ref commonData._Color subVolColor)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Color)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(subVolColor, ptr, true);
            // No command id is recorded after setting the sub volume colour.
            SetSUBVolCol(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISetSUBVolCol end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMemoryACol(IntPtr memoryAColor);

        public static void APIGetMemoryACol(ref commonData._Color memoryAColor)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Color)));
            // The memory A colour is read through the same _Color pattern.
            GetMemoryACol(ptr);
            memoryAColor = (commonData._Color)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._Color));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetMemoryACol end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMemoryACol(IntPtr memoryAColor);

        public static void APISetMemoryACol(ref commonData._Color memoryAColor)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Color)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(memoryAColor, ptr, true);
            // No command id is recorded after setting the memory A colour.
            SetMemoryACol(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISetMemoryACol end

        /// <summary>
        ///格式：RGB565格式-存储器B按钮颜色
        /// </summary>
        /// <param name="memoryBColor"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMemoryBCol(IntPtr memoryBColor);

        public static void APIGetMemoryBCol(ref commonData._Color memoryBColor)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Color)));
            // The memory B colour is read through the same _Color pattern.
            GetMemoryBCol(ptr);
            memoryBColor = (commonData._Color)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._Color));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetMemoryBCol end


        /// <summary>
        /// 格式：RGB565格式-存储器B按钮颜色
        /// </summary>
        /// <param name="memoryBColor"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMemoryBCol(IntPtr memoryBColor);

        public static void APISetMemoryBCol(ref commonData._Color memoryBColor)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Color)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(memoryBColor, ptr, true);
            // No command id is recorded after setting the memory B colour.
            SetMemoryBCol(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISetMemoryBCol end

        //获取设置预设页面SPIDF开启禁止，数字直通开启禁止。 格式: Byte格式:第一个状态数据 Byte格式:第二个状态数据
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSpidfOut(ref byte hwSpidfState, ref byte spidfEnable);

        public static void APIGetSpidfOut(ref byte hwSpidfState, ref byte spidfEnable)
        {
            // Both status bytes come back in one native call through two references.
            GetSpidfOut(ref hwSpidfState, ref spidfEnable);
        }//APIGetSpidfOut end
        /// <summary>
        /// 获取设置预设页面SPIDF开启禁止，数字直通开启禁止。 格式: Byte格式:第一个状态数据 Byte格式:第二个状态数据
        /// </summary>
        /// <param name="hwSpidfState"></param>
        /// <param name="spidfEnable"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSpidfOut(byte hwSpidfState, byte spidfEnable);

        public static void APISetSpidfOut(byte hwSpidfState, byte spidfEnable)
        {
            // This setter records no command id.
            SetSpidfOut(hwSpidfState, spidfEnable);
        }//APISetSpidfOut end
       
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCurScene(ref ushort curScene);

        /// <summary>
        /// 切换场景
        /// </summary>
        /// <param name="curScene"></param>
        public static void APIGetCurScene(ref ushort curScene)
        {
            // The scene number is 16 bits wide, so a ushort reference is passed, and the native
            // side writes two bytes.
            GetCurScene(ref curScene);
        }//APIGetCurScene end

        /// <summary>
        /// 切换场景
        /// </summary>
        /// <param name="curScene"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCurScene(ushort curScene);

        public static void APISetCurScene(ushort curScene)
        {
            SetCurScene(curScene);
            // The recorded id is cmdSendCurScene, matching the scene reply branch.
            commonData.curCmdAPToMcu = commonData.commandID.cmdSendCurScene;
        }//APISetCurScene end
        #region 保存THD+N后的效果
        //切换到对应连接通道页 ,app发送命令 保存THD+N后的效果
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetAllSlopAndFreq(byte level);

        public static void APIGetAllSlopAndFreq(byte level)
        {
            // The byte is passed by value and nothing comes back to the caller.
            GetAllSlopAndFreq(level);
        }//APIGetAllSlopAndFreq end
        #endregion

        /// <summary>
        /// /// 获取CH1~ch8功放监控功能的使能状态
        /// </summary>
        /// <param name="ampStatus"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetAMPStatus(IntPtr ampStatus);

        public static void APIGetAMPStatus(ref commonData._Struct_AMPStatus ampStatus)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Struct_AMPStatus)));
            GetAMPStatus(ptr);
            // The amplifier status structure is copied out whole and replaces ampStatus.
            ampStatus = (commonData._Struct_AMPStatus)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._Struct_AMPStatus));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetAMPStatus end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAMPStatus(IntPtr ampStatus);

        public static void APISetAMPStatus(ref commonData._Struct_AMPStatus ampStatus)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Struct_AMPStatus)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(ampStatus, ptr, true);
            // The amplifier status setter records no command id.
            SetAMPStatus(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISetAMPStatus end
        #region MCU Upgrade
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void McuUpgrade(IntPtr mcuUpdateData);

        public static void APIMcuUpgrade(commonData._Struct_MCUUpdateData mcuUpgradeData)
        {
            int len = 12 + commonData.settingData.mcuUpgradeData.upgradeData.Length;
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(len);

            // Unlike the other wrappers, the free sits in a finally block, so the buffer is
            // released even when marshaling or the native call throws.
            try
            {
                // The upgrade structure is marshaled into the block before the native call reads
                // it.
                System.Runtime.InteropServices.Marshal.StructureToPtr(mcuUpgradeData, ptr, true);
                McuUpgrade(ptr);

            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
            }

        }//APIMcuUpgrade end
        /// <summary>
        /// 功能是kick某一段升级文件
        /// </summary>
        /// <param name="mcuUpdateData"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        //保存用户选择升级文件的文件名称
        public static extern void SetMcuUpgradeFileName(byte[] name);

        public static void APISetMcuUpgradeFileName(byte[] name)
        {
            // A byte array is pinned and passed as a pointer to its first element. No length is
            // passed with it.
            SetMcuUpgradeFileName(name);
        }//APISetMcuUpgradeFileName end
        
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PreMcuUpgrade(byte stage);

        public static void APIPreMcuUpgrade(byte stage)
        {
            // The stage byte is passed by value.
            PreMcuUpgrade(stage);
        }//APIPreMcuUpgrade end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMcuUpgradecurPackageNum(ref int curPackageNum, ref int totalPackageNum);

        public static void APIGetMcuUpgradecurPackageNum(ref int curPackageNum, ref int totalPackageNum)
        {
            // Current and total package counts come back together in one native call through two
            // int references.
            GetMcuUpgradecurPackageNum(ref curPackageNum, ref totalPackageNum);
        }//APIGetMcuUpgradecurPackageNum end

        /// <summary>
        /// "保存预设 (savePreset),调用uiPresetName从存储中读取数据拼接数据包。
        /// 读取文件数据，（文件名、存储器保存地址、每个scene的长度)
        /// 添加retrunbool
        /// true:数据已经从存储中读取.完成.判断是否已经读取了数据
        /// false：没有完成，等待上一次数据
        /// 调用API.xxx中的imported()
        /// </summary>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetDataIsReady(byte bType);

        public static bool APIGetDataIsReady(byte bType)
        {
            // By default a bool return is marshaled as a 4-byte Win32 BOOL: zero reads as false
            // and any other value as true.
            return GetDataIsReady(bType);
        }//APIGetDataIsReady end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ResetOutput(byte bType);

        public static void APIResetOutput(byte bType)
        {
            // The type byte is passed by value, and no result is returned.
            ResetOutput(bType);
        }



        /// <summary>
        /// 导入使用导出的数据
        /// </summary>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ImportToCurScene(byte[] importData, byte pos);

        public static void APIImportToCurScene(byte[] importData, byte pos)
        {
            // The import array is pinned and passed as a pointer together with pos. Its length is
            // not passed.
            ImportToCurScene(importData, pos);
        }//APIImportToCurScene end

        /// <summary>
        /// "导出使用导出的数据
        /// 导出文件"
        /// </summary>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ExportCurSceneToFile(byte[] exportData, byte pos);

        public static void APIExportCurSceneToFile(byte[] exportData, byte pos)
        {
            // The array is pinned for the call, so bytes the native side writes into it are
            // visible to the caller afterwards. The caller must allocate it large enough.
            ExportCurSceneToFile(exportData, pos);
        }//APIExportCurSceneToFile end

        #endregion
        //开机预设时间
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        //格式：开机预设时间
        public static extern void GetPowerOnTime(IntPtr powerOnTime);

        public static void APIGetPowerOnTime(ref commonData._Struct_PowerOnTime powerOnTime)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Struct_PowerOnTime)));
            GetPowerOnTime(ptr);
            // The power-on time structure is copied out whole through the temporary block.
            powerOnTime = (commonData._Struct_PowerOnTime)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._Struct_PowerOnTime));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetPowerOnTime end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPowerOnTime(IntPtr powerOnTime);

        public static void APISetPowerOnTime(ref commonData._Struct_PowerOnTime powerOnTime)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Struct_PowerOnTime)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(powerOnTime, ptr, true);
            // The power-on time setter records no command id.
            SetPowerOnTime(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISetPowerOnTime end
        //关机预设时间
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        //格式：关机预设时间
        public static extern void GetPowerOffTime(IntPtr powerOffTime);

        public static void APIGetPowerOffTime(ref commonData._Struct_PowerOffTime powerOffTime)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Struct_PowerOffTime)));
            GetPowerOffTime(ptr);
            // The power-off time structure is copied out whole through the temporary block.
            powerOffTime = (commonData._Struct_PowerOffTime)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._Struct_PowerOffTime));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetPowerOffTime end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetResetToFactory(IntPtr resetFactory);
        public static void APISetResetToFactory(ref commonData._Struct_ResetToFactory resetFactory)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Struct_ResetToFactory)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(resetFactory, ptr, true);
            // The reset setter records no command id.
            SetResetToFactory(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISetResetToFactory end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetResetToFactory(IntPtr resetFactory);
        public static void APIGetResetToFactory(ref commonData._Struct_ResetToFactory resetFactory)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Struct_ResetToFactory)));
            GetResetToFactory(ptr);
            // The reset structure is copied out whole and replaces resetFactory.
            resetFactory = (commonData._Struct_ResetToFactory)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(commonData._Struct_ResetToFactory));

            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APIGetResetToFactory end

        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        //格式：关机预设时间
        public static extern void SetPowerOffTime(IntPtr powerOffTime);

        public static void APISetPowerOffTime(ref commonData._Struct_PowerOffTime powerOffTime)
        {
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(commonData._Struct_PowerOffTime)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(powerOffTime, ptr, true);
            // The power-off time setter records no command id.
            SetPowerOffTime(ptr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
        }//APISetPowerOffTime end
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetAvailableCommPortFlag(ref byte availableCommPortFlag);

        public static void APIGetAvailableCommPortFlag(ref byte availableCommPortFlag)
        {
            // The port flag byte is written by the native getter through the reference.
            GetAvailableCommPortFlag(ref availableCommPortFlag);
        }//APIGetAvailableCommPortFlag end
        //"Scene Name Process:s
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSceneName(byte[] name);

        public static void APISetSceneName(byte[] name)
        {
            // The name array is pinned and passed as a pointer; its length is not passed.
            SetSceneName(name);
        }//APISetSceneName end
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSceneName(byte[] name);

        public static void APIGetSceneName(ref byte[] name)
        {
            // The array is passed as a pinned pointer, so the native getter fills the caller's
            // existing array, and the ref never replaces it. The dispatcher passes a 12-byte
            // array, and a null array would reach native code as a null pointer.
            GetSceneName(name);
        }//APIGetSceneName end

        //获取MCU版本号
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMcuVersion(ref byte mcuVer);

        /// <summary>
        /// 获取MCU版本号，用于回复cmdAskMCUVersion 请求协议版本号
        /// </summary>
        /// <param name="mcuVer"></param>
        public static void APIGetMcuVersion(ref byte mcuVer)
        {
            // The version byte is written by the native getter through the reference.
            GetMcuVersion(ref mcuVer);
        }//APIGetMcuVersion end



        /// <summary>
        /// 获取处理器平台
        /// </summary>
        /// <param name="mcuType"></param>
        [DllImport("SelsaVikDSPToolDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMcuType(ref byte mcuType);

        public static void APIGetMcuType(ref byte mcuType)
        {
            // The processor type byte is written by the native getter through the reference.
            GetMcuType(ref mcuType);
        }//APIGetMcuType end


        
        #region send message 2 main
        /// <summary>
        /// No CharSet is given, so the DllImport default is ANSI and the runtime binds FindWindowA.
        /// The call returns 0 when no window matches.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// FindWindowEx gets the same ANSI default and also returns 0 when nothing matches.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int FindWindowEx(int hWnd1, int hWnd2, string lpsz1, string lpsz2);
        /// <summary>
        /// lParam is passed by reference, so the address of an int goes to the target window
        /// procedure.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, int wMsg, int wParam, ref int lParam);

        //0x8001退出，0x8002通讯已建立, 0x8003指令解析错误, 0x8004功放故障
        private static void SendMsgToMainForm(int msg)
        {
            // The main window is located by its title "TorbeLio". If it is not found, an exception
            // is thrown rather than the message being dropped.
            int hWnd = FindWindow(null, "TorbeLio");
            if (hWnd == 0)
            {
                throw new Exception("Could not find Main window!");
            }
            // The message is WM_UPDATE_UI, WM_USER + 1. The code is sent both as wParam and
            // through lParam.
            SendMessage(hWnd, commonData.WM_UPDATE_UI, msg, ref msg);
        }

        #endregion

        #region Init commd data
        public static void initChEqData(ref commonData._InChEqState[] chEQ)
        {
            // The ten output EQ band values are each split into a high byte and a low byte when
            // stored.
            int i = 0;
            int[] tmpFreq = { 2500, 3150, 4000, 5000, 6300, 8000, 10000, 12500, 16000, 20000 };

            // Elements 0 to 9 are written, so the array passed in needs at least 10 elements or an
            // IndexOutOfRangeException is thrown. Any elements past 9 are left alone.
            for (i = 0; i < 10; i++)
            {
                // Band numbers are 1-based, matching the band - 1 indexing used when replies are
                // filed in UIDataReceivedProcess.
                chEQ[i].Band = (byte)(i + 1);
                // Example: 12500 is 0x30D4, which gives FreqH 0x30 (48) and FreqL 0xD4 (212).
                chEQ[i].FreqH = (byte)((tmpFreq[i] >> 8) & 0xFF);
                chEQ[i].FreqL = (byte)(tmpFreq[i] & 0xFF);
                // Every band gets the same starting gain bytes (GainH 0, GainL 150) and the same
                // Peaking_Q of 30.
                chEQ[i].GainH = 0;
                chEQ[i].GainL = 150;
                chEQ[i].Peaking_Q = 30;
            }

        }//initChEqData end

        public static void initInEqData(ref commonData._InChEqState[] inEQ)
        {
            int i = 0;
            // The twenty-one input EQ band values use the same high and low byte split as the
            // output EQ values.
            int[] tmpFreq = { 20,25,31,40,50,63,80,100,125,160,200,250,315,400,500,630,800,1000,1250,1600,2000};

            // Elements 0 to 20 are written, so the array needs at least 21 elements.
            for (i = 0; i < 21; i++)
            {
                inEQ[i].Band = (byte)(i + 1);
                // Example: 1250 is 0x04E2, which gives FreqH 4 and FreqL 226. A value under 256,
                // such as 20, gives FreqH 0 and FreqL equal to the value.
                inEQ[i].FreqH = (byte)((tmpFreq[i] >> 8) & 0xFF);
                inEQ[i].FreqL = (byte)(tmpFreq[i] & 0xFF);
                inEQ[i].GainH = 0;
                inEQ[i].GainL = 150;
                inEQ[i].Peaking_Q = 30;
            }

        }//initInEqData end

        private static void initFreqDividerHigh(ref commonData._HighFreq hf, ref commonData._HighSlope hs,byte ch)
        {
                // Channel numbers 1 to 8 map to the one-bit mask 1 << (ch - 1), so ch 6 gives
                // 0x20. Any other ch leaves both structures unchanged. The frequency bytes 0 and
                // 20 combine to 20 under the EQ byte split, and the slope is 0.
                switch (ch)
                {
                    case 1:
                        hf.ChSelected = 0x01;
                        hf.FreqH = 0;
                        hf.FreqL = 20;
                        hs.ChSelected = 0x01;
                        hs.SlopeValue = 0;
                        break;
                    case 2:                                       
                        hf.ChSelected = 0x02;
                        hf.FreqH = 0;
                        hf.FreqL = 20;
                        hs.ChSelected = 0x02;
                        hs.SlopeValue = 0;
                        break;
                    case 3:
                        hf.ChSelected = 0x04;
                        hf.FreqH = 0;
                        hf.FreqL = 20;
                        hs.ChSelected = 0x04;
                        hs.SlopeValue = 0;
                        break;
                    case 4:
                        hf.ChSelected = 0x08;
                        hf.FreqH = 0;
                        hf.FreqL = 20;
                        hs.ChSelected = 0x08;
                        hs.SlopeValue = 0;
                        break;
                    case 5:
                        hf.ChSelected = 0x10;
                        hf.FreqH = 0;
                        hf.FreqL = 20;
                        hs.ChSelected = 0x10;
                        hs.SlopeValue = 0;
                        break;
                    case 6:
                        hf.ChSelected = 0x20;
                        hf.FreqH = 0;
                        hf.FreqL = 20;
                        hs.ChSelected = 0x20;
                        hs.SlopeValue = 0;
                        break;
                    case 7:
                        hf.ChSelected = 0x40;
                        hf.FreqH = 0;
                        hf.FreqL = 20;
                        hs.ChSelected = 0x40;
                        hs.SlopeValue = 0;
                        break;
                    case 8:
                        hf.ChSelected = 0x80;
                        hf.FreqH = 0;
                        hf.FreqL = 20;
                        hs.ChSelected = 0x80;
                        hs.SlopeValue = 0;
                        break;
                }//switch

        }//initFreqDividerHigh end

        private static void initFreqDividerLow(ref commonData._LowFreq lf, ref commonData._LowSlope ls, byte ch)
        {
                // This uses the same channel masks as the high-pass initializer. The bytes 0x4E
                // and 0x20 combine to 0x4E20, which is 20000 under the same split, and the slope
                // is 0.
                switch (ch)
                {
                    case 1:
                        lf.ChSelected = 0x01;
                        lf.FreqH = 0x4e;
                        lf.FreqL = 0x20;
                        ls.ChSelected = 0x01;
                        ls.SlopeValue = 0;
                        break;
                    case 2:                                       
                        lf.ChSelected = 0x02;
                        lf.FreqH = 0x4e;
                        lf.FreqL = 0x20;
                        ls.ChSelected = 0x02;
                        ls.SlopeValue = 0;
                        break;
                    case 3:
                        lf.ChSelected = 0x04;
                        lf.FreqH = 0x4e;
                        lf.FreqL = 0x20;
                        ls.ChSelected = 0x04;
                        ls.SlopeValue = 0;
                        break;
                    case 4:
                        lf.ChSelected = 0x08;
                        lf.FreqH = 0x4e;
                        lf.FreqL = 0x20;
                        ls.ChSelected = 0x08;
                        ls.SlopeValue = 0;
                        break;
                    case 5:
                        lf.ChSelected = 0x10;
                        lf.FreqH = 0x4e;
                        lf.FreqL = 0x20;
                        ls.ChSelected = 0x10;
                        ls.SlopeValue = 0;
                        break;
                    case 6:
                        lf.ChSelected = 0x20;
                        lf.FreqH = 0x4e;
                        lf.FreqL = 0x20;
                        ls.ChSelected = 0x20;
                        ls.SlopeValue = 0;
                        break;
                    case 7:
                        lf.ChSelected = 0x40;
                        lf.FreqH = 0x4e;
                        lf.FreqL = 0x20;
                        ls.ChSelected = 0x40;
                        ls.SlopeValue = 0;
                        break;
                    case 8:
                        lf.ChSelected = 0x80;
                        lf.FreqH = 0x4e;
                        lf.FreqL = 0x20;
                        ls.ChSelected = 0x80;
                        ls.SlopeValue = 0;
                        break;
                }//switch

        }//initFreqDividerLow end
        #region default scene name
        private static void InitSceneName(ref string[] sceneName)
        {
            // Names are copied by index up to defaultSceneName.Length. sceneName must be at least
            // that long, and any extra entries keep their previous values.
            for (int i = 0; i < commonData.defaultSceneName.Length; i++)
            {
                sceneName[i] = commonData.defaultSceneName[i];
            }
        }//InitSceneName end

        #endregion
        /// <summary>
        /// Arrays are created only when null, but their contents are reset on every call. Calling
        /// this again restores the defaults in the same array instances that other code may already
        /// hold.
        /// </summary>
        public static void initCommData()
        {
            #region ChEQ init

            // The output channel arrays are sized 10, the bound that the output EQ reply branch
            // reads from chEqState1.Length.
            if (commonData.settingData.chEqState1 == null)
            {
                commonData.settingData.chEqState1 = new commonData._InChEqState[10];
            }
            initChEqData(ref commonData.settingData.chEqState1);

            if (commonData.settingData.chEqState2 == null)
            {
                commonData.settingData.chEqState2 = new commonData._InChEqState[10];
            }
            initChEqData(ref commonData.settingData.chEqState2);

            if (commonData.settingData.chEqState3 == null)
            {
                commonData.settingData.chEqState3 = new commonData._InChEqState[10];
            }
            initChEqData(ref commonData.settingData.chEqState3);

            if (commonData.settingData.chEqState4 == null)
            {
                commonData.settingData.chEqState4 = new commonData._InChEqState[10];
            }
            initChEqData(ref commonData.settingData.chEqState4);

            if (commonData.settingData.chEqState5 == null)
            {
                commonData.settingData.chEqState5 = new commonData._InChEqState[10];
            }
            initChEqData(ref commonData.settingData.chEqState5);

            if (commonData.settingData.chEqState6 == null)
            {
                commonData.settingData.chEqState6 = new commonData._InChEqState[10];
            }
            initChEqData(ref commonData.settingData.chEqState6);

            if (commonData.settingData.chEqState7 == null)
            {
                commonData.settingData.chEqState7 = new commonData._InChEqState[10];
            }
            initChEqData(ref commonData.settingData.chEqState7);

            if (commonData.settingData.chEqState8 == null)
            {
                commonData.settingData.chEqState8 = new commonData._InChEqState[10];
            }
            initChEqData(ref commonData.settingData.chEqState8);


            #endregion

            #region InEQ init

            // The input arrays are sized 21, the bound the input EQ reply branch reads from
            // inEqState1.Length. An array that already exists keeps its size, and initInEqData
            // needs it to hold at least 21 entries.
            if (commonData.settingData.inEqState1 == null)
            {
                commonData.settingData.inEqState1 = new commonData._InChEqState[21];
            }
            initInEqData(ref commonData.settingData.inEqState1);

            if (commonData.settingData.inEqState2 == null)
            {
                commonData.settingData.inEqState2 = new commonData._InChEqState[21];
            }
            initInEqData(ref commonData.settingData.inEqState2);

            if (commonData.settingData.inEqState3 == null)
            {
                commonData.settingData.inEqState3 = new commonData._InChEqState[21];
            }
            initInEqData(ref commonData.settingData.inEqState3);

            if (commonData.settingData.inEqState4 == null)
            {
                commonData.settingData.inEqState4 = new commonData._InChEqState[21];
            }
            initInEqData(ref commonData.settingData.inEqState4);

            if (commonData.settingData.inEqState5 == null)
            {
                commonData.settingData.inEqState5 = new commonData._InChEqState[21];
            }
            initInEqData(ref commonData.settingData.inEqState5);

            if (commonData.settingData.inEqState6 == null)
            {
                commonData.settingData.inEqState6 = new commonData._InChEqState[21];
            }
            initInEqData(ref commonData.settingData.inEqState6);

            if (commonData.settingData.inEqState7 == null)
            {
                commonData.settingData.inEqState7 = new commonData._InChEqState[21];
            }
            initInEqData(ref commonData.settingData.inEqState7);

            if (commonData.settingData.inEqState8 == null)
            {
                commonData.settingData.inEqState8 = new commonData._InChEqState[21];
            }
            initInEqData(ref commonData.settingData.inEqState8);

            #endregion

            #region high low Filter init
            ////high filter
            initFreqDividerHigh(ref commonData.settingData.highFreq1, ref commonData.settingData.highSlope1, 1);
            // Each numbered pair gets its own channel number, so highFreq3 and highSlope3 receive
            // mask 0x04.
            initFreqDividerHigh(ref commonData.settingData.highFreq2, ref commonData.settingData.highSlope2, 2);
            initFreqDividerHigh(ref commonData.settingData.highFreq3, ref commonData.settingData.highSlope3, 3);
            initFreqDividerHigh(ref commonData.settingData.highFreq4, ref commonData.settingData.highSlope4, 4);
            initFreqDividerHigh(ref commonData.settingData.highFreq5, ref commonData.settingData.highSlope5, 5);
            initFreqDividerHigh(ref commonData.settingData.highFreq6, ref commonData.settingData.highSlope6, 6);
            initFreqDividerHigh(ref commonData.settingData.highFreq7, ref commonData.settingData.highSlope7, 7);
            initFreqDividerHigh(ref commonData.settingData.highFreq8, ref commonData.settingData.highSlope8, 8);

            ////low filter
            initFreqDividerLow(ref commonData.settingData.lowFreq1, ref commonData.settingData.lowSlope1, 1);
            // Each lowFreq and lowSlope slot gets the same mask as its high-pass counterpart, plus
            // the low-pass default bytes.
            initFreqDividerLow(ref commonData.settingData.lowFreq2, ref commonData.settingData.lowSlope2, 2);
            initFreqDividerLow(ref commonData.settingData.lowFreq3, ref commonData.settingData.lowSlope3, 3);
            initFreqDividerLow(ref commonData.settingData.lowFreq4, ref commonData.settingData.lowSlope4, 4);
            initFreqDividerLow(ref commonData.settingData.lowFreq5, ref commonData.settingData.lowSlope5, 5);
            initFreqDividerLow(ref commonData.settingData.lowFreq6, ref commonData.settingData.lowSlope6, 6);
            initFreqDividerLow(ref commonData.settingData.lowFreq7, ref commonData.settingData.lowSlope7, 7);
            initFreqDividerLow(ref commonData.settingData.lowFreq8, ref commonData.settingData.lowSlope8, 8);

            ////delay
            commonData.settingData.chDelay1.DelayH = 0;
            // Only the delay value bytes are zeroed. The ChSelected field of each chDelay slot is
            // not set here.
            commonData.settingData.chDelay1.DelayL = 0;
            commonData.settingData.chDelay2.DelayH = 0;
            commonData.settingData.chDelay2.DelayL = 0;
            commonData.settingData.chDelay3.DelayH = 0;
            commonData.settingData.chDelay3.DelayL = 0;
            commonData.settingData.chDelay4.DelayH = 0;
            commonData.settingData.chDelay4.DelayL = 0;
            commonData.settingData.chDelay5.DelayH = 0;
            commonData.settingData.chDelay5.DelayL = 0;
            commonData.settingData.chDelay6.DelayH = 0;
            commonData.settingData.chDelay6.DelayL = 0;
            commonData.settingData.chDelay7.DelayH = 0;
            commonData.settingData.chDelay7.DelayL = 0;
            commonData.settingData.chDelay8.DelayH = 0;
            commonData.settingData.chDelay8.DelayL = 0;

            #endregion

            #region current scene

            // The current scene goes back to 0 on every call.
            commonData.settingData.curScene = 0;


            #endregion

            #region scene name

            // When missing, the name array is created with MAX_SCENE_COUNT entries, the same bound
            // the scene-name reply checks before writing.
            if (commonData.settingData.allSceneName == null)
            {
                commonData.settingData.allSceneName = new string[commonData.MAX_SCENE_COUNT];
            }

            // The default names overwrite any stored names on every call, including names received
            // from the device.
            InitSceneName(ref commonData.settingData.allSceneName);
            #endregion

        }//initCommData end

        #endregion
    }
}
