/*
 * Writes the channel settings into a file of checksummed command frames and reads such a file back
 * into the channel objects, each on a BackgroundWorker. Saving writes two identifying bytes, then
 * frames for the current scene, channel and input EQ bands, volumes, mute with delay, crossover
 * and speaker type, then a closing mode frame. Importing checks the identifying bytes and scans
 * for frame head bytes. For each frame it either sets GridChannel properties directly or fills
 * commonData.settingData and asks SelsaVikDSPToolAPI to refresh the UI. Both entry points store
 * the path and window in shared fields that the worker and workerCompleted read.
 */
using TorbeLio.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;

namespace TorbeLio.Control
{
    /// <summary>
    /// Holds one save or import at a time: filePath and mWin are replaced by each call and read
    /// later on the worker and completion threads.
    /// </summary>
    class ToolSaveScene
    {
        /// <summary>
        /// Indexed by channel number 0..CH_MAX-1. Saving reads these GridChannel objects and
        /// importing writes into the same objects, since the constructor keeps the caller's list
        /// reference.
        /// </summary>
        List<GridChannel> mChModeList;
        GlobalDevice mDevice;

        /// <summary>
        /// Set by saveSceneData or ImportSceneData just before the worker starts, because the
        /// worker methods take no path argument.
        /// </summary>
        string filePath;
        /// <summary>
        /// May be null; workerCompleted closes it only when set.
        /// </summary>
        WindowAbout mWin;
        public ToolSaveScene(List<GridChannel> channeList,GlobalDevice device)
        {

            mChModeList = channeList;
            mDevice = device;

        }

        /// <summary>
        /// Returns as soon as the worker is started; the file is written on a pool thread and
        /// workerCompleted runs when it ends, successfully or not.
        /// </summary>
        public void saveSceneData(string fileName, WindowAbout win)
        {
            filePath = fileName;
            mWin = win;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += doSaveSceneData;
            worker.RunWorkerCompleted += workerCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Same flow as saveSceneData, but the worker parses the file and pushes values into the
        /// channels and shared settings.
        /// </summary>
        public void ImportSceneData(string fileName, WindowAbout win)
        {
            filePath = fileName;
            mWin = win;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += readSceneData;
            worker.RunWorkerCompleted += workerCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started the worker, so closing the
        /// window here runs on that thread rather than the worker thread. A worker that failed
        /// has its error shown in a tip box.
        /// </summary>
        private void workerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            if (mWin != null)
            {
                mWin.Close();
            }
            if (args.Error != null)
            {
                new WindowAbout(WindowAbout.WType.TIPS3, args.Error.Message).Show();
            }
        }
        /// <summary>
        /// Builds the whole file in memory first and writes it in one step at the end, so a failure
        /// while building leaves any existing file untouched.
        /// </summary>
        private void doSaveSceneData(object sender, DoWorkEventArgs e)
        {
            if (!File.Exists(filePath))
            {
                File.Create(filePath).Close();
            }

            // Next free index in saveData; only the first length bytes are written, so the
            // 4200-byte buffer size does not appear in the file.
            int length = 0;
            byte sum = 0;
            byte[] saveData = new byte[4200];
            // These two identifying bytes precede every frame; readSceneData rejects a file whose
            // first two bytes differ from the running App's values.
            saveData[length++] = (byte)App.getMcuType();
            saveData[length++] = (byte)App.getVersion();
            // Each frame is head1, head2, a size byte, a zero, the command, its payload and a
            // checksum. The size counts every byte after itself, here zero, command, three payload
            // bytes and checksum, giving 6.
            saveData[length++] = Settings.DATALINKHEAD1;
            saveData[length++] = Settings.DATALINKHEAD2;
            saveData[length++] = 6;
            saveData[length++] = 0;
            saveData[length++] = (byte)commonData.commandID.cmdSendMode;
            // The checksum is the wrapping byte sum of the command and payload only; head and size
            // bytes are left out.
            sum += saveData[length - 1];

            saveData[length++] = (byte)mDevice.CurScene;
            sum += saveData[length - 1];
            
            saveData[length++] = 0x00;
            sum += saveData[length - 1];
            saveData[length++] = 0x00;
            sum += saveData[length - 1];
            // Closes the frame with the accumulated sum.
            saveData[length++] = sum;

            // Channel EQ frames, one per channel and band from 21 upward. Each frame is 15 bytes,
            // matching size 12 plus heads and size byte.
            for (byte j = 0; j < GridChannel.CH_MAX; j++)
            {
                // Bands below 21 are written as input EQ frames by the loop further down.
                for (byte i = 21; i < GridChannel.BAND_MAX; i++)
                {
                        sum = 0;
                        saveData[length++] = Settings.DATALINKHEAD1;
                        saveData[length++] = Settings.DATALINKHEAD2;
                        saveData[length++] = 12;
                        saveData[length++] = 0;
                        saveData[length++] = (byte)commonData.commandID.cmdSendChEqState;
                        sum += saveData[length - 1];
                        saveData[length++] = j;
                        sum += saveData[length - 1];
                        // Stored relative to 21, so band 21 goes out as 0; the reader adds 1 to
                        // whatever index it finds.
                        saveData[length++] = (byte)((i - 21) & 0xFF);
                        sum += saveData[length - 1];
                        int curBandFreq = mChModeList[j].Freqs[i];
                        // Frequency is clamped to 20..20000 and written big-endian; for example
                        // 25000 becomes 20000 = 0x4E20, written as 0x4E then 0x20.
                        if (curBandFreq < 20)
                        {
                            curBandFreq = 20;
                        }
                        else if (curBandFreq > 20000)
                        {
                            curBandFreq = 20000;
                        }
                        saveData[length++] = (byte)((curBandFreq >> 8) & 0xFF);
                        sum += saveData[length - 1];
                        saveData[length++] = (byte)((curBandFreq) & 0xFF);
                        sum += saveData[length - 1];
                        // Gain is scaled by 10 and offset by 150, then clamped to 0..250; for
                        // example a gain of 2.5 gives 2.5*10+150 = 175, and -20 gives -50 which is
                        // clamped to 0.
                        int curBandGain = (int)(mChModeList[j].Gains[i] * 10 + 150);
                        if (curBandGain < 0)
                        {
                            curBandGain = 0;
                        }
                        else if (curBandGain > 250)
                        {
                            curBandGain = 250;
                        }
                        saveData[length++] = (byte)((curBandGain >> 8) & 0xFF);
                        sum += saveData[length - 1];
                        saveData[length++] = (byte)((curBandGain) & 0xFF);
                        sum += saveData[length - 1];

                        saveData[length++] = 7;
                        sum += saveData[length - 1];

                        // Q is scaled by 10, cast to byte, then held to 1..100; for example 2.5
                        // becomes 25.
                        byte curQ = (byte)(mChModeList[j].Eqs[i] * 10);
                        if (curQ < 1)
                        {
                            curQ = 1;
                        }
                        else if (curQ > 100)
                        {
                            curQ = 100;
                        }
                        saveData[length++] = curQ;
                        sum += saveData[length - 1];

                        saveData[length++] = 14;
                        sum += saveData[length - 1];
                        saveData[length++] = sum;
                }
            } 

                        
            // Input EQ frames cover bands 0..20 with the band written as its own index, in the
            // same 15-byte layout as the channel EQ frames.
            for (byte j = 0; j < GridChannel.CH_MAX; j++)
            {
                for (byte i = 0; i < 21; i++)
                {
                    sum = 0;
                    saveData[length++] = Settings.DATALINKHEAD1;
                    saveData[length++] = Settings.DATALINKHEAD2;
                    saveData[length++] = 12;
                    saveData[length++] = 0;
                    saveData[length++] = (byte)commonData.commandID.cmdSendInEqState;
                    sum += saveData[length - 1];
                    saveData[length++] = j;
                    sum += saveData[length - 1];
                    saveData[length++] = i;
                    sum += saveData[length - 1];
                    int curBandFreq = mChModeList[j].Freqs[i];
                    if (curBandFreq < 20)
                    {
                        curBandFreq = 20;
                    }
                    else if (curBandFreq > 20000)
                    {
                        curBandFreq = 20000;
                    }
                    saveData[length++] = (byte)((curBandFreq >> 8) & 0xFF);
                    sum += saveData[length - 1];
                    saveData[length++] = (byte)((curBandFreq) & 0xFF);
                    sum += saveData[length - 1];
                    int curBandGain = (int)(mChModeList[j].Gains[i] * 10 + 150);
                    if (curBandGain < 0)
                    {
                        curBandGain = 0;
                    }
                    else if (curBandGain > 250)
                    {
                        curBandGain = 250;
                    }
                    saveData[length++] = (byte)((curBandGain >> 8) & 0xFF);
                    sum += saveData[length - 1];
                    saveData[length++] = (byte)((curBandGain) & 0xFF);
                    sum += saveData[length - 1];

                    saveData[length++] = 7;
                    sum += saveData[length - 1];

                    byte curQ = (byte)(mChModeList[j].Eqs[i] * 10);
                    if (curQ < 1)
                    {
                        curQ = 1;
                    }
                    else if (curQ > 100)
                    {
                        curQ = 100;
                    }
                    saveData[length++] = curQ;
                    sum += saveData[length - 1];

                    saveData[length++] = 14;
                    sum += saveData[length - 1];
                    saveData[length++] = sum;
                }
            }
            // Volume frame: size CH_MAX+3 counts the zero, command, one byte per channel and the
            // checksum.
            sum = 0;
            //写入各声道音量index
            saveData[length++] = Settings.DATALINKHEAD1;
            saveData[length++] = Settings.DATALINKHEAD2;
            saveData[length++] = (byte)(GridChannel.CH_MAX + 3);
            saveData[length++] = 0;
            saveData[length++] = (byte)(commonData.commandID.cmdSendChVol);
            sum += saveData[length - 1];
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                // Volume is offset by 60 and doubled; for example -10 gives (-10+60)*2 = 100,
                // which the reader turns back into 100/2-60 = -10.
                saveData[length++] =(byte)((mChModeList[i].VolGain + 60)*2);
                sum += saveData[length - 1];
            }
            saveData[length++] = sum;

            //写入通道静音
            sum = 0;
            saveData[length++] = Settings.DATALINKHEAD1;
            saveData[length++] = Settings.DATALINKHEAD2;
            // One frame carries a zero block, then mute flags, then two delay bytes per channel:
            // zero and command plus CH_MAX + CH_MAX + 2*CH_MAX payload bytes plus checksum gives
            // 4*CH_MAX+3.
            saveData[length++] = (byte)(GridChannel.CH_MAX * 4 + 3);
            saveData[length++] = 0;
            saveData[length++] = (byte)(commonData.commandID.cmdSendMute);
            sum+=saveData[length - 1];
            // The reader skips this block and reads mute flags starting CH_MAX bytes into the
            // payload.
            for(int i = 0; i < GridChannel.CH_MAX; i++)
            {
                saveData[length++] = 0;
                sum += saveData[length - 1];
            }
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                saveData[length++] = (byte)mChModeList[i].IsMute;
                sum += saveData[length - 1];
            }

            //延时写入
        
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                // Delay is written big-endian; sum keeps accumulating across the mute and delay
                // blocks because they share one frame and one checksum.
                var delay = mChModeList[i].DelayValue;
                saveData[length++] = (byte)((delay >> 8) & 0xFF);
                sum += saveData[length - 1];
                saveData[length++] = (byte)(delay & 0xFF);
                sum += saveData[length - 1];
            }

            saveData[length++] = sum;

            //写通道分频写
            sum = 0;
            saveData[length++] = Settings.DATALINKHEAD1;
            saveData[length++] = Settings.DATALINKHEAD2;
            // Crossover payload is high-pass then low-pass frequencies, two bytes each, then high
            // and low slope indexes and one constant byte per channel, giving 7*CH_MAX payload
            // bytes plus 3.
            saveData[length++] = (byte)(GridChannel.CH_MAX * 7 + 3);
            saveData[length++] = 0;
            saveData[length++] = (byte)(commonData.commandID.cmdSendCrossover);
            sum += saveData[length - 1];

            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                saveData[length++] = (byte)(mChModeList[i].HiPassFreq >> 8 & 0xff);
                sum += saveData[length - 1];
                saveData[length++] = (byte)(mChModeList[i].HiPassFreq  & 0xff);
                sum += saveData[length - 1];
            }
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                saveData[length++] = (byte)(mChModeList[i].LowPassFreq >> 8 & 0xff);
                sum += saveData[length - 1];
                saveData[length++] = (byte)(mChModeList[i].LowPassFreq  & 0xff);
                sum += saveData[length - 1];
            }
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                saveData[length++] = (byte)mChModeList[i].HiSlopeIndex;
                sum += saveData[length - 1];
            }
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                saveData[length++] = (byte)mChModeList[i].LowSlopeIndex;
                sum += saveData[length - 1];
            }
            // The reader does not read this block; it only counts toward the frame size and
            // checksum.
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                saveData[length++] = 3;
                sum += saveData[length - 1];
            }

            saveData[length++] = sum;

            //喇叭类型
            
            sum = 0;
            saveData[length++] = Settings.DATALINKHEAD1;
            saveData[length++] = Settings.DATALINKHEAD2;
            // Payload is a position and type byte per channel, then the link mask and two zero
            // bytes, giving 2*CH_MAX+3 bytes plus zero, command and checksum.
            saveData[length++] = (byte)(GridChannel.CH_MAX * 2 +6);
            saveData[length++] = 0;
            saveData[length++] = (byte)(commonData.commandID.cmdSendSpeakerType);

            sum += saveData[length - 1];
            for (int i = 0; i < GridChannel.CH_MAX; i++)
            {
                saveData[length++] = mChModeList[i].getSpeakerPos();
                sum += saveData[length - 1];
                saveData[length++] = mChModeList[i].getSpeakerType();
                sum += saveData[length - 1];
            }
          

            // Only even channels are tested, and a linked even channel marks itself and the next
            // channel; for example channel 2 linked sets bits 2 and 3, giving 0x0C.
            byte linkNo = 0;
            for (int i = 0; i < GridChannel.CH_MAX; i+=2)
            {
                if (mChModeList[i].LinkNo != -1)
                {
                    linkNo |= (byte)(1 << (i + 1));
                    linkNo |= (byte)(1 << (i ));
                }
            }
            saveData[length++] = linkNo;
            sum += saveData[length - 1];
            // These two bytes are not added to sum, which changes nothing since they are zero.
            saveData[length++] = 0;
            saveData[length++] = 0;

            saveData[length++] = sum;
            // Closing mode frame with fixed payload bytes; the reader passes over mode frames
            // without acting on them.
            sum = 0;
            saveData[length++] = Settings.DATALINKHEAD1;
            saveData[length++] = Settings.DATALINKHEAD2;
            saveData[length++] = 6;
            saveData[length++] = 0;
            saveData[length++] = (byte)commonData.commandID.cmdSendMode;
            sum += saveData[length - 1];
            saveData[length++] = 1;
            sum += saveData[length - 1];
            saveData[length++] = 0;
            sum += saveData[length - 1];
            saveData[length++] = 0xFF;
            sum += saveData[length - 1];
            saveData[length++] = sum;

            try
            {
                // File.Create truncates any existing file, so a longer earlier scene leaves no
                // trailing bytes.
                FileStream fs = File.Create(filePath);
                fs.Write(saveData, 0, length);
                fs.Flush();
                fs.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("SaveSceneData error:" + ex.ToString());
                // Rethrown so BackgroundWorker stores it in RunWorkerCompletedEventArgs.Error,
                // which workerCompleted shows.
                throw;
            }
        }

        private void readSceneData(object sender, DoWorkEventArgs e)
        {
            int length = 0;

            byte[] readDdata = null;
            try
            {
                readDdata = File.ReadAllBytes(filePath);
            }
            catch (Exception)
            {
                throw;
            }
            // A file shorter than the two identifying bytes is ignored without telling the UI; one
            // that cannot be read ends the worker with its error, which workerCompleted shows.
            if (readDdata == null || readDdata.Length < 2)
            {
                return;
            }
            // A header that does not match the running App stops the import before any channel is
            // changed, and the UI is told through cmdUnlineImPortScene.
            if (readDdata[0] != (byte)App.getMcuType() || readDdata[1] != (byte)App.getVersion())
            {
                SelsaVikDSPToolAPI.UIShowOnUnline(commonData.commandID.cmdUnlineImPortScene);
                return;
            }

            if (readDdata != null && readDdata.Length != 0)
            {               
                // Payload starts five bytes after the head: two head bytes, size, the zero and the
                // command.
                int offsetIndex = 5;
                // Width of a per-channel block of two-byte values, used to step over whole blocks
                // inside a payload.
                int freqGain = GridChannel.CH_MAX * 2;
              

                for (; length < readDdata.Length; length++)
                {
                    // Scans byte by byte for the two head bytes; bytes that do not start a frame,
                    // such as the identifying header, are passed over one at a time.
                    if (length + 1 < readDdata.Length && readDdata[length] == Settings.DATALINKHEAD1 && readDdata[length + 1] == Settings.DATALINKHEAD2)//开始同步
                    {
                        byte dataSize = readDdata[length + 2];
                        byte cmdType = readDdata[length + 4];
                        // Mode frames and unknown commands match no case but are still skipped
                        // whole by the advance below.
                        switch (cmdType)
                                {
                                    case (byte)commonData.commandID.cmdSendSpeakerType:
                                        for (int index = 0; index < GridChannel.CH_MAX; index++)
                                        {
                                            mChModeList[index].
                                                setSpeakerTypeAndPos(readDdata[length + offsetIndex + index * 2], readDdata[length + offsetIndex + 1 + index * 2]);
                                        }
                                        // The link mask after the position/type pairs goes into
                                        // copyParamter.ChSelected and the UI is told to apply it.
                                        commonData.settingData.copyParamter.ChSelected = readDdata[length + offsetIndex + (GridChannel.CH_MAX) * 2];
                                        SelsaVikDSPToolAPI.UIShowOnUnline(commonData.commandID.cmdSendCopyParameter);
                                        break;
                                    case (byte)commonData.commandID.cmdSendCrossover:
                                        for (int index = 0; index < GridChannel.CH_MAX; index++)
                                        {
                                            // Rebuilds each big-endian frequency; for example
                                            // bytes 0x00 and 0x50 give 80. Low-pass values start
                                            // one block of 2*CH_MAX bytes later.
                                            mChModeList[index].HiPassFreq = readDdata[length + offsetIndex + index * 2] << 8 |
                                                readDdata[length + offsetIndex + 1 + index * 2];
                                            mChModeList[index].LowPassFreq = readDdata[length + offsetIndex + index * 2 + freqGain ] << 8 |
                                                readDdata[length + offsetIndex + 1 + index * 2 + freqGain ];
                                            // Slope indexes follow both frequency blocks at
                                            // 4*CH_MAX and 5*CH_MAX; the constant block after them
                                            // is not read.
                                            mChModeList[index].HiSlopeIndex = readDdata[length + offsetIndex + index + freqGain*2];
                                            mChModeList[index].LowSlopeIndex = readDdata[length + offsetIndex + index +(freqGain * 2 + GridChannel.CH_MAX)];
                                        }
                                        break;
                                    case (byte)commonData.commandID.cmdSendMute:
                                        commonData.curCmdAPToMcu = commonData.commandID.cmdInvalid;//不需要响应
                                        for (int index = 0; index < GridChannel.CH_MAX; index++)
                                        {
                                            // Mute flags sit after the zero block, hence the extra
                                            // CH_MAX offset.
                                            mChModeList[index].IsMute = readDdata[length + offsetIndex + index + GridChannel.CH_MAX];
                                            // The shared chDelay record is filled for one channel
                                            // at a time with a one-bit channel mask, for example
                                            // index 3 gives 0x08.
                                            commonData.settingData.chDelay.ChSelected = (byte)(1 << index);
                                            // Delay bytes start after the zero and mute blocks,
                                            // 2*CH_MAX into the payload, two per channel.
                                            commonData.settingData.chDelay.DelayH = readDdata[length + offsetIndex + index * 2 + freqGain];
                                            commonData.settingData.chDelay.DelayL = readDdata[length + offsetIndex + 1 + index * 2 + freqGain];
                                            // Only indexes 0 through 7 have a per-channel delay
                                            // field to receive chDelay.
                                            switch (index)
                                            {
                                                case 0:
                                                    commonData.settingData.chDelay1 = commonData.settingData.chDelay;
                                                    break;
                                                case 1:
                                                    commonData.settingData.chDelay2 = commonData.settingData.chDelay;
                                                    break;
                                                case 2:
                                                    commonData.settingData.chDelay3 = commonData.settingData.chDelay;
                                                    break;
                                                case 3:
                                                    commonData.settingData.chDelay4 = commonData.settingData.chDelay;
                                                    break;
                                                case 4:
                                                    commonData.settingData.chDelay5 = commonData.settingData.chDelay;
                                                    break;
                                                case 5:
                                                    commonData.settingData.chDelay6 = commonData.settingData.chDelay;
                                                    break;
                                                case 6:
                                                    commonData.settingData.chDelay7 = commonData.settingData.chDelay;
                                                    break;
                                                case 7:
                                                    commonData.settingData.chDelay8 = commonData.settingData.chDelay;
                                                    break;


                                            }
                                            // Raised once per channel, after chDelay holds that
                                            // channel's values.
                                            SelsaVikDSPToolAPI.UIShowOnUnline(commonData.commandID.cmdSendDelay);
                                        }
                                        break;
                                    case (byte)commonData.commandID.cmdSendChVol:
                                        for (int index = 0; index < GridChannel.CH_MAX; index++)
                                        {
                                            // Inverse of the save formula: the byte is halved and
                                            // 60 subtracted.
                                            mChModeList[index].VolGain = (((float)readDdata[length + offsetIndex + index]) / 2) - 60;
                                        }
                                        break;
                                    case (byte)commonData.commandID.cmdSendInEqState:
                                        // The stored band index is made one-based here; a stored 0
                                        // becomes band 1.
                                        commonData.settingData.inEqState.Band = (byte)(readDdata[length + offsetIndex + 1] + 1);
                                        // Channel number becomes a one-bit mask; for example
                                        // channel 2 gives 0x04.
                                        commonData.settingData.inEqState.ChSelected = (byte)(1 << readDdata[length + offsetIndex ]);
                                        commonData.settingData.inEqState.GainH = readDdata[length + offsetIndex + 4];
                                        commonData.settingData.inEqState.GainL = readDdata[length + offsetIndex + 5];
                                        commonData.settingData.inEqState.FreqH = readDdata[length + offsetIndex + 2];
                                        commonData.settingData.inEqState.FreqL = readDdata[length + offsetIndex + 3];
                                        // Q is at payload offset 7, so the constant byte at offset
                                        // 6 is skipped.
                                        commonData.settingData.inEqState.Peaking_Q = readDdata[length + offsetIndex + 7];
                                        // inEqState is shared and overwritten by the next input EQ
                                        // frame, so the UI is notified per frame while it still
                                        // holds this band.
                                        SelsaVikDSPToolAPI.UIShowOnUnline(commonData.commandID.cmdSendInEqState);
                                        break;
                                    case (byte)commonData.commandID.cmdSendChEqState:
                                        commonData.settingData.chEqState.Band = (byte)(readDdata[length + offsetIndex + 1] + 1);
                                        commonData.settingData.chEqState.ChSelected = (byte)(1 << readDdata[length + offsetIndex]);
                                        commonData.settingData.chEqState.GainH = readDdata[length + offsetIndex + 4];
                                        commonData.settingData.chEqState.GainL = readDdata[length + offsetIndex + 5];
                                        commonData.settingData.chEqState.FreqH = readDdata[length + offsetIndex + 2];
                                        commonData.settingData.chEqState.FreqL = readDdata[length + offsetIndex + 3];
                                        commonData.settingData.chEqState.Peaking_Q = readDdata[length + offsetIndex + 7];
                                        // chEqState is likewise overwritten frame by frame, so
                                        // each band is pushed to the UI before the next frame is
                                        // read.
                                        SelsaVikDSPToolAPI.UIShowOnUnline(commonData.commandID.cmdSendChEqState);
                                        break;

                                }
                        // Adding dataSize+2 here plus the loop's own increment advances dataSize+3
                        // bytes in all; for example an EQ frame with size 12 moves 15 bytes to the
                        // next head.
                        length += (dataSize + 2);
                    }
                }

                // Sent once after the last frame, after all values have been applied.
                SelsaVikDSPToolAPI.UIShowOnUnline(commonData.commandID.cmdUnlineUpLine);
                 
            }
            else
            {
                return;
            }
        }

       

    }
}
