/*
 * Draws and edits one channel's frequency response for an eight-channel audio processor. It works
 * on two canvases passed in: a plot with a log-frequency x axis and a dB y axis, and a grid of
 * frequency, gain and Q text boxes for 31 bands. Each redraw builds high-pass, low-pass and summed
 * peaking-EQ curves from cubic splines, with one point per pixel. It adds their offsets from the 0
 * dB line and draws the result as one polyline per channel, caching the point lists per channel in
 * dictionaries. Dragging handles, labels and squares, typing in the boxes, or pressing arrow keys
 * writes into the GridChannel from the grid's DataContext, redraws, and passes the changed values
 * as byte fields in commonData.settingData structs to SelsaVikDSPToolAPI. The constructor must run
 * initValue before drawXYLine, and both read ActualWidth/ActualHeight, so the canvases must
 * already be laid out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Data;
using TorbeLio.Model;
using System.Threading;


namespace TorbeLio
{
    /// <summary>
    /// Derives from Canvas but draws only into the bottomCanvas and eqGridCanvas handed to its
    /// constructor. mCurLine and mDaoChannel choose the channel that the redraw methods work on.
    /// </summary>
    class ChartDrawer:Canvas
    {
        //0:GREEN,1:YELLOW,2:BLUE,3:CYAN,4:ORANGERED,5:RED,6:YELLOWGREEN,7:TEAL
        Brush[] lineBrush = {Brushes.Green,Brushes.Yellow, Brushes.Blue, Brushes.Cyan,
        Brushes.OrangeRed, Brushes.Red, Brushes.YellowGreen, Brushes.Teal};

        /// <summary>
        /// Height kept free under the x axis for the frequency labels; the plot itself runs from y
        /// 0 down to ActualHeight minus this value.
        /// </summary>
        static readonly int TEXT_HEIGHT = 18;
        /// <summary>
        /// Rough pixel width of one label character, used to right-align the dB labels and to
        /// centre the frequency labels under their ticks.
        /// </summary>
        static readonly int PER_CHART_WIDTH = 7;
        /// <summary>
        /// Index in the yGainStr loop at which drawXYLine adds the 0 dB line; the line is always
        /// drawn at mZeroY, so this only picks one iteration.
        /// </summary>
        static readonly int CHART_MAX = 5;
        /// <summary>
        /// Half the diameter of a band handle. Shapes are placed by their top-left corner, so
        /// subtracting this centres a handle on its point.
        /// </summary>
        static readonly int ELLPWIDTH = 4;
        /// <summary>
        /// Upper bound for the encoded gain in SendEQDataToMcu, applied after the +150 offset.
        /// </summary>
        static readonly int EQ_GQP = 300;
        /// <summary>
        /// Seven labels listed from bottom to top, which gives six equal intervals. Index 4, "0dB",
        /// lies two intervals below the top, and that is where initValue puts mZeroY.
        /// </summary>
        string[] yGainStr = {"-20dB", "-15dB", "-10dB", "-5dB", "0dB", "5dB", "10dB"  };
        /// <summary>
        /// Labels for the first 31 entries of xFreqs only; the 32nd frequency has no label.
        /// </summary>
        string[] xFrepStr ={"20","25","31","40","50","63","80","100","125","160","200","250","315","400","500",
        "630","800","1k",  "1.2k",  "1.6k",  "2k",  "2.5k",  "3.1k",  "4k",  "5k",  "6.3k",  "8k",  "10k",  "12.5k", "16k",  "20k"};
        /// <summary>
        /// Nominal centre frequencies of the 31 bands, plus 24000 as the right edge of the log
        /// axis. They are also the default a band's frequency box falls back to when its text
        /// cannot be parsed.
        /// </summary>
        int[] xFreqs ={20, 25, 31, 40, 50, 63, 80, 100,125,160,200,250,315,400,500,  
        630,800,1000,  1250,  1600,  2000,  2500,  3150,  4000,  5000,  6300,  8000,  10000,  12500,  16000,  20000 ,24000  };
        /// <summary>
        /// Left margin in bottomCanvas pixels. lineCanvas and elipCanvas are placed here, so their
        /// x 0 is this point.
        /// </summary>
        float mStartX;
        /// <summary>
        /// y of the x axis, which is also the height of lineCanvas and elipCanvas.
        /// </summary>
        float mStartY;
        /// <summary>
        /// y of the 0 dB line inside lineCanvas/elipCanvas. Curves are built as offsets from it,
        /// and a larger y means more attenuation.
        /// </summary>
        float mZeroY;
        /// <summary>
        /// One pixel below the −15 dB gridline. calYToDb returns −15 dB at or beyond this y, and
        /// ChartMouseMove ignores vertical drags that reach it.
        /// </summary>
        float mMaxDbY;
        /// <summary>
        /// Band count, which is xEllipAxis.Length minus the 24000 Hz edge, so 31.
        /// </summary>
        int mEllipSize;
        /// <summary>
        /// One curve sample per horizontal pixel, so every curve list holds mChartWidth points.
        /// </summary>
        int XPointSize;
        /// <summary>
        /// Zero-based index of the channel being edited; stays −1 until drawPath first runs.
        /// </summary>
        int mCurLine = -1;
        /// <summary>
        /// Plot width in pixels, bottomCanvas width minus mStartX; both frequency/x conversions
        /// scale by it.
        /// </summary>
        int mChartWidth;
        /// <summary>
        /// dB range spread over the whole plot height. With mStartY 300, one pixel is 0.1 dB.
        /// </summary>
        static readonly int DB_MAX = 30;
        //8 MAX channel
        static readonly int CH_NUM = 8;
        //左右方块
        static readonly int QGAP = 90;
        /// <summary>
        /// Prefix under which each band handle is registered in elipCanvas's name scope. The
        /// handle's Name property is "N" plus the index, and the mouse handlers parse that instead.
        /// </summary>
        string EllipsePre = "Ellp";

        
        /// <summary>
        /// x of each curve sample, simply 0 up to XPointSize−1.
        /// </summary>
        int[] xPoints;
        /// <summary>
        /// Pixel x of each xFreqs entry (32 values), computed once by calcXlin.
        /// </summary>
        int[] xEllipAxis;
        /// <summary>
        /// Shape currently drawn for each channel. drawPolyline removes the old one from lineCanvas
        /// before adding the new one.
        /// </summary>
        Dictionary<int,Shape> mChartPathList = new Dictionary<int,Shape>(CH_NUM);
        /// <summary>
        /// Latest high/low-pass points per channel, kept so that a redraw given null pass points
        /// can reuse them.
        /// </summary>
        Dictionary<int, List<Point>> mChartPointList = new Dictionary<int, List<Point>>(CH_NUM);
        /// <summary>
        /// Latest summed EQ curve per channel, reused when a redraw does not force recalculation.
        /// </summary>
        Dictionary<int, List<Point>> mEqPointDic = new Dictionary<int, List<Point>>(CH_NUM);
        Dictionary<int, List<Point>> mLastEqPointDic = new Dictionary<int, List<Point>>(CH_NUM);
        /// <summary>
        /// Handle positions per channel, written by calEqLine and read by updateEllipse. It is
        /// keyed by channel even though its capacity is 31.
        /// </summary>
        Dictionary<int, List<Point>> mEllipseDic = new Dictionary<int, List<Point>>(31);
        Dictionary<int, List<Point>> mLastEllipDic = new Dictionary<int, List<Point>>(CH_NUM);
        Dictionary<int, List<string>> mLastEqTbDic = new Dictionary<int, List<string>>(CH_NUM);
        Dictionary<int, List<string>> mLastGainTbDic = new Dictionary<int, List<string>>(CH_NUM);
        Dictionary<int, List<string>> mLastFreqDic = new Dictionary<int, List<string>>(CH_NUM);
        /// <summary>
        /// Set by drawPath when the channel differs from the previous call. updateLineEx then moves
        /// the handles even when the EQ curve comes from the cache.
        /// </summary>
        bool mChanelChanged = false;
        /// <summary>
        /// Flat line at 0 dB, drawn when a channel has neither pass filter active.
        /// </summary>
        List<Point> mZeroPointList;
        /// <summary>
        /// Pointer position in elipCanvas coordinates at the last accepted drag step; drag deltas
        /// are measured from it.
        /// </summary>
        Point mLastMovePoint;
        /// <summary>
        /// Band handle last pressed or hovered. The Q squares and the Q drag act on this band.
        /// </summary>
        Ellipse mCurElipse;
        /// <summary>
        /// dB per pixel: DB_MAX divided by the plot height.
        /// </summary>
        float mDbPerY;
        /// <summary>
        /// Channels pinned visible through showChLines; hideOtherLine leaves their curves shown.
        /// </summary>
        List<int> mustShowLines;
        /// <summary>
        /// Static, so one flag is shared by all instances. It is true during a handle drag or while
        /// an arrow key is held in a text box, and IsChartMouseDown reports it.
        /// </summary>
        public static bool isMouseInEQChart = false;
        Canvas bottomCanvas;
        /// <summary>
        /// Holds the 0 dB line and the channel curves, clipped to the plot rectangle.
        /// </summary>
        Canvas lineCanvas;
        /// <summary>
        /// Top layer holding the band handles, H/L labels and Q squares; it also receives the
        /// chart's move, up and leave events.
        /// </summary>
        Canvas elipCanvas;
        /// <summary>
        /// Holds the grid lines, row headers and the F, G and Q text boxes, which are registered by
        /// name so FindName can reach them.
        /// </summary>
        Canvas eqGridCanvas;
        /// <summary>
        /// calEqPoints assigns a new EqLine here on every call and returns that same object.
        /// </summary>
        EqLine mEqLine;
        /// <summary>
        /// When true, band frequency and Q can be edited as well as gain. The F and Q boxes become
        /// focusable, horizontal drags change frequency, and the Q squares appear.
        /// </summary>
        bool isArgsEq = false;
        /// <summary>
        /// True only from a mouse-down on a band handle until the next mouse-up or mouse-leave.
        /// </summary>
        bool isMoveElps = false;
        /// <summary>
        /// H or L label being dragged, or null.
        /// </summary>
        Label mCurMoveLabel;
        Label mHpLabel;
        Label mLoLabel;
        /// <summary>
        /// Q square being dragged, or null.
        /// </summary>
        Rectangle mCurMoveRect;
        Rectangle mLeftRect;
        Rectangle mRightRect;
        /// <summary>
        /// Band Freqs, Gains and Eqs plus pass-filter and link settings of the current channel.
        /// Every editing path reads and writes through it, so it must be set before any edit.
        /// </summary>
        GridChannel mDaoChannel;
        /// <summary>
        /// Converter that binds each text box's foreground to its own IsFocused state.
        /// </summary>
        TBForegroundConvert tbForeConv;

        /// <summary>
        /// Tag of the last box committed by EqOrGainLostFocus; a commit on a different box may be
        /// delayed.
        /// </summary>
        string mLastTag = null;
        /// <summary>
        /// Milliseconds of the last arrow-key change or Left/Right navigation; EqOrGainLostFocus
        /// compares against it.
        /// </summary>
        long mLastTime = 0;
        /// <summary>
        /// All geometry is taken from the two canvases' ActualWidth/ActualHeight, so they must be
        /// laid out when this runs.
        /// </summary>
        public ChartDrawer(Canvas cavas, Canvas grid)
        {
            eqGridCanvas = grid;
            bottomCanvas = cavas;
            Console.WriteLine("\n @init chartdrawer wh=" + bottomCanvas.ActualWidth + ":" + bottomCanvas.ActualHeight);
            initValue();
            drawXYLine();
		}
        private void initValue()
        {
            // Null if the grid's DataContext is not a GridChannel; drawPath fetches it again
            // before using it.
            mDaoChannel = eqGridCanvas.DataContext as GridChannel;
            tbForeConv = new TBForegroundConvert();
            mEqPointDic = new Dictionary<int,List<Point>>(CH_NUM);
            mLastEqPointDic = new Dictionary<int,List<Point>>(CH_NUM);
            mChartPathList = new Dictionary<int,Shape>(CH_NUM);
            mChartPointList = new Dictionary<int,List<Point>>(CH_NUM);
            mEllipseDic = new Dictionary<int,List<Point>>(31);
            mLastEllipDic = new Dictionary<int,List<Point>>(CH_NUM);
            mLastEqTbDic = new Dictionary<int,List<string>>(CH_NUM);
            mLastGainTbDic = new Dictionary<int,List<string>>(CH_NUM);
            mLastFreqDic = new Dictionary<int,List<string>>(CH_NUM);
            mustShowLines = new List<int>(CH_NUM);

            int ydstep = yGainStr.Length - 1;
            // Example: ActualHeight 318 gives ystep (318−18)/6 = 50, mZeroY 100, mStartY 300,
            // mMaxDbY 251 and mDbPerY 0.1. Thus y 0 is +10 dB, y 100 is 0 dB and y 250 is −15 dB.
            float ystep = (float)(bottomCanvas.ActualHeight - TEXT_HEIGHT) / (ydstep);
            mZeroY = (ydstep - 4) * ystep;

            mStartY = (float)bottomCanvas.ActualHeight - TEXT_HEIGHT;
            mStartX = 49;
            // For example, ActualWidth 649 gives a 600-pixel plot and 600 samples per curve.
            mChartWidth = (int)(bottomCanvas.ActualWidth - mStartX);
            XPointSize = mChartWidth;
            mMaxDbY = (ydstep - 1) * ystep + 1;
            mZeroPointList = new List<Point>(XPointSize);
            xPoints = new int[XPointSize];
            for (int i = 0; i < XPointSize; i++)
            {
                xPoints[i] = i;
                mZeroPointList.Add(new Point(xPoints[i], mZeroY));
            }
            mDbPerY = DB_MAX / mStartY;

            //init ellipe point x
            xEllipAxis = calcXlin();
            // xEllipAxis has 32 entries, the last being the 24000 Hz edge, so this leaves 31
            // bands.
            mEllipSize = xEllipAxis.Length - 1;

            //line canvas
            lineCanvas = new Canvas();
            // Deep filter slopes produce y values far below the plot; clipping cuts them off at
            // the canvas edge.
            lineCanvas.ClipToBounds = true;
            lineCanvas.Width = mChartWidth;
            lineCanvas.Height = mStartY;
            Canvas.SetTop(lineCanvas, 0);
            Canvas.SetLeft(lineCanvas, mStartX);
            // lineCanvas is added before elipCanvas, so elipCanvas sits on top and gets the mouse
            // input.
            bottomCanvas.Children.Add(lineCanvas);

            //init ellipse  在底层放透明背景
            elipCanvas = new Canvas();
            // A transparent background, rather than none, lets elipCanvas get move and up events
            // over empty plot area. A drag therefore keeps working once the pointer leaves the
            // small handle.
            elipCanvas.Background = Brushes.Transparent;
            // Mouse-down is wired on each handle, label and square rather than here; this canvas
            // only tracks and ends drags.
            elipCanvas.MouseUp += new MouseButtonEventHandler(ChartMouseUp);
            elipCanvas.MouseMove += new MouseEventHandler(ChartMouseMove);
            elipCanvas.MouseLeave += new MouseEventHandler(ChartMouseLeave);
            elipCanvas.Width = mChartWidth;
            elipCanvas.Height = mStartY;
            Canvas.SetTop(elipCanvas, 0);
            Canvas.SetLeft(elipCanvas, mStartX);
            bottomCanvas.Children.Add(elipCanvas);
        }
        /// <summary>
        /// Redraws a channel from its pass-filter settings. A filter is used only when its slope is
        /// above 0 and its cutoff is at least 20 Hz; with neither, the flat 0 dB line is used.
        /// forceUpdate false reuses the cached EQ curve.
        /// </summary>
        public void drawPath(int channel, int hPassFrep, int hPassSlop, int lPassFrep, int lPassSlop,bool forceUpdate)
        {
            System.Console.WriteLine("drawPath chNo:"+channel);
            // A different channel hides the Q squares and flags the handles for repositioning in
            // updateLineEx.
            if (mCurLine != channel)
            {
                mChanelChanged = true;
                updateQLabel(null);
            }
            else
            {
                mChanelChanged = false;
            }
            // Refreshed before hideOtherLine, which reads LinkNo from it.
            if (mDaoChannel == null || mDaoChannel.ChannelNo != channel)
            {
                mDaoChannel = eqGridCanvas.DataContext as GridChannel;
            }
            mCurLine = channel;
            hideOtherLine(channel);
            List<Point> points = new List<Point>(XPointSize);
            //hi pass line
			if (hPassSlop > 0 && hPassFrep > 19)
			{
				// Fills points with one entry per pixel and places the H label at the cutoff's x.
				calHpassPoints(hPassFrep, hPassSlop, points);
                Canvas.SetLeft(mHpLabel, calFreqToX(hPassFrep));
			}
            else
            {
                // With no high-pass, the H label goes back to the left edge.
                Canvas.SetLeft(mHpLabel, 0);
            }
            //lo pass line
			if (lPassSlop > 0 && lPassFrep > 19)
			{
                // Adds the low-pass attenuation onto the high-pass points if there are any;
                // otherwise it fills the list itself.
                calLpassPoints(lPassFrep, lPassSlop, hPassSlop, points);
                Canvas.SetLeft(mLoLabel, calFreqToX(lPassFrep));
			}else
            {
                // With no low-pass, the L label rests at the 20000 Hz position.
                Canvas.SetLeft(mLoLabel, xEllipAxis[mEllipSize - 1]);
            }

			//no pass line ------------------------------------------------
            if (points.Count > 0)
            {
                // The pass points are merged with the channel's EQ curve; this draws the linked
                // channel too if one is set.
                updateEqAndGainLine(points, forceUpdate);
            }
            else
            {
                updateEqAndGainLine(mZeroPointList, forceUpdate);
            }
        }
        /// <summary>
        /// Pins or unpins a channel's curve. Visible appends chNo to mustShowLines on each call,
        /// and any other value removes one occurrence. The current channel's curve is not touched;
        /// another channel's curve changes at once if it has been drawn.
        /// </summary>
        public void showChLines(int chNo,Visibility visible)
		{   
            if (visible == Visibility.Visible)
            {              
                mustShowLines.Add(chNo);
            }
            else {
                mustShowLines.Remove(chNo);
            }
			if (chNo != mCurLine)
			{
                if(mChartPathList.ContainsKey(chNo))
				    mChartPathList[chNo].Visibility = visible;
			}
		}
        // if cur channel is linked ,then retun IsBypassEq of curchannel
        public int restoreEq() {
            // Has GridChannel restore its values, then recomputes the EQ over the cached pass
            // points. The result is IsBypassEQ, which calEqLine sets to 1 when any band gain is
            // nonzero; 0 is returned when no channel is selected.
            int ret = 0;
            if (mCurLine != -1) {
                mDaoChannel.restoreEq();
                ret=updateEqAndGainLine(null, true);
            }
            return ret;
        }
        public int resetEq()
        {
            // Reads IsBypassEQ back right after setting it to 0, so this returns 0 in both
            // branches.
            int ret = 0; ;
            if (mCurLine != -1)
            {
                mDaoChannel.resetEQ();
                updateEqAndGainLine(null, true);
                mDaoChannel.IsBypassEQ = 0;
                ret = mDaoChannel.IsBypassEQ;
            }
            return ret;
        }
        public void setArgsEq(int argsEq) {
            // Any nonzero value turns on frequency/Q editing.
            isArgsEq = (argsEq==0? false : true);
            // Only the F and Q boxes change. addEqTb makes G boxes focusable from the start.
            for (int i = 0; i <mEllipSize; i++ ){ 
                TextBox ftb = eqGridCanvas.FindName("F"+i) as TextBox;
                TextBox qtb = eqGridCanvas.FindName("Q" + i) as TextBox;
                ftb.Focusable = isArgsEq;
                qtb.Focusable = isArgsEq;
            }
            // Shows the Q squares at the current handle, or hides them when the mode is off or no
            // handle has been entered.
            updateQLabel(mCurElipse);
        }
        public static bool  IsChartMouseDown(){
            return isMouseInEQChart;
        }
        /// <summary>
        /// Starts one of three drags depending on the sender. A handle drag starts only when a
        /// channel is selected and records the start point. A label drag records nothing, because
        /// labels follow the absolute pointer x. A square drag records the start point for
        /// measuring deltas.
        /// </summary>
        private void ChartMouseDown(Object sender ,MouseButtonEventArgs e ){
            isMoveElps = false;
            if (mCurLine != -1 && sender is Ellipse)
            {
                isMoveElps = true;
                mCurElipse = sender as Ellipse;
                mLastMovePoint = e.GetPosition(elipCanvas);
                isMouseInEQChart = true;
            }
            else if (sender is Label)
            {
                mCurMoveLabel = sender as Label;
            }
            else if (sender is Rectangle)
            {
                mCurMoveRect = sender as Rectangle;
                mLastMovePoint = e.GetPosition(elipCanvas);
            }
            System.Console.WriteLine("\n mouse down xy=" + mLastMovePoint.X + ":" + mLastMovePoint.Y);
        }
        private void SetChannelData(ref commonData._HighFreq hiFreq, byte chNo)
        {
            // LinkNo −1 (not linked) becomes the sentinel 255.
            byte linkChNo = (mDaoChannel.LinkNo == -1) ? (byte)255 : (byte)mDaoChannel.LinkNo;

            if (linkChNo == 255)
            {
                // chNo is 1-based and LinkNo 0-based, so both shifts address the same bit
                // numbering. Channel 2 unlinked gives 0x02; linked to LinkNo 2 it gives 0x02 |
                // 0x04 = 0x06.
                hiFreq.ChSelected = ((byte)(1 << (chNo - 1)));
            }
            else
            {
                hiFreq.ChSelected = ((byte)(1 << (chNo - 1) | 1 << linkChNo));
            }
        }

        /// <summary>
        /// Same channel mask as the high-pass overload, for a low-pass struct.
        /// </summary>
        private void SetChannelData(ref commonData._LowFreq lowFreq, byte chNo)
        {
            byte linkChNo = (mDaoChannel.LinkNo == -1) ? (byte)255 : (byte)mDaoChannel.LinkNo;

            if (linkChNo == 255)
            {
                lowFreq.ChSelected = ((byte)(1 << (chNo - 1)));
            }
            else
            {
                lowFreq.ChSelected = ((byte)(1 << (chNo - 1) | 1 << linkChNo));
            }
        }

        /// <summary>
        /// Stores a pass-filter cutoff in the high-pass or low-pass struct of the current channel
        /// and passes that struct to the device API.
        /// </summary>
        private void SendFreqToMcu(int freq, bool hiFreq)
        {
            // Example: 1000 Hz is 0x03E8, so FreqH 3 and FreqL 232.
            byte FreqH = (byte)((freq >> 8) & 0xff);
            byte FreqL = (byte)(freq & 0xff);
            // 1-based channel number. With mCurLine −1 this is 0, which matches no case, so
            // nothing is sent.
            byte band = (byte)(mCurLine + 1);

            // Channels 1 to 6 share one pattern: set the channel mask, split the frequency into
            // bytes, then call the API with that channel's struct.
            switch (band)
            {
                case 1:
                    if (hiFreq)
                    {
                        SetChannelData(ref commonData.settingData.highFreq1, band);
                        commonData.settingData.highFreq1.FreqH = FreqH;
                        commonData.settingData.highFreq1.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq1);
                    }
                    else
                    {
                        SetChannelData(ref commonData.settingData.lowFreq1, band);
                        commonData.settingData.lowFreq1.FreqH = FreqH;
                        commonData.settingData.lowFreq1.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq1);
                    }
                    break;
                // Channel 2: same steps on highFreq2/lowFreq2.
                case 2:
                    if (hiFreq)
                    {
                        SetChannelData(ref commonData.settingData.highFreq2, band);
                        commonData.settingData.highFreq2.FreqH = FreqH;
                        commonData.settingData.highFreq2.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq2);
                    }
                    else
                    {
                        SetChannelData(ref commonData.settingData.lowFreq2, band);
                        commonData.settingData.lowFreq2.FreqH = FreqH;
                        commonData.settingData.lowFreq2.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq2);
                    }
                    break;
                // Channel 3: same steps on highFreq3/lowFreq3.
                case 3:
                    if (hiFreq)
                    {
                        SetChannelData(ref commonData.settingData.highFreq3, band);
                        commonData.settingData.highFreq3.FreqH = FreqH;
                        commonData.settingData.highFreq3.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq3);
                    }
                    else
                    {
                        SetChannelData(ref commonData.settingData.lowFreq3, band);
                        commonData.settingData.lowFreq3.FreqH = FreqH;
                        commonData.settingData.lowFreq3.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq3);
                    }
                    break;
                // Channel 4: same steps on highFreq4/lowFreq4.
                case 4:
                    if (hiFreq)
                    {

                        SetChannelData(ref commonData.settingData.highFreq4, band);
                        commonData.settingData.highFreq4.FreqH = FreqH;
                        commonData.settingData.highFreq4.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq4);
                    }
                    else
                    {
                        SetChannelData(ref commonData.settingData.lowFreq4, band);
                        commonData.settingData.lowFreq4.FreqH = FreqH;
                        commonData.settingData.lowFreq4.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq4);
                    }
                    break;
                // Channel 5: same steps on highFreq5/lowFreq5.
                case 5:
                    if (hiFreq)
                    {
                        SetChannelData(ref commonData.settingData.highFreq5, band);
                        commonData.settingData.highFreq5.FreqH = FreqH;
                        commonData.settingData.highFreq5.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq5);
                    }
                    else
                    {

                        SetChannelData(ref commonData.settingData.lowFreq5, band);
                        commonData.settingData.lowFreq5.FreqH = FreqH;
                        commonData.settingData.lowFreq5.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq5);
                    }
                    break;
                // Channel 6: same steps on highFreq6/lowFreq6.
                case 6:
                    if (hiFreq)
                    {
                        SetChannelData(ref commonData.settingData.highFreq6, band);
                        commonData.settingData.highFreq6.FreqH = FreqH;
                        commonData.settingData.highFreq6.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq6);
                    }
                    else
                    {

                        SetChannelData(ref commonData.settingData.lowFreq6, band);
                        commonData.settingData.lowFreq6.FreqH = FreqH;
                        commonData.settingData.lowFreq6.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq6);
                    }
                    break;
                // For channels 7 and 8 the mask is written as a constant: 64 (bit 6) or 128 (bit
                // 7), marking only that channel with no link bit.
                case 7:
                    if (hiFreq)
                    {
                        commonData.settingData.highFreq7.ChSelected = (64);
                        commonData.settingData.highFreq7.FreqH = FreqH;
                        commonData.settingData.highFreq7.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq7);
                    }
                    else
                    {

                        commonData.settingData.lowFreq7.ChSelected = (64);
                        commonData.settingData.lowFreq7.FreqH = FreqH;
                        commonData.settingData.lowFreq7.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq7);
                    }
                    break;
                case 8:
                    if (hiFreq)
                    {

                        commonData.settingData.highFreq8.ChSelected = (128);
                        commonData.settingData.highFreq8.FreqH = FreqH;
                        commonData.settingData.highFreq8.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetHighFreq(ref commonData.settingData.highFreq8);
                    }
                    else
                    {
                        commonData.settingData.lowFreq8.ChSelected = (128);
                        commonData.settingData.lowFreq8.FreqH = FreqH;
                        commonData.settingData.lowFreq8.FreqL = FreqL;
                        SelsaVikDSPToolAPI.APISetLowFreq(ref commonData.settingData.lowFreq8);
                    }
                    break;
            }
        }

		/// <summary>
		/// Handles all three drags; the flags set by ChartMouseDown decide which one runs. A handle
		/// drag changes gain, and also frequency in argsEq mode. A label drag moves a pass-filter
		/// cutoff. A square drag changes the band's Q. Each accepted step updates GridChannel,
		/// redraws and sends the new value to the device.
		/// </summary>
		public void ChartMouseMove(Object sender, MouseEventArgs e) {
            if (isMoveElps)
            {
                bool dirty = false;
                Point pot = e.GetPosition(elipCanvas);
                int diffy=0;

                // Vertical movement counts only between just above the top and mMaxDbY, and only
                // when it exceeds one pixel, which filters jitter.
                if (pot.Y > -3 && pot.Y < mMaxDbY)
                {
                    diffy = (int)(pot.Y - mLastMovePoint.Y);
                    if (diffy > 1 || diffy < -1) dirty = true;
                }
                // Handle names are "N" plus the band index, so "N12" gives band 12.
                int num = int.Parse(mCurElipse.Name.Substring(1));
                System.Console.WriteLine("\n-- mouse move xy=" + pot.X + ":" + pot.Y + " gapY" + diffy);
                bool dixy = false;
                int diffx = 0;
                // Horizontal movement changes the frequency only in argsEq mode.
                if (isArgsEq)
                {
                    diffx = (int)(pot.X - mLastMovePoint.X);
                    if (diffx > 1 || diffx < -1) dixy = true;
                }
                if (dirty | dixy)
                {
                    // Saved only on an accepted step, so sub-pixel moves add up until one passes
                    // the threshold.
                    mLastMovePoint = pot;
                    String fre = null;
                    float gain =calYToDb(pot.Y);
                    // Near mMaxDbY, calYToDb can go slightly below −15: y 250.9 at 0.1 dB/px gives
                    // −15.1, which is raised back to −15 here.
                    if (gain < -15)
                    {
                        System.Console.WriteLine("\n ChartMouseMove to error value:"+gain);
                        gain = -15;
					}
                    mDaoChannel.invalidata(GridChannel.UPTYPE.GAIN, num, gain);
                    if (isArgsEq)
                    {
                       mDaoChannel.invalidata(GridChannel.UPTYPE.FREQ, num, calXToFreq(pot.X));
                       fre = "" + mDaoChannel.Freqs[num];
                    }
                    // Forced recalculation, so the curve and every handle follow the new value.
                    updateEqAndGainLine(null,true);
                    System.Console.WriteLine("\n ChartMouseMove to  SendEQDataToMcu");
                    // fre stays null outside argsEq mode, so only the gain is sent. GridChannel's
                    // stored gain is sent rather than the raw value computed here.
                    SendEQDataToMcu(fre, null, "" + mDaoChannel.Gains[num], (byte)num);
                }
            }
            else if (mCurMoveLabel != null)
            {
                // Any exception on the label path is swallowed, which ends that move step
                // silently.
                try
                {
                    Point pot = e.GetPosition(elipCanvas);
                    // The label cannot pass 3 px right of the 20000 Hz position; calXToFreq also
                    // caps the frequency at 20000.
                    if (pot.X < xEllipAxis[mEllipSize - 1] + 3)
                    {
                        Canvas.SetLeft(mCurMoveLabel, pot.X);
                        // drawHLPassText names the labels "H" and "L".
                        if (mCurMoveLabel.Name.StartsWith("H"))
                        {
                            mDaoChannel.HiPassFreq = calXToFreq(pot.X);
                            // The new cutoff is always stored, but the curve is redrawn and the
                            // device updated only when that filter is active.
                            if (mDaoChannel.HiSlopeIndex > 0)
                            {
                                // forceUpdate false keeps the cached EQ curve; only the pass curve
                                // changes.
                                drawPath(mCurLine, mDaoChannel.HiPassFreq, mDaoChannel.HiSlopeIndex, mDaoChannel.LowPassFreq, mDaoChannel.LowSlopeIndex, false);
                                SendFreqToMcu(mDaoChannel.HiPassFreq, true);
                                System.Console.WriteLine("\n ChartMouseMove HiPassFreq" + mDaoChannel.HiPassFreq);
                            }
                        }
                        else if (mCurMoveLabel.Name.StartsWith("L"))
                        {
                            mDaoChannel.LowPassFreq = calXToFreq(pot.X);
                            if (mDaoChannel.LowSlopeIndex > 0)
                            {
                                drawPath(mCurLine, mDaoChannel.HiPassFreq, mDaoChannel.HiSlopeIndex, mDaoChannel.LowPassFreq, mDaoChannel.LowSlopeIndex, false);
                                SendFreqToMcu(mDaoChannel.LowPassFreq, false);
                                System.Console.WriteLine("\n ChartMouseMove LoPassFreq" + mDaoChannel.LowPassFreq);
                            }
                        }
                    }
                }
                catch { };

            }
            else if (mCurMoveRect != null)
            {
                Point pot = e.GetPosition(elipCanvas);
                // Q drag: the band is the handle last entered, and each pixel of horizontal
                // movement changes Q by 0.1.
                double diffx = pot.X - mLastMovePoint.X;
                if (Math.Abs(diffx) > 1)
                {
                    int num = int.Parse(mCurElipse.Name.Substring(1));
                    float val = mDaoChannel.Eqs[num];
                    // Moving the left square right raises Q and moving the right square right
                    // lowers it, so dragging either toward the handle narrows the band. Example: Q
                    // 3.0 with the left square dragged 5 px right gives 3.5.
                    if (mCurMoveRect == mLeftRect)
                    {
                        val = (float)Math.Round((val + diffx * 0.1), 1);
                    }
                    else if (mCurMoveRect == mRightRect)
                    {
                        val = (float)Math.Round((val - diffx * 0.1), 1);
                    }
                    // A result just outside 0.5–9.0 is clamped: 0.4 becomes 0.5 and 9.1 becomes
                    // 9.0. Values beyond 0.3–9.2 are dropped, and since mLastMovePoint still
                    // advances, that movement is lost.
                    if (val > 0.3 && val < 9.2)
                    {
                        if      (val < 0.5) val = 0.5f;
                        else if (val > 9.0) val = 9.0f;
                        mDaoChannel.invalidata(GridChannel.UPTYPE.EQ, num, val);
                        // The squares move because their spacing depends on Q.
                        updateQLabel(mCurElipse);
                        updateEqAndGainLine(null, true);
                        SendEQDataToMcu(null, "" + val, null, (byte)num);
                    }
                    mLastMovePoint = pot;
                }
            }
		}
        /// <summary>
        /// Hovering a handle is enough to choose it for Q editing; no click is needed.
        /// </summary>
        private void EnterEllipse(Object sender, MouseEventArgs e) {
            if (sender is Ellipse) {
                mCurElipse = (sender as Ellipse);
                updateQLabel(mCurElipse);
            }
        }
        /// <summary>
        /// Ends only the first active drag in the order handle, label, square. The event argument
        /// is never read, which is why ChartMouseLeave can pass null.
        /// </summary>
        private void ChartMouseUp(Object sender, MouseButtonEventArgs e) {
            System.Console.WriteLine("\n mouse up");
            if (isMoveElps)
            {
                isMoveElps = false;
                // Reset so the next handle drag measures from its own mouse-down point.
                mLastMovePoint.X = 0;
                mLastMovePoint.Y = 0;
                isMouseInEQChart = false;
            }
            else if (mCurMoveLabel != null) {
                mCurMoveLabel = null;
            }
            else if (mCurMoveRect != null)
            {
                mCurMoveRect = null;
            }
        }
		public void ChartMouseLeave(Object sender,MouseEventArgs e) {
			// Leaving the chart ends the drag, so a drag cannot go on outside elipCanvas.
			ChartMouseUp(sender,null);
		}
		/// <summary>
		/// Draws one channel's curve as its pass points plus its EQ offsets. It leaves mCurLine set
		/// to curLine as a side effect, and updateEqAndGainLine restores the value after drawing a
		/// linked channel.
		/// </summary>
		private void updateLineEx(int curLine,List<Point> passPoint,bool forceCalEq){
             mCurLine = curLine;
            if (mCurLine != -1)
            {
                if (passPoint == null)
                {
                    // Null reuses the cached pass points. drawPath must have run for this channel
                    // before, or the dictionary lookup throws KeyNotFoundException.
                    passPoint = mChartPointList[mCurLine];
                }
                else
                {
                    if (mChartPointList.ContainsKey(mCurLine))
                    {
                        mChartPointList.Remove(mCurLine);
                    }
                    mChartPointList.Add(mCurLine, passPoint);
                }
                List<Point> EqLists;
                // calEqLine computes for mCurLine, which was just set to curLine, so its cache
                // entries go under the right channel.
                if (forceCalEq || !mEqPointDic.ContainsKey(mCurLine))
                {
                    EqLists = calEqLine();
                }
                else
                {
                    EqLists = mEqPointDic[mCurLine];
                }
                List<Point> mergePoints = new List<Point>(XPointSize);
                for (int i = 0; i < XPointSize; i++)
                {
                    // Both curves are absolute y values around mZeroY, so adding the EQ offset
                    // sums the two in dB. At 10 px/dB, pass y 120 (−2 dB) and EQ y 80 (+2 dB) give
                    // 120 + (80−100) = 100, which is 0 dB.
                    mergePoints.Add(new Point(passPoint[i].X, passPoint[i].Y + (EqLists[i].Y - mZeroY)));
                }

                    drawPolyline(curLine, mergePoints);
                // Handles move only after a channel switch or a forced recalculation, since they
                // reflect band values, not the pass curve.
                if(mChanelChanged|forceCalEq)
                    updateEllipse();
            }
        }
        //forceCalEq return mDaoChannel.IsBypassEQ
        private int updateEqAndGainLine(List<Point> passPoint, bool forceCalEq)
        {
            // The linked channel is drawn first, using the same GridChannel values, and then the
            // current channel. The current channel's handle positions are therefore applied last.
            // Returns IsBypassEQ.
            int curLine = mCurLine;
            if (mDaoChannel.LinkNo != -1)
            {
                updateLineEx(mDaoChannel.LinkNo, passPoint, forceCalEq);
                // updateLineEx overwrote mCurLine with LinkNo; putting it back makes the next call
                // draw the current channel.
                mCurLine = curLine;
            }
            if (mCurLine != -1)
            {
                updateLineEx(mCurLine, passPoint, forceCalEq);
            }

            return mDaoChannel.IsBypassEQ;
        }

        private void EqOrGainGotFocus(Object sender,RoutedEventArgs e) {
            TextBox tbox = sender as TextBox;
            // Puts the caret at the end of the text when the box gains focus.
            tbox.SelectionStart = tbox.Text.Length;
        }
        /// <summary>
        /// Validates a box's text, stores it in GridChannel, sends it to the device and redraws.
        /// Key handlers also call it with a null event argument.
        /// </summary>
        private void EqOrGainLostFocus(Object sender, RoutedEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            string name =(string)tbox.Tag;
            string text = tbox.Text;
            // The Tag is a row letter plus the band index, such as "G7" for band 7.
            int band = int.Parse(name.Substring(1));
            GridChannel.UPTYPE type = GridChannel.UPTYPE.ALL;
            // Wall-clock milliseconds, the same unit as mLastTime.
            long now = DateTime.Now.Ticks/TimeSpan.TicksPerMillisecond;

            System.Console.WriteLine("\n EqOrGainGotFocus band="+band+" time =" +  (now- mLastTime));
            // A commit on a different box within 1 s of the last arrow-key change or navigation
            // blocks the UI thread for 800 ms before going on.
            if (!name.Equals(mLastTag) && now - mLastTime < 1000) { System.Console.WriteLine("\n EqOrGainGotFocus Thread.Sleep time="+(now - mLastTime));
                System.Threading.Thread.Sleep(800);
            }
            mLastTag = name;
            // The parsed values are thrown away; the parse only tests whether the text is a
            // number.
            try
            {
                if (name.Contains("F") || name.Contains("f"))
                {
                    int.Parse(text);
                }
                else
                {
                    float.Parse(text);
                }
            }
            catch (Exception)
            {
                // On a parse failure the text becomes a default. That default then passes the
                // range check below and is committed and sent: "1-2" typed into F5 sends 63 Hz.
                if (name.Contains("F") || name.Contains("f"))
                {
                    text = "" + xFreqs[band];
                    type = GridChannel.UPTYPE.FREQ;
                }
                else if (name.Contains("Q") || name.Contains("q"))
                {
                    text = "3";
                    type = GridChannel.UPTYPE.EQ;
                }
                else if (name.Contains("G") || name.Contains("g"))
                {
                    text = "" + 0;
                    type = GridChannel.UPTYPE.GAIN;
                }
            }
            // Out-of-range text is only swapped for a default in the local variable. That default
            // is neither stored nor sent; only in-range values reach GridChannel and the device.
            if (name.Contains("F") || name.Contains("f"))
            {
                //check valid

                if (string.IsNullOrEmpty(text) || int.Parse(text) < 20 || int.Parse(text) > 20000)
                {
                    text = "" + xFreqs[band];
                    type = GridChannel.UPTYPE.FREQ;
                }
                else
                {
                    mDaoChannel.invalidata(GridChannel.UPTYPE.FREQ, band, int.Parse(text));
                    SendEQDataToMcu(text, null, null, (byte)band);
                }

            }
            else if (name.Contains("Q") || name.Contains("q"))
            {
                //check valid
                if (string.IsNullOrEmpty(text) || float.Parse(text) < 0.1 || float.Parse(text) > 9.0)
                {
                    text = "" + GridChannel.DEF_EQ;
                    type = GridChannel.UPTYPE.EQ;
                }
                else
                {
                    mDaoChannel.invalidata(GridChannel.UPTYPE.EQ, band, float.Parse(text));
                    SendEQDataToMcu(null, text, null, (byte)band);
                }
            }
            else if (name.Contains("G") || name.Contains("g"))
            {
                //check valid
                if (string.IsNullOrEmpty(text) || float.Parse(text) < -15 || float.Parse(text) > 10.0)
                {
                    text = "" + 0;
                    type = GridChannel.UPTYPE.GAIN;
                }
                else
                {
                    mDaoChannel.invalidata(GridChannel.UPTYPE.GAIN, band, float.Parse(text));
                    SendEQDataToMcu(null, null, text, (byte)band);
                }

            }

            // The refresh by type runs only when the enum's numeric value is above 3.
            if ((int)type >=0 && (int)type > 3)
            {
                mDaoChannel.invalidata(type );
            }
            //ui will update
            updateEqAndGainLine(null,true);

        }

        /// <summary>
        /// Collapses every drawn curve except the given channel's and the pinned ones. It then
        /// collapses the linked channel's curve as well, even when that channel is pinned.
        /// </summary>
        public void hideOtherLine(int curNo)
        {
            foreach (int no in mChartPathList.Keys)
            {
                if (no != curNo)
                {
                    Shape chart = mChartPathList[no];
					if (mustShowLines.Contains(no))
					{
                            chart.Visibility = Visibility.Visible;
					}else {
                        chart.Visibility = Visibility.Collapsed;
					}
                }
            }
            //if hperlink ,hide linked line 
            if (mChartPathList.ContainsKey(mDaoChannel.LinkNo))
            {
                mChartPathList[mDaoChannel.LinkNo].Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Draws the static parts once: dB labels and ticks, frequency labels and ticks, one handle
        /// and one column of F/G/Q boxes per band, the grid frame, row headers, the H/L labels and
        /// the Q squares.
        /// </summary>
        private void drawXYLine() { 
            // Left end of the y ticks; they run from x 42 to the y axis at 49.
            float ty = 35;
            //draw y label
            int ydstep = yGainStr.Length - 1;
            float ystep = (float)(bottomCanvas.ActualHeight - TEXT_HEIGHT) / (ydstep);
            // Each label sits 13 px above its gridline and is right-aligned in a five-character
            // column: "-20dB" starts at x −2 and "0dB" at x 12.
            for (int i = 0; i < yGainStr.Length; i++)
            {
                //draw text
                drawText((5 - yGainStr[i].Length) * PER_CHART_WIDTH - 2, (ydstep - i) * ystep - 13, yGainStr[i], bottomCanvas);
                //draw y line
                addLineShape(ty + PER_CHART_WIDTH, (ydstep - i) * ystep, mStartX, (ydstep - i) * ystep, 0.5, bottomCanvas);
                // only zero y line 
                if (i == CHART_MAX)
                {
                    // Drawn on lineCanvas at mZeroY, in the same coordinates as the curves.
                    addLineShape(0, mZeroY, mChartWidth, mZeroY, 0.1, lineCanvas);
                }
            }
            // The grid is split into three rows: frequency at the top, gain in the middle, Q at
            // the bottom.
            int gainy = (int)eqGridCanvas.ActualHeight/3;
            int quay = (int)eqGridCanvas.ActualHeight*2/3;
            // Runs over all 32 axis positions; the last one, 24000 Hz, gets only a tick.
            for (int i = 0; i < xEllipAxis.Length; i++)
            {
                //draw x text
                if (i != xEllipAxis.Length - 1)
                {
                    // Centres the label under its tick. For "1k" the offset is 49 − 7 − 7 + 5, so
                    // the label starts 9 px left of the tick.
                    drawText(xEllipAxis[i] + mStartX - (xFrepStr[i].Length * PER_CHART_WIDTH) / 2 - PER_CHART_WIDTH + 5, mStartY + 4, xFrepStr[i], bottomCanvas);
                    // Each band starts with its handle on the 0 dB line at its nominal frequency.
                    drawElipse(xEllipAxis[i], mZeroY, i);
                    addEqLine(xEllipAxis[i] + mStartX, 0, xEllipAxis[i] + mStartX, eqGridCanvas.ActualHeight, 0.5);
                    addEqTb(xEllipAxis[i] + mStartX, 0, "F", i);
                    addEqTb(xEllipAxis[i] + mStartX, gainy, "G", i);
                    addEqTb(xEllipAxis[i] + mStartX, quay, "Q", i);
                }
                //draw x index line
                addLineShape(xEllipAxis[i] + mStartX, mStartY, xEllipAxis[i] + mStartX, mStartY + TEXT_HEIGHT / 2 - 2, 0.5, bottomCanvas);
            }
            //draw y axis
            addLineShape(mStartX, 0, mStartX, mStartY, 0.5, bottomCanvas);
            //draw x axis
            addLineShape(mStartX, mStartY, bottomCanvas.ActualWidth, mStartY , 0.5, bottomCanvas);
            //draw eqGridCanvas border and row lines
            addEqLine(mStartX, 0, eqGridCanvas.ActualWidth, 0,1);
            // Bottom border of the grid; the next two lines divide the three rows.
            addEqLine(mStartX, eqGridCanvas.ActualHeight, eqGridCanvas.ActualWidth, eqGridCanvas.ActualHeight,  1);
            addEqLine(mStartX, gainy, eqGridCanvas.ActualWidth, gainy, 0.5);
            addEqLine(mStartX, quay, eqGridCanvas.ActualWidth, quay, 0.5);
            addEqLine(eqGridCanvas.ActualWidth, 0, eqGridCanvas.ActualWidth, eqGridCanvas.ActualHeight,1);
            // 3 label
            addEqGridLabel(8, -5, "FREQ");
            addEqGridLabel(8, gainy - 5, "GAIN");
            addEqGridLabel(18, quay-3, "Q");
            // H starts at the left edge halfway down; L starts at the 20000 Hz position one text
            // height lower, so the two do not overlap when both are unset.
            drawHLPassText(0, bottomCanvas.ActualHeight/2, "H");
            drawHLPassText(xEllipAxis[mEllipSize -1 ], bottomCanvas.ActualHeight / 2 + TEXT_HEIGHT, "L");
            // Added after the handles, so the squares lie above them.
            drawRectangle();
        }
        /// <summary>
        /// White line on eqGridCanvas in its own coordinates.
        /// </summary>
        private void addEqLine(double x1, double y1, double x2, double y2, double thicness) {
            Line axisLine = new Line();
            axisLine.X1 = x1;
            axisLine.Y1 = y1;
            axisLine.X2 = x2;
            axisLine.Y2 = y2;
            axisLine.Stroke = Brushes.White;
            axisLine.StrokeThickness = thicness;
            eqGridCanvas.Children.Add(axisLine);
        }

        /// <summary>
        /// Rejects typed text with any character other than digits, '.' and '-'. Only the typed
        /// piece is checked, so a malformed number such as "1-2" can still be entered and is caught
        /// in EqOrGainLostFocus.
        /// </summary>
        private void FreqTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("^[0-9.-]+$");
            System.Console.WriteLine("\r\n>>>text value=" + e.Text + " mathch=" + regex.IsMatch(e.Text).ToString());
            e.Handled = !regex.IsMatch(e.Text);
        }
        /// <summary>
        /// Creates one grid box. text is "F", "G" or "Q", and index is the band, so names and tags
        /// run from F0 to Q30.
        /// </summary>
        private void addEqTb(double x, double y, String text, int index)
        {
            TextBox tb = new TextBox();
            tb.Focusable =false ;
            // Registration lets FindName("F3") reach the box. Registering the same name twice
            // throws ArgumentException, so each name is created only once.
            eqGridCanvas.RegisterName(text + index, tb);
            tb.PreviewTextInput +=new TextCompositionEventHandler(FreqTextInput);
            // Turning off the input method keeps input to plain keystrokes, which FreqTextInput
            // filters.
            InputMethod.SetIsInputMethodEnabled(tb, false);
            tb.Name = text + index;
            tb.Tag = text + index;
            //init value
            Binding binding = new Binding("Eqs[" + index + "]");
            // One-way bindings: typing never writes GridChannel; EqOrGainLostFocus commits
            // instead.
            binding.Mode = BindingMode.OneWay;
            if (text == "F")
            {
                tb.FontSize = 10;
                binding = new Binding("Freqs[" + index + "]");
                binding.Mode = BindingMode.OneWay;
            }
            else if (text.StartsWith("G"))
            {
                // Gain boxes are always focusable; F and Q boxes only become focusable through
                // setArgsEq.
                tb.Focusable = true;
                binding = new Binding("Gains[" + index + "]");
                binding.Mode = BindingMode.OneWay;
            }
            tb.SetBinding(TextBox.TextProperty, binding);
            tb.VerticalContentAlignment = VerticalAlignment.Center;
            tb.HorizontalContentAlignment = HorizontalAlignment.Center;
            //文本框获得焦点时变色
            Binding binding2 = new Binding("IsFocused");
            binding2.ElementName = tb.Name;
            binding2.Converter = tbForeConv;
            tb.SetBinding(TextBox.ForegroundProperty, binding2);
            tb.Background = Brushes.Transparent;
            tb.BorderThickness = new Thickness(0);
            tb.Height = eqGridCanvas.ActualHeight / 3;
            // One column per band, with the width held between 16 and 40 px.
            tb.Width = eqGridCanvas.ActualWidth / GridChannel.BAND_MAX;
            tb.Padding = new Thickness(0);
            tb.MinWidth = 16;
            tb.MaxWidth = 40;
            Canvas.SetLeft(tb, x);
            Canvas.SetTop(tb, y);
            // Leaving, Enter and arrow keys all lead to the same commit path.
            tb.LostFocus +=  new RoutedEventHandler(EqOrGainLostFocus);
            tb.GotFocus += new RoutedEventHandler(EqOrGainGotFocus);
            tb.PreviewKeyDown += new KeyEventHandler(TextKeyDown);
            tb.KeyUp += new KeyEventHandler(TextKeyUp);
            eqGridCanvas.Children.Add(tb);
        }

        /// <summary>
        /// Up/Down step the focused value: F by 1 Hz, G and Q by 0.1, rounded to one decimal. Each
        /// step is stored and then committed through EqOrGainLostFocus.
        /// </summary>
        private void TextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                // Held true until TextKeyUp, so other code can see that a value is being stepped.
                isMouseInEQChart = true;
                TextBox tb = sender as TextBox;
                String text = tb.Name;
                int band = int.Parse(text.Substring(1));
                if (e.Key == Key.Down)
                {
                    if (text.StartsWith("F"))
                    {
                        int fre = mDaoChannel.Freqs[band];
                        fre--;
                        // At a limit the clamped value is not stored, so GridChannel keeps its old
                        // value: G at −15.0 stepped down gives −15.1 and nothing changes.
                        if (fre < 20)
                        {
                            fre = 20;
                        }
                        else { 
                            mDaoChannel.invalidata(GridChannel.UPTYPE.FREQ, band, fre);
                        }
                    }
                    if (text.StartsWith("G"))
                    {
                        float gain = mDaoChannel.Gains[band];
                        gain -= 0.1f;
                        gain = (float)Math.Round(gain, 1);
                        if (gain < -15)
                        {
                            gain = -15;
                        }
                        else
                        {
                            mDaoChannel.invalidata(GridChannel.UPTYPE.GAIN, band, gain);
                        }
                    }
                    if (text.StartsWith("Q"))
                    {
                        float quality = mDaoChannel.Eqs[band];
                        quality -= 0.1f;
                        quality = (float)Math.Round(quality, 1);
                        // Q steps down to 0.1 here, though the drag handles stop at 0.5 and
                        // calEqPoints draws any Q below 0.5 as 0.5.
                        if (quality < 0.1f)
                        {
                            quality = 0.1f;
                        }
                        else
                        {
                            mDaoChannel.invalidata(GridChannel.UPTYPE.EQ, band, quality);
                        }
                    }
                }
                else if(e.Key == Key.Up)
                {
                    if (text.StartsWith("F"))
                    {
                        int fre = mDaoChannel.Freqs[band];
                        fre++;
                        if (fre > 20000)
                        {
                            fre = 20000;
                        }
                        else { 
                            mDaoChannel.invalidata(GridChannel.UPTYPE.FREQ, band, fre);
                        }
                    }
                    if (text.StartsWith("G"))
                    {
                        float gain = mDaoChannel.Gains[band];
                        gain += 0.1f;
                        gain = (float)Math.Round(gain, 1);
                        if (gain > 10)
                        {
                            gain = 10;
                        }
                        else
                        {
                            mDaoChannel.invalidata(GridChannel.UPTYPE.GAIN, band, gain);
                        }
                    }
                    if (text.StartsWith("Q"))
                    {
                        float quality = mDaoChannel.Eqs[band];
                        quality += 0.1f;
                        quality = (float)Math.Round(quality, 1);
                        if (quality > 9)
                        {
                            quality = 9;
                        }
                        else
                        {
                            mDaoChannel.invalidata(GridChannel.UPTYPE.EQ, band, quality);
                        }
                    }
                }
                else {
                    System.Console.WriteLine("###TextKeyDown unknowType ####key:" + e.Key);
                    return;
                }
                // Commits from the box's current text, which sends the value and redraws.
                EqOrGainLostFocus(sender, null);
                // Stamped after the commit, so leaving for another box within a second pauses in
                // EqOrGainLostFocus.
                mLastTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            }
        }

        /// <summary>
        /// Enter commits, releasing Up/Down clears the stepping flag, and Left/Right move focus
        /// between bands of the same row.
        /// </summary>
        private void TextKeyUp(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string na = tb.Name;
            string type = na.Substring(0, 1);
            switch (e.Key)
            {
                // Commits without leaving the box; the later real focus loss commits again.
                case Key.Return:
                    {
                        EqOrGainLostFocus(sender, null);
                        break;
                    }
                case Key.Up:
                case Key.Down:
                    {
                        isMouseInEQChart = false;
                        tb.SelectionStart = tb.Text.Length;
                        break;
                    }
                case Key.Left:
                    {
                        // The focus change below raises LostFocus on this box, and with the fresh
                        // stamp it pauses 800 ms unless this box was the last one committed.
                        mLastTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                        int num = int.Parse(na.Substring(1)) - 1;
                        // In argsEq mode, Left from G0 goes to F30 and from Q0 to G30, so the rows
                        // form one chain F, G, Q. From F0, and from any first box otherwise, focus
                        // moves to the main window's slider_DelayCh8.
                        if (num < 0)
                        {
                            if (isArgsEq)
                            {
                                if (type == "F")
                                {
                                    ((MainWindow)Application.Current.MainWindow).slider_DelayCh8.Focus();
                                }
                                else if (type == "Q")
                                {
                                    (eqGridCanvas.FindName("G" + (mEllipSize - 1)) as TextBox).Focus();
                                }
                                else if (type == "G")
                                {
                                    (eqGridCanvas.FindName("F" + (mEllipSize - 1)) as TextBox).Focus();
                                }
                            }
                            else
                            {
                                ((MainWindow)Application.Current.MainWindow).slider_DelayCh8.Focus();
                            }
                        }
                        else
                        {
                            (eqGridCanvas.FindName(type + num) as TextBox).Focus();
                        }
                        break;
                    }
                case Key.Right:
                    {
                        mLastTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                        int num = int.Parse(na.Substring(1)) + 1;
                        // In argsEq mode, Right from F30 goes to G0, from G30 to Q0, and from Q30
                        // to slider_DelayCh8. Otherwise, where only gain boxes take focus, Right
                        // from G30 goes to ch_slb1.
                        if (num > mEllipSize - 1)
                        {
                            if (isArgsEq)
                            {
                                if (type == "F")
                                {
                                    (eqGridCanvas.FindName("G" + 0) as TextBox).Focus();
                                }
                                else if (type == "Q")
                                {
                                    ((MainWindow)Application.Current.MainWindow).slider_DelayCh8.Focus();
                                }
                                else if (type == "G")
                                {
                                    (eqGridCanvas.FindName("Q" + 0) as TextBox).Focus();
                                }
                            }
                            else
                            {
                                ((MainWindow)Application.Current.MainWindow).ch_slb1.Focus();
                            }
                        }
                        else
                        {
                            (eqGridCanvas.FindName(type + num) as TextBox).Focus();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Row header on the grid, filled with the application resource GridBorderColor.
        /// </summary>
        private void addEqGridLabel(double x,double y, string text)
        {
            Label lbl = new Label();
            lbl.Content = text;
            lbl.Foreground = Brushes.White;
            lbl.Background = Application.Current.Resources["GridBorderColor"] as SolidColorBrush;
            lbl.BorderThickness = new Thickness(0);
            lbl.Padding = new Thickness(0);
            lbl.HorizontalContentAlignment = HorizontalAlignment.Center;
            lbl.Height = eqGridCanvas.ActualHeight/2;
            lbl.Width = 36;
            Canvas.SetLeft(lbl, x);
            Canvas.SetTop(lbl, y);
            eqGridCanvas.Children.Add(lbl);

        }
        private void addLineShape(double x1, double y1, double x2, double y2, double thicness, Canvas drawCan)
        {
            Line lineShap = new Line();
            lineShap.X1 = x1;
            lineShap.Y1 = y1;
            lineShap.X2 = x2;
            lineShap.Y2 = y2;
            lineShap.Stroke = Brushes.White;
            lineShap.StrokeThickness = thicness;
            drawCan.Children.Add(lineShap);
        }
        /// <summary>
        /// Static white label placed by its top-left corner.
        /// </summary>
        private void drawText(double x, double y, String text, Canvas canvasObj){
            Label lbl = new Label();
            lbl.Content = text;
            lbl.Foreground = Brushes.White;
            lbl.Background = Brushes.Transparent;
            lbl.BorderThickness = new Thickness(0);
            Canvas.SetLeft(lbl, x);
            Canvas.SetTop(lbl, y);
            canvasObj.Children.Add(lbl);
        }
        /// <summary>
        /// Creates a draggable cutoff label. Its Name ("H" or "L") tells ChartMouseMove which
        /// filter to change. Being on elipCanvas, its x is in the same plot coordinates as
        /// calXToFreq uses.
        /// </summary>
        private void drawHLPassText(double x, double y, String text)
        {
            Label lbl = new Label();
            lbl.Name = text;
            lbl.Content = text;
            lbl.Cursor = Cursors.SizeWE;
            lbl.Foreground = Brushes.White;
            lbl.Background = Brushes.Transparent;
            lbl.BorderThickness = new Thickness(0);
            lbl.FontWeight = FontWeights.Bold; lbl.Padding = new Thickness(0);
            lbl.HorizontalContentAlignment = HorizontalAlignment.Left;
            lbl.VerticalContentAlignment = VerticalAlignment.Center;
            lbl.MouseDown += new MouseButtonEventHandler(ChartMouseDown);
            lbl.MouseUp += new MouseButtonEventHandler(ChartMouseUp);
            Canvas.SetLeft(lbl, x);

            Canvas.SetTop(lbl, y);
            elipCanvas.Children.Add(lbl);
            if (text == "H")
            {
                mHpLabel = lbl;
            }
            else

                mLoLabel = lbl;
        }
        /// <summary>
        /// Creates the band-i handle centred on (x, y). It is registered as "Ellp"+i so
        /// updateEllipse can find it, and named "N"+i so the handlers can read i.
        /// </summary>
        private void drawElipse(double x, double y, int i)
        {
            Ellipse point = new Ellipse();
            elipCanvas.RegisterName(EllipsePre + i, point);
            point.Name = "N"+i;
            point.Cursor = Cursors.Hand;
            point.Fill = Brushes.White;
            point.Width = point.Height = ELLPWIDTH*2;
            point.StrokeThickness = 0.1;
            point.Stroke = Brushes.Black;
            Canvas.SetLeft(point, x-ELLPWIDTH);
            Canvas.SetTop(point, y-ELLPWIDTH);
            point.MouseDown += new MouseButtonEventHandler(ChartMouseDown);
            point.MouseUp += new MouseButtonEventHandler(ChartMouseUp);
            //不能用mouseMove，否则lostFocus和lostFocus产生冲突
            point.MouseEnter += new MouseEventHandler(EnterEllipse);
            elipCanvas.Children.Add(point);
        }

        /// <summary>
        /// Creates the two Q squares: index 0 becomes mLeftRect and index 1 mRightRect. They start
        /// collapsed because isArgsEq is false at construction, and updateQLabel positions them
        /// beside a handle.
        /// </summary>
        private void drawRectangle() {
            for (int i = 0; i < 2; i++)
            {
                Rectangle rec = new Rectangle();
                rec.Width = rec.Height = ELLPWIDTH * 3;
                rec.Cursor = Cursors.SizeWE;
                rec.Stroke = Brushes.Red;
                rec.StrokeThickness = 2;
                rec.Fill = Brushes.Transparent;
                rec.Visibility = isArgsEq ? Visibility.Visible : Visibility.Collapsed;
                rec.MouseDown += new MouseButtonEventHandler(ChartMouseDown);
                rec.MouseUp += new MouseButtonEventHandler(ChartMouseUp);
                Canvas.SetLeft(rec, i * ELLPWIDTH);
                Canvas.SetTop(rec, mZeroY + ELLPWIDTH * 9);
                elipCanvas.Children.Add(rec);
                 if (i == 0) {
                    mLeftRect = rec;
                }else {
                    mRightRect = rec;
                }
            }
        }
        /// <summary>
        /// Moves the 31 handles to the positions calEqLine stored for mCurLine, so calEqLine must
        /// have run for that channel first.
        /// </summary>
        private void updateEllipse() {
            List<Point> hs = mEllipseDic[mCurLine];
            for (int i = 0; i < hs.Count; i++)
            { 
                 Ellipse ell=elipCanvas.FindName(EllipsePre+i) as Ellipse;
                Canvas.SetLeft(ell, hs[i].X - ELLPWIDTH);
                Canvas.SetTop(ell, hs[i].Y - ELLPWIDTH);
            }
        }
        /// <summary>
        /// Places the Q squares on either side of a handle, below it, with a gap that shrinks as Q
        /// grows. For Q 3 the offset is 90 − 30 = 60, putting both square centres 70 px from the
        /// handle's centre.
        /// </summary>
        private void updateQLabel(Ellipse elip) {
            if (isArgsEq && elip != null)
            {
                double left = Canvas.GetLeft(elip);
                double top = Canvas.GetTop(elip);
                int num = int.Parse(elip.Name.Substring(1));
                // Default Q is used until a channel is bound.
                float qvalue = GridChannel.DEF_EQ;
                if (mDaoChannel != null)
                {
                    qvalue = mDaoChannel.Eqs[num];
                }
                Canvas.SetLeft(mLeftRect, left - ELLPWIDTH * 3 - (QGAP -qvalue*10));
                Canvas.SetTop(mLeftRect, top + ELLPWIDTH * 2);
                Canvas.SetLeft(mRightRect, left + ELLPWIDTH * 2 +(QGAP -qvalue*10));
                Canvas.SetTop(mRightRect, top + ELLPWIDTH * 2);
                mLeftRect.Visibility = Visibility.Visible;
                mRightRect.Visibility = Visibility.Visible;
            }
            else {
                mLeftRect.Visibility = Visibility.Hidden;
                mRightRect.Visibility = Visibility.Hidden;
            }
        }
        
        /**
         * 计算高通线
         * @param hPassFrep
         * @param hPassSlop
         */
        private void calHpassPoints(int hPassFrep, int hPassSlop, List<Point> points)
        {
            // High-pass: builds spline knots from the cutoff in Hz and the slope index, then
            // samples the spline at each pixel into absolute y values.
            EqLine hiPassLine = calEqPoints(hPassFrep, 0, hPassSlop, EqLine.EQTYPE.EQ_TYPE_HIGH_PASS);
            //High-Pass 3 方程
            int[] temparr = new int[XPointSize];
            for (int j = 0; j < hiPassLine.Point_num - 1; j++)
            {
                // Evaluates segment j at each whole pixel between its knots, within 0 to
                // XPointSize−1, as A3·(X[j+1]−x)³ + A1·(X[j+1]−x) + B3·(x−X[j])³ + B1·(x−X[j]),
                // using the coefficients from spline.
                for (int xx = hiPassLine.X[j] ; xx < hiPassLine.X[j + 1]&&xx<XPointSize; xx++)
                {
                    if (xx < 0) continue;
                    temparr[xx] = (int)( hiPassLine.A3[j] * Math.Pow(hiPassLine.X[j + 1] - xx, 3) + hiPassLine.A1[j] * (hiPassLine.X[j + 1] - xx)
                            + hiPassLine.B3[j] * Math.Pow(xx - hiPassLine.X[j], 3) + hiPassLine.B1[j] * (xx - hiPassLine.X[j]));
                }
            }
            // Pixels left of the first knot take its y. When that knot is at a negative x, which
            // happens for low cutoffs, this loop does nothing.
            for (int j = 0; j < hiPassLine.X[0]; j++)
            {
                temparr[j] = (int)hiPassLine.Y[0];
            }

            // A 0 marks a pixel no segment filled (right of the last knot), and such pixels are
            // set to 0 dB. A computed y of exactly 0 is treated the same way.
            for (int k = 0; k < XPointSize; k++)
            {
                if (temparr[k] == 0)
                {
                    points.Add(new Point(xPoints[k], mZeroY));
                }
                else
                {
                    points.Add(new Point(xPoints[k], temparr[k]));
                }
            }
        }
        /**
         * 计算低通线
         * @param lPassFrep
         * @param lPassSlop
         * @param hPassSlop
         * @param points
         */
        private void calLpassPoints(int lPassFrep, int lPassSlop, int hPassSlop, List<Point> points)
           {
            // Low-pass: builds knots the same way and either sums them with the high-pass points
            // already in the list or fills the list itself.
            EqLine loPassLine = calEqPoints(lPassFrep, 0, lPassSlop, EqLine.EQTYPE.EQ_TYPE_LOW_PASS);
            //Low-Pass 3 方程
            int[] temparr = new int[XPointSize];
            for (int j = 0; j < loPassLine.Point_num - 1; j++)
            {
                for (int xx = loPassLine.X[j] ; xx < loPassLine.X[j + 1] && xx<XPointSize; xx++)
                {
                    if (xx < 0) continue;
                    temparr[xx] = (int)(loPassLine.A3[j] * Math.Pow(loPassLine.X[j + 1] - xx, 3) + loPassLine.A1[j] * (loPassLine.X[j + 1] - xx)
                            + loPassLine.B3[j] * Math.Pow(xx - loPassLine.X[j], 3) + loPassLine.B1[j] * (xx - loPassLine.X[j]));
                }
            }
            //20000hz是最右边固定的
            for (int j = loPassLine.X[loPassLine.Point_num - 1]; j < XPointSize; j++)
            {
                // Pixels right of the last knot (64 × cutoff) keep its deepest y. If that knot is
                // past the plot, nothing is filled.
                temparr[j] = (int)loPassLine.Y[loPassLine.Point_num - 1];
            }

            // When high-pass points exist, the low-pass attenuation is added onto them wherever it
            // was computed. Pixels left of the low-pass curve keep the high-pass value.
            if (hPassSlop > 0 && points.Count > 0)
            {
                for (int k = 0; k < XPointSize; k++)
                {
                    if (temparr[k] != 0)
                    {
                        // At 10 px/dB, high-pass y 110 (−1 dB) and low-pass y 130 (−3 dB) give 130
                        // + 10 = 140, which is −4 dB.
                        points[k] = new Point(xPoints[k], temparr[k] + (points[k].Y - mZeroY));
                    }
                }
            }
            else
            {
                for (int k = 0; k < XPointSize; k++)
                {
                    if (temparr[k] == 0)
                    {
                        points.Add(new Point(xPoints[k], mZeroY));
                    }
                    else
                    {
                        points.Add(new Point(xPoints[k], temparr[k]));
                    }
                }
            }
        }
		
        private int[] calcXlin()
        {
            // One pixel x per xFreqs entry; the 24000 Hz entry maps to mChartWidth.
            int[] points = new int[xFreqs.Length];
            for (int i = 0; i < xFreqs.Length; i++)
            {
                points[i] = calFreqToX(xFreqs[i]);
            }
            return points;
        }
        private int calFreqToX(float freq)
        {
            // Log scale from 20 Hz at x 0 to 24000 Hz at mChartWidth. With a 600 px plot, 1000 Hz
            // gives (3 − 1.30103)/3.07918 × 600 = 331.06, truncated to 331.
            double d =Math.Log10(20);
            double d2 = Math.Log10(24000) - d;
            return (int)((Math.Log10(freq) - d) / d2 * (mChartWidth));
        }
        private int calXToFreq(double x) {
            double d = Math.Log10(20);
            double d2 = Math.Log10(24000) - d;
            // Inverse of calFreqToX with truncation: x 331 on 600 px gives 10^2.99972 = 999.4, so
            // 999 Hz. Positions past 20000 Hz are capped at 20000.
            int fre = (int)(Math.Pow(10, ((x / mChartWidth) * d2 + d)));
            if (fre >20000) {
                fre = 20000;
            }
            return fre;
        }
        private float calYToDb(double y) {
            float db = 0;
            // Above the top is +10 dB, exactly mZeroY is 0 dB, and at or below mMaxDbY is −15 dB.
            if (y <= 0 ){
                db = 10f;
                return db;
            }else if (y == mZeroY){
                db = 0;
                return db;
            }else if (y >=mMaxDbY ){
				db = -15f;
                return db;
			}

            // Otherwise linear: with mZeroY 100 and 0.1 dB/px, y 150 gives −5.0 dB, rounded to one
            // decimal.
            db = ((mZeroY - (float)y) * mDbPerY);
            db =(float)Math.Round(db,1);
            return db;
        }
        private float calDbToY(float db) {
            float y = 0;
            // Inverse of calYToDb: 0 dB maps to mZeroY, +10 dB or more to the top, and −15 dB or
            // less to mMaxDbY.
            if (db == 0)
            {
                y = mZeroY;
                return y;
            }
            else if (db >=10 ) {
                y = 0;
                return y;
            }
			else if (db <=-15 ) {
				y =mMaxDbY;
                return y;
			}
            // With mZeroY 100 and 10 px/dB, −5 dB gives y 150 and +3 dB gives y 70.
            y=mZeroY-db*(mStartY/DB_MAX);
            y = (float)Math.Round(y, 1);
            return y;
        }
        private List<Point> calEqLine()
        {
            // Builds the current channel's summed peaking-EQ curve and handle positions from
            // GridChannel. Both are cached under mCurLine, and the curve is returned as absolute y
            // values.
            int[] temparr = new int[XPointSize];
            List<Point> olist = new List<Point>(mEllipSize);
            // IsBypassEQ becomes 1 as soon as any band has a nonzero gain, and stays 0 otherwise.
            mDaoChannel.IsBypassEQ = 0;
            //no pass line
            for(int i=0;i<mEllipSize;i++){
                EqLine line = null;

                float gain = mDaoChannel.Gains[i];
                float q = mDaoChannel.Eqs[i];
                int hz = mDaoChannel.Freqs[i];
                
                bool dirty = false;

                // A band with 0 gain sits on the 0 dB line.
                double dby=mZeroY;
                //gain
                if (gain != 0)
                {
                    dby = calDbToY(gain);
                    dirty = true;
					mDaoChannel.IsBypassEQ = 1;
                }
                // The handle moves off its nominal x only when its frequency differs from the
                // default.
                int dbx = xEllipAxis[i];
                //fre
                if (hz != xFreqs[i])
                {
                    dbx = calFreqToX(hz);
                    dirty = true;
                }
                // Every band gets a handle position, whether or not it adds to the curve.
                olist.Add(new Point(dbx, dby));
                // Only a band with nonzero gain or a moved frequency gets a curve. A moved band
                // with 0 gain yields all-zero offsets and leaves the sum unchanged.
                if (dirty || (q != GridChannel.DEF_EQ && gain != 0))
                {
                    // For peaking curves x_fc is a pixel x and dby an absolute y; calEqPoints
                    // turns dby into an offset from mZeroY.
                    line = calEqPoints(dbx, (float)dby, q, EqLine.EQTYPE.EQ_TYPE_BYPASS);
                    int[] temp = new int[XPointSize];
                    for (int j = 0; j < line.Point_num - 1; j++)
                    {
                        for (int xx = line.X[j] ; xx < line.X[j + 1] && xx < XPointSize; xx++)
                        {
                            if (xx < 0) continue;
                            // Same segment evaluation as for the pass filters, giving this band's
                            // offsets from 0 dB.
                            temp[xx] = (int)(line.A3[j] * Math.Pow(line.X[j + 1] - xx, 3) + line.A1[j] * (line.X[j + 1] - xx)
                                     + line.B3[j] * Math.Pow(xx - line.X[j], 3) + line.B1[j] * (xx - line.X[j]));
                        }
                    }
                    // Bands add in dB. At a pixel where a +3 dB band (−30 px) and a +2 dB band
                    // (−20 px) both peak, the sum is −50 px, which is +5 dB.
                    for (int a = 0; a < XPointSize; a++)
                    {
                        temparr[a] += temp[a];
                    }
                }
            }
            // Handle positions are stored under mCurLine for updateEllipse.
            if (mEllipseDic.ContainsKey(mCurLine)) mEllipseDic.Remove(mCurLine);
            mEllipseDic.Add(mCurLine, olist);
            List<Point> points = new List<Point>(XPointSize);
            for (int k = 0; k < XPointSize; k++)
            {
                // Offsets are turned back into absolute y around the 0 dB line.
                points.Add(new Point(xPoints[k], temparr[k] + mZeroY));
            }
            // Cached so a later redraw without forced recalculation can reuse this curve.
            if (mEqPointDic.ContainsKey(mCurLine)) mEqPointDic.Remove(mCurLine);
            mEqPointDic.Add(mCurLine, points); 
            return points;
        }
        /**
         * 
         * @param x_fc
         *            x坐标
         * @param y_gain
         *            y坐标值
         * @param q
         *            q因子
         * @param type
         *            待生成线条的类型
         * @return
         */
        private EqLine calEqPoints(int x_fc, float y_gain, float q, EqLine.EQTYPE type)
        {
            // Returns spline knots and coefficients for one curve. For the pass types, x_fc is a
            // cutoff in Hz, q is the slope index and y_gain is ignored. For the peaking type, x_fc
            // is a pixel x, y_gain an absolute y and q the band's Q.
            mEqLine = new EqLine();
            // Applies to every type: Q below 0.5 is drawn as 0.5.
            if (q < 0.5)
                q = 0.5f;
            if (EqLine.EQTYPE.EQ_TYPE_HIGH_PASS == type || EqLine.EQTYPE.EQ_TYPE_LOW_PASS == type)
            {
                y_gain = mZeroY;
            }
            // Sets the peaking width: 0.16/Q, later scaled by 300 px.
            float qGap = ((0.8f) / (5.0f)) / q;
            if (EqLine.EQTYPE.EQ_TYPE_LOW_PASS == type)
            {
                // Low-pass knots: flat 0 dB left of the cutoff, −3 dB at the cutoff, then one knot
                // per octave up to 64 × cutoff, each slope × 6 dB lower.
                mEqLine.Point_num = 8;
                float d = calFreqToX(x_fc);
                // With a 600 px plot, 2 × 600 / 31 is 38 in integer arithmetic, so for slope 2 the
                // flat knot is 36 px left of the cutoff; slope 1 uses 8 × 600 / 31 = 154 px.
                float d1 = d - 2 * mChartWidth / mEllipSize + q;
                if (q == 1)
                {
                    d1 = d - 8 * mChartWidth / mEllipSize;
                }
                float d2 = calFreqToX(x_fc * 2);
                float d3 = calFreqToX(x_fc * 4);
                float d4 = calFreqToX(x_fc * 8);
                float d5 = calFreqToX(x_fc * 16);
                float d6 = calFreqToX(x_fc * 32);
                float d7 = calFreqToX(x_fc * 64);

                // mStartY/DB_MAX is pixels per dB, so f1 is 3 dB below 0 and each ll step is slope
                // × 6 dB: 120 px for slope 2 at 10 px/dB.
                float f1 = y_gain + 3 * (mStartY / DB_MAX);
                float ll = q * 6 * (mStartY / DB_MAX);
                float f2 = y_gain+ ll;
                float f3 = f2 + ll;
                float f4 = f3 + ll;
                float f5 = f4 + ll;
                float f6 = f5 + ll;
                float f7 = f6 + ll;

                float[] xtab = { d1, d, d2, d3, d4, d5, d6, d7 };
                float[] ytab = { y_gain, f1, f2, f3, f4, f5, f6, f7 };
                for (int i = 0; i < 8; i++)
                {
                    mEqLine.X[i] = (int)xtab[i];
                    mEqLine.Y[i] = ytab[i];
                }

            }
            else if (EqLine.EQTYPE.EQ_TYPE_HIGH_PASS == type)
            {

                // High-pass knots mirror the low-pass: one knot per octave from cutoff/64 up to
                // the cutoff, −3 dB at the cutoff, a small dip at cutoff + 2·cutoff/slope and 0 dB
                // at cutoff + 3·cutoff/slope.
                mEqLine.Point_num = 9;
                float d = calFreqToX(x_fc);
                float d1 = calFreqToX(x_fc + x_fc * 3 / q);
                float d2 = calFreqToX(x_fc + x_fc * 2 / q);
                // x_fc is an int here, so these divisions truncate: 100 Hz gives knots at 50, 25,
                // 12 and 6 Hz.
                float d3 = calFreqToX(x_fc / 2);
                float d4 = calFreqToX(x_fc / 4);
                float d5 = calFreqToX(x_fc / 8);
                float d6 = calFreqToX(x_fc / 16);
                // For cutoffs at or below 32 or 64 Hz, x_fc / 32 or x_fc / 64 can round to 0 Hz.
                // Points 32 px left of the next one are used instead, keeping X ascending; the
                // fill loops skip x < 0.
                float d7 = d6 - 32;
                // For 100 Hz, 100/32 is 3 and 100/64 is 1 Hz, which is at x −253 on a 600 px plot;
                // the fill loops skip negative x.
                if (x_fc > 32)
                {
                    d7 = calFreqToX(x_fc / 32);
                }
                float d8 = d7 - 32;
                if (x_fc > 64)
                {
                    d8 = calFreqToX(x_fc / 64);
                }
                // The dip is 0.3/slope dB, so steeper slopes dip less above the cutoff.
                float f1 = y_gain + ((0.3f / q) * (mStartY / DB_MAX));
				float f2 = y_gain + 3 * (mStartY / DB_MAX);
                float ll = q * 6 * (mStartY / DB_MAX);
                float f3 = y_gain + ll;
                float f4 = f3 + ll;
                float f5 = f4 + ll;
                float f6 = f5 + ll;
                float f7 = f6 + ll;
				float f8 = f7 + ll;

                // Knots are listed in increasing x, deepest first, as spline requires.
                float[] xtab = { d8, d7,d6, d5, d4, d3, d, d2, d1 };
                float[] ytab = { f8,f7, f6, f5, f4, f3, f2, f1, y_gain };
                for (int i = 0; i < 9; i++)
                {
                    mEqLine.X[i] = (int)xtab[i];
                    mEqLine.Y[i] = ytab[i];
                }
            }
            else
            {
                // Peaking curve: seven knots symmetric about the band's x, with offsets of 0, 20
                // %, 80 %, 100 %, 80 %, 20 % and 0 of the gain offset.
                mEqLine.Point_num = 7;
                // From here on y values are offsets from the 0 dB line, not absolute y.
                y_gain = y_gain - mZeroY;
                float zuodian = y_gain * 0.2f;
                float youdian = y_gain * 0.8f;
                // Knot distances are 48/Q, 192/Q and 480/Q px on each side, so Q 1 spans ±480 px
                // and Q 2 half of that.
                float[] xtab = { x_fc - qGap * 10 * 300, x_fc - qGap * 4 * 300, x_fc - qGap * 1 * 300, x_fc,
                         x_fc + qGap * 1 * 300, x_fc + qGap * 4 * 300, x_fc + qGap * 10 * 300
                        };
                float[] ytab = { 0, zuodian, youdian, y_gain, youdian, zuodian, 0 };
                for (int i = 0; i < 7; i++)
                {
                    mEqLine.X[i] = (int)xtab[i];
                    mEqLine.Y[i] = ytab[i];
                }
            }
            // Zero slope at both ends makes each curve meet the flat line without a kink.
            mEqLine.Begin_k1 = (0);
            mEqLine.End_k1 = (0);
            spline(mEqLine);

            return mEqLine;
        }
        /*** 
        //X,Y:      Array of the input points for spine interpolation
        //num:      the number of the input points
        //begin_k1: the first derivatives of the begin input points  
         //end_k1: the first derivatives of the end input points
        //A3:     the out points'param A3
        //A1:     the out points'param A1
        //B3:     the out points'param B3
        //B1:     the out points'param B1 
        //return 0: success   -1: error 
                */
        private int spline(EqLine line)
        {
            // Solves a clamped cubic spline through the knots by moments (second derivatives) and
            // writes per-segment coefficients into the line. It returns 0, or −1 without computing
            // anything when Point_num is outside 3–51; the callers here use 7 to 9 knots.
            float[] H = new float[50];
            float[] F = new float[50];
            float[] mu = new float[51];
            float[] lamd = new float[51];
            float[] g = new float[51];
            float[] Mom = new float[51];
            float[] q = new float[51];
            float[] u = new float[51];
            int i = 0;
            if (line.Point_num < 3 || line.Point_num > 51)
            { return -1; }
            // X must strictly increase. Two knots on the same pixel make H 0, and the float
            // division then gives infinity or NaN.
            for (i = 0; i < line.Point_num - 1; i++)
            {
                H[i] = line.X[i + 1] - line.X[i];
                F[i] = (line.Y[i + 1] - line.Y[i]) / H[i];
            }

            // Interior equations: mu·M[i−1] + 2·M[i] + lamd·M[i+1] = g[i], weighted by the two
            // neighbouring interval widths.
            for (i = 1; i < line.Point_num - 1; i++)
            {
                mu[i] = H[i - 1] / (H[i - 1] + H[i]);
                lamd[i] = H[i] / (H[i - 1] + H[i]);
                g[i] = 6 * (F[i] - F[i - 1]) / (H[i - 1] + H[i]);
            }
            // i now equals Point_num−1. These rows add the end conditions, with slopes Begin_k1
            // and End_k1, to the tridiagonal system.
            mu[i] = lamd[0] = 1;
            g[0] = 6 * (F[0] - line.Begin_k1) / H[0];
            g[i] = 6 * (line.End_k1 - F[i - 1]) / H[i - 1];

            // Forward sweep of the tridiagonal (Thomas) solve; q holds the modified super-diagonal
            // and u the modified right-hand side.
            q[0] = lamd[0] / 2;
            for (i = 1; i <= line.Point_num - 2; i++)
            {
                q[i] = lamd[i] / (2 - mu[i] * q[i - 1]);
            }

            u[0] = g[0] / 2;
            for (i = 1; i <= line.Point_num - 1; i++)
            {
                u[i] = (g[i] - mu[i] * u[i - 1]) / (2 - mu[i] * q[i - 1]);
            }
            // Back substitution from the last moment down to the first.
            Mom[line.Point_num - 1] = u[line.Point_num - 1];

            for (i = line.Point_num - 1; i > 0; i--)
            {
                Mom[i - 1] = u[i - 1] - q[i - 1] * Mom[i];
            }

            for (i = 0; i <= line.Point_num - 2; i++)
            {
                // With these coefficients, the segment formula used by the callers equals Y[i] at
                // X[i] and Y[i+1] at X[i+1].
                line.A3[i] = Mom[i] / (6 * H[i]);
                line.A1[i] = (line.Y[i] - Mom[i] * H[i] * H[i] / 6) / H[i];
                line.B3[i] = Mom[i + 1] / (6 * H[i]);
                line.B1[i] = (line.Y[i + 1] - Mom[i + 1] * H[i] * H[i] / 6) / H[i];
            }
            return 0;
        }
		/// <summary>
		/// Draws a channel as a chain of cubic Bezier segments, one between each pair of
		/// neighbouring points, and replaces any shape already drawn for that channel.
		/// </summary>
		private void drawBezierPath(int channel, List<Point> points)
		{
            if (mChartPathList.ContainsKey(channel))
			{
				Shape prevShape = mChartPathList[channel];
				lineCanvas.Children.Remove(prevShape);
				mChartPathList.Remove(channel);
			}
			PathFigure figure = new PathFigure();
			// The (−1, −1) start point is a sentinel that the first pass of the loop replaces with
			// the first point.
			figure.StartPoint = new Point(-1, -1);
			for (int i = 0; i < points.Count - 1; i++)
			{
				if (figure.StartPoint.X == -1)
				{
					figure.StartPoint = points[i];
				}
				int currentIndex = i;
				int lastIndex = i - 1;
				int nextIndex1 = i + 1;
				int nextIndex2 = i + 2;
				// At the ends, missing neighbours are replaced by the nearest existing point, so
				// the first and last segments still get four points.
				if (lastIndex == -1)
					lastIndex = 0;
				if (nextIndex1 == points.Count)
					nextIndex1 = points.Count - 1;
				if (nextIndex2 == points.Count)
					nextIndex2 = points.Count - 1;
				BezierSegment items = GetBezierSegment(points[currentIndex], points[lastIndex],
											 points[nextIndex1], points[nextIndex2]);
				figure.Segments.Add(items);
			}
			PathGeometry geometry = new PathGeometry(new PathFigureCollection() { figure });
			// Colour is lineBrush[channel], so the channel must be 0 to 7.
			Path mShape = new Path
			{
				StrokeThickness = 2,
				Stroke = lineBrush[channel],
				Data = geometry
			};
			lineCanvas.Children.Add(mShape);
			mChartPathList.Add(channel, mShape);
		}
        private BezierSegment GetBezierSegment(Point currentPt, Point lastPt, Point nextPt1, Point nextPt2)
        {
            // Control points come from the midpoints of the neighbouring chords: the midpoint of
            // current→next is shifted by how far each end lies from the centre of its adjacent
            // midpoints.
            Point startMidPoint = GetCenterPoint(lastPt, currentPt);
            Point endMidPoint = GetCenterPoint(currentPt, nextPt1);
            Point nextMidPoint = GetCenterPoint(nextPt1, nextPt2);
            Point startCenterPoint = GetCenterPoint(startMidPoint, endMidPoint);
            Point endCenterPoint = GetCenterPoint(endMidPoint, nextMidPoint);
            Vector vectorStart = currentPt - startCenterPoint;
            Vector vectorNext = nextPt1 - endCenterPoint;
            Point newCurrentPt = endMidPoint + vectorStart;
            Point newNextPt1 = endMidPoint + vectorNext;

            newCurrentPt += 0 * (currentPt - newCurrentPt);
            newNextPt1 += 00 * (nextPt1 - newNextPt1);

            // Each segment ends at nextPt1, which the next segment starts from.
            return new System.Windows.Media.BezierSegment(newCurrentPt, newNextPt1, nextPt1, true);
        }

        private Point GetCenterPoint(Point pt1, Point pt2)
        {
            // Midpoint of two points.
            return new Point((pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2);
        }

        private double GetDistance(Point pt1, Point pt2)
        {
            // Euclidean distance between two points.
            return Math.Sqrt(Math.Pow(pt1.X - pt2.X, 2) + Math.Pow(pt1.Y - pt2.Y, 2));
        }
        /// <summary>
        /// Replaces a channel's curve with a polyline in that channel's colour; channel must be 0
        /// to 7 to index lineBrush.
        /// </summary>
        private void drawPolyline(int channel, List<Point> points)
        {
            if (mChartPathList.ContainsKey(channel))
            {
                Shape prevShape = mChartPathList[channel];
                lineCanvas.Children.Remove(prevShape);
                mChartPathList.Remove(channel);
            }

            Polyline mShape = new Polyline();
            mShape.Stroke = lineBrush[channel];
            mShape.StrokeThickness = 2;
            mShape.FillRule = FillRule.EvenOdd;
            PointCollection pointlist = new PointCollection();
            // Copies every point except the last, so the line ends one pixel short of the right
            // edge.
            for (int i = 0; i < points.Count-1; i++)
            {
                pointlist.Add(points[i]);
            }
            mShape.Points = pointlist;
            lineCanvas.Children.Add(mShape);
            mChartPathList.Add(channel, mShape);
        }
        /// <summary>
        /// Channel mask for an EQ band struct, built like the pass-filter overloads but taking the
        /// link index as an int with −1 meaning unlinked.
        /// </summary>
        private void SetChannelData(ref commonData._InChEqState eqState, byte chNo,int linkChNo)
        {
            Console.WriteLine("\n SetChannelData band:" + chNo+" linkChNo;"+linkChNo );
            // If either number is above 8, ChSelected is left as it was.
            if (chNo > CH_NUM || linkChNo > CH_NUM) {
                return;
            }
            if (linkChNo == -1)
            {
                eqState.ChSelected = ((byte)(1 << (chNo - 1)));
            }
            else
            {
                eqState.ChSelected = ((byte)(1 << (chNo - 1) | 1 << linkChNo));
            }
        }
        /// <summary>
        /// Encodes the given frequency, Q and gain strings and writes them into one band's struct
        /// for MainWindow.curChNo, then calls the API. A null or empty string leaves that field as
        /// stored; with all three empty nothing is sent.
        /// </summary>
        private void SendEQDataToMcu(string strFreq, string strQ, string strGain, byte band)
        {
            int freq;
            int q;
            int gain;

            ushort FreqInt = 0;
            byte Q = 0;
            ushort GainInt = 0;

            bool toSendDataFreq = true;
            bool toSendDataQ = true;
            bool toSendDataGain = true;

            // The frequency is clamped to 20–20000 Hz and sent as two bytes.
            if (strFreq != null && strFreq.Length > 0)
            {
                freq = int.Parse(strFreq);
                if (freq < 20)
                {
                    freq = 20;
                }
                else if (freq > 20000)
                {
                    freq = 20000;
                }
                FreqInt = (ushort)freq;
            }
            else
            {
                toSendDataFreq = false;
            }
            if (strQ != null && strQ.Length > 0)
            {
                // Q is sent in tenths and clamped to 1–100: "3.14" becomes 31 and "0.05" becomes
                // 1. Convert.ToInt16 rounds to the nearest integer.
                q = Convert.ToInt16(double.Parse(strQ)*10);
                if (q > 100)
                {
                    q = 100;
                }
                else if (q < 1)
                {
                    q = 1;
                }

                Q = Convert.ToByte(q);
            }
            else
            {
                toSendDataQ = false;
            }
            if (strGain != null && strGain.Length > 0)
            {
                // Gain is sent in tenths of a dB, clamped to −15.0…+10.0 and shifted by +150 into
                // 0…250. "−5.5" becomes 95, "10" becomes 250 and "−15" becomes 0.
                gain = Convert.ToInt16(double.Parse(strGain)*10);
                if (gain > 100)
                {
                    gain = 100;
                }
                else if (gain < -150)
                {
                    gain = -150;
                }
                gain += 150;
                if (gain >= EQ_GQP)
                {
                    gain = EQ_GQP;
                }
                else if (gain < 0)
                {
                    gain = 0;
                }
                GainInt = Convert.ToUInt16( gain);
            }
            else
            {
                toSendDataGain = false;
            }
            if (!toSendDataGain && !toSendDataQ && !toSendDataFreq){
                Console.WriteLine("\n SendEQDataToMcu Nothing changed ,return!!");
                return;
            }
            // The channel here comes from MainWindow.curChNo, not mCurLine. Values outside 1–8
            // match no case and send nothing.
            switch (MainWindow.curChNo)
            {
                case 1:
                    // Bands 0–20 go to inEqState, and band 21 up to chEqState at band−21. Band
                    // numbers are sent 1-based: band 25 is index 4, sent as Band 5.
                    if (band < 21)
                    {
                        commonData.settingData.inEqState1[band].Band = (byte)(band + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.inEqState1[band].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.inEqState1[band].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.inEqState1[band].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.inEqState1[band].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.inEqState1[band].GainL = (byte)(GainInt & 0xff);
                        }
                        // The mask includes the linked channel. The whole struct is passed, so
                        // fields not updated in this call keep the values they already held.
                        SetChannelData(ref commonData.settingData.inEqState1[band], MainWindow.curChNo,mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetInEqState(ref commonData.settingData.inEqState1[band]);
                    }
                    else
                    {
                        commonData.settingData.chEqState1[band-21].Band = (byte)(band -21+ 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.chEqState1[band - 21].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.chEqState1[band - 21].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.chEqState1[band - 21].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.chEqState1[band - 21].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.chEqState1[band - 21].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.chEqState1[band - 21], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetChEqState(ref commonData.settingData.chEqState1[band - 21]);
                    }
                    break;
                // Channel 2: same encoding into inEqState2/chEqState2.
                case 2:
                    if (band < 21)
                    {
                        commonData.settingData.inEqState2[band].Band = (byte)(band + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.inEqState2[band].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.inEqState2[band].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.inEqState2[band].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.inEqState2[band].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.inEqState2[band].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.inEqState2[band], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetInEqState(ref commonData.settingData.inEqState2[band]);
                    }
                    else
                    {
                        commonData.settingData.chEqState2[band - 21].Band = (byte)(band - 21 + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.chEqState2[band - 21].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.chEqState2[band - 21].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.chEqState2[band - 21].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.chEqState2[band - 21].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.chEqState2[band - 21].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.chEqState2[band - 21], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetChEqState(ref commonData.settingData.chEqState2[band - 21]);
                    }
                    break;
                // Channel 3: same encoding into inEqState3/chEqState3.
                case 3:
                    if (band < 21)
                    {
                        commonData.settingData.inEqState3[band].Band = (byte)(band + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.inEqState3[band].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.inEqState3[band].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.inEqState3[band].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.inEqState3[band].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.inEqState3[band].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.inEqState3[band], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetInEqState(ref commonData.settingData.inEqState3[band]);
                    }
                    else
                    {
                        commonData.settingData.chEqState3[band - 21].Band = (byte)(band - 21 + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.chEqState3[band - 21].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.chEqState3[band - 21].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.chEqState3[band - 21].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.chEqState3[band - 21].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.chEqState3[band - 21].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.chEqState3[band - 21], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetChEqState(ref commonData.settingData.chEqState3[band - 21]);
                    }
                    break;
                // Channel 4: same encoding into inEqState4/chEqState4.
                case 4:
                    if (band < 21)
                    {
                        commonData.settingData.inEqState4[band].Band = (byte)(band + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.inEqState4[band].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.inEqState4[band].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.inEqState4[band].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.inEqState4[band].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.inEqState4[band].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.inEqState4[band], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetInEqState(ref commonData.settingData.inEqState4[band]);
                    }
                    else
                    {
                        commonData.settingData.chEqState4[band - 21].Band = (byte)(band - 21 + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.chEqState4[band - 21].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.chEqState4[band - 21].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.chEqState4[band - 21].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.chEqState4[band - 21].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.chEqState4[band - 21].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.chEqState4[band - 21], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetChEqState(ref commonData.settingData.chEqState4[band - 21]);
                    }
                    break;
                // Channel 5: same encoding into inEqState5/chEqState5.
                case 5:
                    if (band < 21)
                    {
                        commonData.settingData.inEqState5[band].Band = (byte)(band + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.inEqState5[band].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.inEqState5[band].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.inEqState5[band].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.inEqState5[band].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.inEqState5[band].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.inEqState5[band], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetInEqState(ref commonData.settingData.inEqState5[band]);
                    }
                    else
                    {
                        commonData.settingData.chEqState5[band - 21].Band = (byte)(band - 21 + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.chEqState5[band - 21].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.chEqState5[band - 21].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.chEqState5[band - 21].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.chEqState5[band - 21].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.chEqState5[band - 21].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.chEqState5[band - 21], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetChEqState(ref commonData.settingData.chEqState5[band - 21]);
                    }
                    break;
                // Channel 6: same encoding into inEqState6/chEqState6.
                case 6:
                    if (band < 21)
                    {
                        commonData.settingData.inEqState6[band].Band = (byte)(band + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.inEqState6[band].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.inEqState6[band].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.inEqState6[band].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.inEqState6[band].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.inEqState6[band].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.inEqState6[band], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetInEqState(ref commonData.settingData.inEqState6[band]);
                    }
                    else
                    {
                        commonData.settingData.chEqState6[band - 21].Band = (byte)(band - 21 + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.chEqState6[band - 21].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.chEqState6[band - 21].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.chEqState6[band - 21].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.chEqState6[band - 21].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.chEqState6[band - 21].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.chEqState6[band - 21], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetChEqState(ref commonData.settingData.chEqState6[band - 21]);
                    }
                    break;
                // Channel 7: same encoding into inEqState7/chEqState7; unlike SendFreqToMcu, the
                // mask here includes the link.
                case 7:
                    if (band < 21)
                    {
                        commonData.settingData.inEqState7[band].Band = (byte)(band + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.inEqState7[band].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.inEqState7[band].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.inEqState7[band].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.inEqState7[band].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.inEqState7[band].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.inEqState7[band], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetInEqState(ref commonData.settingData.inEqState7[band]);
                    }
                    else
                    {
                        commonData.settingData.chEqState7[band - 21].Band = (byte)(band - 21 + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.chEqState7[band - 21].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.chEqState7[band - 21].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.chEqState7[band - 21].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.chEqState7[band - 21].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.chEqState7[band - 21].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.chEqState7[band - 21], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetChEqState(ref commonData.settingData.chEqState7[band - 21]);
                    }
                    break;
                // Channel 8: same encoding into inEqState8/chEqState8.
                case 8:
                    if (band < 21)
                    {
                        commonData.settingData.inEqState8[band].Band = (byte)(band + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.inEqState8[band].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.inEqState8[band].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.inEqState8[band].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.inEqState8[band].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.inEqState8[band].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.inEqState8[band], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetInEqState(ref commonData.settingData.inEqState8[band]);
                    }
                    else
                    {
                        commonData.settingData.chEqState8[band - 21].Band = (byte)(band - 21 + 1);
                        if (toSendDataFreq)
                        {
                            commonData.settingData.chEqState8[band - 21].FreqH = (byte)((FreqInt >> 8) & 0xff);
                            commonData.settingData.chEqState8[band - 21].FreqL = (byte)(FreqInt & 0xff);
                        }
                        if (toSendDataQ)
                        {
                            commonData.settingData.chEqState8[band - 21].Peaking_Q = Q;
                        }

                        if (toSendDataGain)
                        {
                            commonData.settingData.chEqState8[band - 21].GainH = (byte)((GainInt >> 8) & 0xff);
                            commonData.settingData.chEqState8[band - 21].GainL = (byte)(GainInt & 0xff);
                        }
                        SetChannelData(ref commonData.settingData.chEqState8[band - 21], MainWindow.curChNo, mDaoChannel.LinkNo);
                        SelsaVikDSPToolAPI.APISetChEqState(ref commonData.settingData.chEqState8[band - 21]);
                    }
                    break;
            }
        }

    }
}
