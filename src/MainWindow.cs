using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;

namespace TorbeLio {
    public partial class MainWindow : System.Windows.Window, TorbeLio.Model.IMcuCallback, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        internal System.Windows.Controls.Grid MainGrid;
        internal System.Windows.Controls.Button btn_close;
        internal System.Windows.Controls.Button btn_min;
        internal System.Windows.Controls.Grid BarGrid;
        internal System.Windows.Controls.Label label_connectStatus;
        internal System.Windows.Controls.Label label_inputSrc;
        internal System.Windows.Controls.Button btn_eq;
        internal System.Windows.Controls.MenuItem LanguageMenu;
        internal System.Windows.Controls.MenuItem language0;
        internal System.Windows.Controls.MenuItem language1;
        internal System.Windows.Controls.MenuItem language2;
        internal System.Windows.Controls.MenuItem language3;
        internal System.Windows.Controls.MenuItem language4;
        internal System.Windows.Controls.Grid midChannelGrid;
        internal System.Windows.Controls.Border chBorder0;
        internal System.Windows.Controls.TextBox ch1Img;
        internal HaokeControl.ImageButton ch1Mute_btn;
        internal System.Windows.Controls.ComboBox chCombox1;
        internal System.Windows.Controls.Slider ch_slb1;
        internal System.Windows.Controls.Border chBorder1;
        internal System.Windows.Controls.TextBox ch2Img;
        internal HaokeControl.ImageButton ch2Mute_btn;
        internal System.Windows.Controls.ComboBox chCombox2;
        internal System.Windows.Controls.Slider ch_slb2;
        internal System.Windows.Controls.Border chBorder2;
        internal System.Windows.Controls.TextBox ch3Img;
        internal HaokeControl.ImageButton ch3Mute_btn;
        internal System.Windows.Controls.ComboBox chCombox3;
        internal System.Windows.Controls.Slider ch_slb3;
        internal System.Windows.Controls.Border chBorder3;
        internal System.Windows.Controls.TextBox ch4Img;
        internal HaokeControl.ImageButton ch4Mute_btn;
        internal System.Windows.Controls.ComboBox chCombox4;
        internal System.Windows.Controls.Slider ch_slb4;
        internal System.Windows.Controls.Border chBorder4;
        internal System.Windows.Controls.TextBox ch15Img;
        internal HaokeControl.ImageButton ch5Mute_btn;
        internal System.Windows.Controls.ComboBox chCombox5;
        internal System.Windows.Controls.Slider ch_slb5;
        internal System.Windows.Controls.Border chBorder5;
        internal System.Windows.Controls.TextBox ch6Img;
        internal HaokeControl.ImageButton ch6Mute_btn;
        internal System.Windows.Controls.ComboBox chCombox6;
        internal System.Windows.Controls.Slider ch_slb6;
        internal System.Windows.Controls.Border chBorder6;
        internal System.Windows.Controls.TextBox ch7Img;
        internal HaokeControl.ImageButton ch7Mute_btn;
        internal System.Windows.Controls.ComboBox chCombox7;
        internal System.Windows.Controls.Slider ch_slb7;
        internal System.Windows.Controls.Border chBorder7;
        internal System.Windows.Controls.TextBox ch8Img;
        internal HaokeControl.ImageButton ch8Mute_btn;
        internal System.Windows.Controls.ComboBox chCombox8;
        internal System.Windows.Controls.Slider ch_slb8;
        internal System.Windows.Controls.Border phseBorder0;
        internal HaokeControl.ImageButton ch_btn1;
        internal System.Windows.Controls.Border phseBorder1;
        internal HaokeControl.ImageButton ch_btn2;
        internal System.Windows.Controls.Border phseBorder2;
        internal HaokeControl.ImageButton ch_btn3;
        internal System.Windows.Controls.Border phseBorder3;
        internal HaokeControl.ImageButton ch_btn4;
        internal System.Windows.Controls.Border phseBorder4;
        internal HaokeControl.ImageButton ch_btn5;
        internal System.Windows.Controls.Border phseBorder5;
        internal HaokeControl.ImageButton ch_btn6;
        internal System.Windows.Controls.Border phseBorder6;
        internal HaokeControl.ImageButton ch_btn7;
        internal System.Windows.Controls.Border phseBorder7;
        internal HaokeControl.ImageButton ch_btn8;
        internal System.Windows.Controls.Image clipImg0;
        internal System.Windows.Controls.Image clipImg1;
        internal System.Windows.Controls.Image clipImg2;
        internal System.Windows.Controls.Image clipImg3;
        internal System.Windows.Controls.Image clipImg4;
        internal System.Windows.Controls.Image clipImg5;
        internal System.Windows.Controls.Image clipImg6;
        internal System.Windows.Controls.Image clipImg7;
        internal HaokeControl.ImageButton ch_link0;
        internal HaokeControl.ImageButton ch_link1;
        internal System.Windows.Controls.Primitives.Popup pop_link1;
        internal HaokeControl.ImageButton ch_link2;
        internal HaokeControl.ImageButton ch_link3;
        internal System.Windows.Controls.ComboBox delay_comb;
        internal System.Windows.Controls.Slider slider_DelayCh1;
        internal System.Windows.Controls.Slider slider_DelayCh2;
        internal System.Windows.Controls.Slider slider_DelayCh3;
        internal System.Windows.Controls.Slider slider_DelayCh4;
        internal System.Windows.Controls.Slider slider_DelayCh5;
        internal System.Windows.Controls.Slider slider_DelayCh6;
        internal System.Windows.Controls.Slider slider_DelayCh7;
        internal System.Windows.Controls.Slider slider_DelayCh8;
        internal System.Windows.Controls.Grid VolGrid;
        internal System.Windows.Controls.Label label1;
        internal System.Windows.Controls.Label label_totalVol;
        internal System.Windows.Controls.Label label1_Copy1;
        internal System.Windows.Controls.Label label_subVol;
        internal System.Windows.Controls.Label label_ampVoltage;
        internal System.Windows.Controls.Label label_ampTemperature;
        internal System.Windows.Controls.Label label_curScene;
        internal System.Windows.Controls.Grid Grid_Splite_Freq;
        internal System.Windows.Controls.Label label1_Copy10;
        internal System.Windows.Controls.Label label1_Copy11;
        internal System.Windows.Controls.Label label1_Copy12;
        internal System.Windows.Controls.Label label1_Copy15;
        internal System.Windows.Controls.Label label1_Copy16;
        internal System.Windows.Controls.TextBox HiPassFreq;
        internal System.Windows.Controls.TextBox LoPassFreq;
        internal System.Windows.Controls.Label label1_Copy17;
        internal System.Windows.Controls.Label label1_Copy18;
        internal System.Windows.Controls.ComboBox HiPassSlope;
        internal System.Windows.Controls.ComboBox LoPassSlope;
        internal System.Windows.Controls.Grid Grid_Scene;
        internal System.Windows.Controls.Button Pos1;
        internal System.Windows.Controls.Button Pos2;
        internal System.Windows.Controls.Button Pos3;
        internal System.Windows.Controls.Button Pos4;
        internal System.Windows.Controls.Button Pos5;
        internal System.Windows.Controls.Button Pos6;
        internal System.Windows.Controls.Button Pos7;
        internal System.Windows.Controls.Button Pos8;
        internal System.Windows.Controls.Button Pos9;
        internal System.Windows.Controls.Button Pos10;
        internal System.Windows.Controls.Button btn_write;
        internal System.Windows.Controls.Button btn_del;
        internal System.Windows.Controls.Grid CarGrid;
        internal System.Windows.Controls.Image imageCar;
        internal System.Windows.Controls.Image fcl;
        internal System.Windows.Controls.Image fltwl;
        internal System.Windows.Controls.Image flmrl;
        internal System.Windows.Controls.Image flwfl;
        internal System.Windows.Controls.Image rltwl;
        internal System.Windows.Controls.Image rlmrl;
        internal System.Windows.Controls.Image rlwfl;
        internal System.Windows.Controls.Image rcl;
        internal System.Windows.Controls.Image frtwl;
        internal System.Windows.Controls.Image frmrl;
        internal System.Windows.Controls.Image frwfl;
        internal System.Windows.Controls.Image rrtwl;
        internal System.Windows.Controls.Image rrmrl;
        internal System.Windows.Controls.Image rrwfl;
        internal System.Windows.Controls.Image sub1l;
        internal System.Windows.Controls.Image sub2l;
        internal System.Windows.Controls.WrapPanel fc;
        internal System.Windows.Controls.WrapPanel rc;
        internal System.Windows.Controls.WrapPanel sub2;
        internal System.Windows.Controls.WrapPanel sub1;
        internal System.Windows.Controls.WrapPanel fltw;
        internal System.Windows.Controls.WrapPanel flmr;
        internal System.Windows.Controls.WrapPanel flwf;
        internal System.Windows.Controls.WrapPanel rltw;
        internal System.Windows.Controls.WrapPanel rlmr;
        internal System.Windows.Controls.WrapPanel rlwf;
        internal System.Windows.Controls.WrapPanel frtw;
        internal System.Windows.Controls.WrapPanel frmr;
        internal System.Windows.Controls.WrapPanel frwf;
        internal System.Windows.Controls.WrapPanel rrtw;
        internal System.Windows.Controls.WrapPanel rrmr;
        internal System.Windows.Controls.WrapPanel rrwf;
        internal System.Windows.Controls.Grid TotalVolumnGrid;
        internal System.Windows.Controls.Label label1_Copy9;
        internal HaokeControl.ImageButton btn_totalMute;
        internal System.Windows.Controls.Slider slider_vol;
        internal System.Windows.Controls.Grid Grid_Adjust;
        internal System.Windows.Controls.Label label1_Copy6;
        internal System.Windows.Controls.Label label_mode;
        internal System.Windows.Controls.Label lab_graphicEq;
        internal HaokeControl.ImageButton btn_outputReset;
        internal HaokeControl.ImageButton btn_graphicEq;
        internal System.Windows.Controls.Grid GD_Bottom_Content;
        internal System.Windows.Controls.Label label1_Copy19;
        internal System.Windows.Controls.Button chline1;
        internal System.Windows.Controls.Button chline2;
        internal System.Windows.Controls.Button chline3;
        internal System.Windows.Controls.Button chline4;
        internal System.Windows.Controls.Button chline5;
        internal System.Windows.Controls.Button chline6;
        internal System.Windows.Controls.Button chline7;
        internal System.Windows.Controls.Button chline8;
        internal System.Windows.Controls.Button btn_ResetEQ;
        internal System.Windows.Controls.Button btn_RestoreEQ;
        internal System.Windows.Controls.Canvas ChartCanvas;
        internal System.Windows.Controls.Canvas EQ_GAIN_grid;
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/DRADETIA DSP Software;component/mainwindow.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.MainGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.btn_close = ((System.Windows.Controls.Button)(target));
            this.btn_close.Click += new System.Windows.RoutedEventHandler(this.WinClose);
            return;
            case 3:
            this.btn_min = ((System.Windows.Controls.Button)(target));
            this.btn_min.Click += new System.Windows.RoutedEventHandler(this.WinMin);
            return;
            case 4:
            this.BarGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 5:
            this.label_connectStatus = ((System.Windows.Controls.Label)(target));
            return;
            case 6:
            this.label_inputSrc = ((System.Windows.Controls.Label)(target));
            return;
            case 7:
            this.btn_eq = ((System.Windows.Controls.Button)(target));
            this.btn_eq.Click += new System.Windows.RoutedEventHandler(this.MixClicked);
            return;
            case 8:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnMenuImportCurScene);
            return;
            case 9:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnMenuExportCurScene);
            return;
            case 10:
            this.LanguageMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 11:
            this.language0 = ((System.Windows.Controls.MenuItem)(target));
            this.language0.Click += new System.Windows.RoutedEventHandler(this.SwichLanguage);
            return;
            case 12:
            this.language1 = ((System.Windows.Controls.MenuItem)(target));
            this.language1.Click += new System.Windows.RoutedEventHandler(this.SwichLanguage);
            return;
            case 13:
            this.language2 = ((System.Windows.Controls.MenuItem)(target));
            this.language2.Click += new System.Windows.RoutedEventHandler(this.SwichLanguage);
            return;
            case 14:
            this.language3 = ((System.Windows.Controls.MenuItem)(target));
            this.language3.Click += new System.Windows.RoutedEventHandler(this.SwichLanguage);
            return;
            case 15:
            this.language4 = ((System.Windows.Controls.MenuItem)(target));
            this.language4.Click += new System.Windows.RoutedEventHandler(this.SwichLanguage);
            return;
            case 16:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.SetShutTime);
            return;
            case 17:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnMenuMcuUpgrade);
            return;
            case 18:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnMenuResetFactory);
            return;
            case 19:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnMenuAbout);
            return;
            case 20:
            this.midChannelGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 29:
            this.chBorder0 = ((System.Windows.Controls.Border)(target));
            return;
            case 30:
            this.ch1Img = ((System.Windows.Controls.TextBox)(target));
            return;
            case 31:
            this.ch1Mute_btn = ((HaokeControl.ImageButton)(target));
            return;
            case 32:
            this.chCombox1 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 33:
            this.ch_slb1 = ((System.Windows.Controls.Slider)(target));
            return;
            case 34:
            this.chBorder1 = ((System.Windows.Controls.Border)(target));
            return;
            case 35:
            this.ch2Img = ((System.Windows.Controls.TextBox)(target));
            return;
            case 36:
            this.ch2Mute_btn = ((HaokeControl.ImageButton)(target));
            return;
            case 37:
            this.chCombox2 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 38:
            this.ch_slb2 = ((System.Windows.Controls.Slider)(target));
            return;
            case 39:
            this.chBorder2 = ((System.Windows.Controls.Border)(target));
            return;
            case 40:
            this.ch3Img = ((System.Windows.Controls.TextBox)(target));
            return;
            case 41:
            this.ch3Mute_btn = ((HaokeControl.ImageButton)(target));
            return;
            case 42:
            this.chCombox3 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 43:
            this.ch_slb3 = ((System.Windows.Controls.Slider)(target));
            return;
            case 44:
            this.chBorder3 = ((System.Windows.Controls.Border)(target));
            return;
            case 45:
            this.ch4Img = ((System.Windows.Controls.TextBox)(target));
            return;
            case 46:
            this.ch4Mute_btn = ((HaokeControl.ImageButton)(target));
            return;
            case 47:
            this.chCombox4 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 48:
            this.ch_slb4 = ((System.Windows.Controls.Slider)(target));
            return;
            case 49:
            this.chBorder4 = ((System.Windows.Controls.Border)(target));
            return;
            case 50:
            this.ch15Img = ((System.Windows.Controls.TextBox)(target));
            return;
            case 51:
            this.ch5Mute_btn = ((HaokeControl.ImageButton)(target));
            return;
            case 52:
            this.chCombox5 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 53:
            this.ch_slb5 = ((System.Windows.Controls.Slider)(target));
            return;
            case 54:
            this.chBorder5 = ((System.Windows.Controls.Border)(target));
            return;
            case 55:
            this.ch6Img = ((System.Windows.Controls.TextBox)(target));
            return;
            case 56:
            this.ch6Mute_btn = ((HaokeControl.ImageButton)(target));
            return;
            case 57:
            this.chCombox6 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 58:
            this.ch_slb6 = ((System.Windows.Controls.Slider)(target));
            return;
            case 59:
            this.chBorder6 = ((System.Windows.Controls.Border)(target));
            return;
            case 60:
            this.ch7Img = ((System.Windows.Controls.TextBox)(target));
            return;
            case 61:
            this.ch7Mute_btn = ((HaokeControl.ImageButton)(target));
            return;
            case 62:
            this.chCombox7 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 63:
            this.ch_slb7 = ((System.Windows.Controls.Slider)(target));
            return;
            case 64:
            this.chBorder7 = ((System.Windows.Controls.Border)(target));
            return;
            case 65:
            this.ch8Img = ((System.Windows.Controls.TextBox)(target));
            return;
            case 66:
            this.ch8Mute_btn = ((HaokeControl.ImageButton)(target));
            return;
            case 67:
            this.chCombox8 = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 68:
            this.ch_slb8 = ((System.Windows.Controls.Slider)(target));
            return;
            case 69:
            this.phseBorder0 = ((System.Windows.Controls.Border)(target));
            return;
            case 70:
            this.ch_btn1 = ((HaokeControl.ImageButton)(target));
            return;
            case 71:
            this.phseBorder1 = ((System.Windows.Controls.Border)(target));
            return;
            case 72:
            this.ch_btn2 = ((HaokeControl.ImageButton)(target));
            return;
            case 73:
            this.phseBorder2 = ((System.Windows.Controls.Border)(target));
            return;
            case 74:
            this.ch_btn3 = ((HaokeControl.ImageButton)(target));
            return;
            case 75:
            this.phseBorder3 = ((System.Windows.Controls.Border)(target));
            return;
            case 76:
            this.ch_btn4 = ((HaokeControl.ImageButton)(target));
            return;
            case 77:
            this.phseBorder4 = ((System.Windows.Controls.Border)(target));
            return;
            case 78:
            this.ch_btn5 = ((HaokeControl.ImageButton)(target));
            return;
            case 79:
            this.phseBorder5 = ((System.Windows.Controls.Border)(target));
            return;
            case 80:
            this.ch_btn6 = ((HaokeControl.ImageButton)(target));
            return;
            case 81:
            this.phseBorder6 = ((System.Windows.Controls.Border)(target));
            return;
            case 82:
            this.ch_btn7 = ((HaokeControl.ImageButton)(target));
            return;
            case 83:
            this.phseBorder7 = ((System.Windows.Controls.Border)(target));
            return;
            case 84:
            this.ch_btn8 = ((HaokeControl.ImageButton)(target));
            return;
            case 85:
            this.clipImg0 = ((System.Windows.Controls.Image)(target));
            return;
            case 86:
            this.clipImg1 = ((System.Windows.Controls.Image)(target));
            return;
            case 87:
            this.clipImg2 = ((System.Windows.Controls.Image)(target));
            return;
            case 88:
            this.clipImg3 = ((System.Windows.Controls.Image)(target));
            return;
            case 89:
            this.clipImg4 = ((System.Windows.Controls.Image)(target));
            return;
            case 90:
            this.clipImg5 = ((System.Windows.Controls.Image)(target));
            return;
            case 91:
            this.clipImg6 = ((System.Windows.Controls.Image)(target));
            return;
            case 92:
            this.clipImg7 = ((System.Windows.Controls.Image)(target));
            return;
            case 93:
            this.ch_link0 = ((HaokeControl.ImageButton)(target));
            return;
            case 94:
            this.ch_link1 = ((HaokeControl.ImageButton)(target));
            return;
            case 95:
            this.pop_link1 = ((System.Windows.Controls.Primitives.Popup)(target));
            return;
            case 96:
            this.ch_link2 = ((HaokeControl.ImageButton)(target));
            return;
            case 97:
            this.ch_link3 = ((HaokeControl.ImageButton)(target));
            return;
            case 98:
            this.delay_comb = ((System.Windows.Controls.ComboBox)(target));
            this.delay_comb.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.DelayCombox_SelectChanged);
            this.delay_comb.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.combox_MoseWhell);
            return;
            case 99:
            this.slider_DelayCh1 = ((System.Windows.Controls.Slider)(target));
            return;
            case 100:
            this.slider_DelayCh2 = ((System.Windows.Controls.Slider)(target));
            return;
            case 101:
            this.slider_DelayCh3 = ((System.Windows.Controls.Slider)(target));
            return;
            case 102:
            this.slider_DelayCh4 = ((System.Windows.Controls.Slider)(target));
            return;
            case 103:
            this.slider_DelayCh5 = ((System.Windows.Controls.Slider)(target));
            return;
            case 104:
            this.slider_DelayCh6 = ((System.Windows.Controls.Slider)(target));
            return;
            case 105:
            this.slider_DelayCh7 = ((System.Windows.Controls.Slider)(target));
            return;
            case 106:
            this.slider_DelayCh8 = ((System.Windows.Controls.Slider)(target));
            return;
            case 107:
            this.VolGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 108:
            this.label1 = ((System.Windows.Controls.Label)(target));
            return;
            case 109:
            this.label_totalVol = ((System.Windows.Controls.Label)(target));
            return;
            case 110:
            this.label1_Copy1 = ((System.Windows.Controls.Label)(target));
            return;
            case 111:
            this.label_subVol = ((System.Windows.Controls.Label)(target));
            return;
            case 112:
            this.label_ampVoltage = ((System.Windows.Controls.Label)(target));
            return;
            case 113:
            this.label_ampTemperature = ((System.Windows.Controls.Label)(target));
            return;
            case 114:
            this.label_curScene = ((System.Windows.Controls.Label)(target));
            return;
            case 115:
            this.Grid_Splite_Freq = ((System.Windows.Controls.Grid)(target));
            return;
            case 116:
            this.label1_Copy10 = ((System.Windows.Controls.Label)(target));
            return;
            case 117:
            this.label1_Copy11 = ((System.Windows.Controls.Label)(target));
            return;
            case 118:
            this.label1_Copy12 = ((System.Windows.Controls.Label)(target));
            return;
            case 119:
            this.label1_Copy15 = ((System.Windows.Controls.Label)(target));
            return;
            case 120:
            this.label1_Copy16 = ((System.Windows.Controls.Label)(target));
            return;
            case 121:
            this.HiPassFreq = ((System.Windows.Controls.TextBox)(target));
            this.HiPassFreq.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.FreqTextInput);
            this.HiPassFreq.LostFocus += new System.Windows.RoutedEventHandler(this.OnFreqTextBoxLostFocus);
            this.HiPassFreq.GotFocus += new System.Windows.RoutedEventHandler(this.onFreqGotFocus);
            this.HiPassFreq.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextKeyDown);
            this.HiPassFreq.KeyUp += new System.Windows.Input.KeyEventHandler(this.TextKeyUp);
            return;
            case 122:
            this.LoPassFreq = ((System.Windows.Controls.TextBox)(target));
            this.LoPassFreq.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.FreqTextInput);
            this.LoPassFreq.LostFocus += new System.Windows.RoutedEventHandler(this.OnFreqTextBoxLostFocus);
            this.LoPassFreq.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextKeyDown);
            this.LoPassFreq.KeyUp += new System.Windows.Input.KeyEventHandler(this.TextKeyUp);
            return;
            case 123:
            this.label1_Copy17 = ((System.Windows.Controls.Label)(target));
            return;
            case 124:
            this.label1_Copy18 = ((System.Windows.Controls.Label)(target));
            return;
            case 125:
            this.HiPassSlope = ((System.Windows.Controls.ComboBox)(target));
            this.HiPassSlope.KeyUp += new System.Windows.Input.KeyEventHandler(this.ComBoxKeyUp);
            this.HiPassSlope.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.combox_MoseWhell);
            this.HiPassSlope.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SlopComboxSelectChanged);
            return;
            case 126:
            this.LoPassSlope = ((System.Windows.Controls.ComboBox)(target));
            this.LoPassSlope.KeyUp += new System.Windows.Input.KeyEventHandler(this.ComBoxKeyUp);
            this.LoPassSlope.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.combox_MoseWhell);
            this.LoPassSlope.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SlopComboxSelectChanged);
            return;
            case 127:
            this.Grid_Scene = ((System.Windows.Controls.Grid)(target));
            return;
            case 129:
            this.Pos1 = ((System.Windows.Controls.Button)(target));
            return;
            case 130:
            this.Pos2 = ((System.Windows.Controls.Button)(target));
            return;
            case 131:
            this.Pos3 = ((System.Windows.Controls.Button)(target));
            return;
            case 132:
            this.Pos4 = ((System.Windows.Controls.Button)(target));
            return;
            case 133:
            this.Pos5 = ((System.Windows.Controls.Button)(target));
            return;
            case 134:
            this.Pos6 = ((System.Windows.Controls.Button)(target));
            return;
            case 135:
            this.Pos7 = ((System.Windows.Controls.Button)(target));
            return;
            case 136:
            this.Pos8 = ((System.Windows.Controls.Button)(target));
            return;
            case 137:
            this.Pos9 = ((System.Windows.Controls.Button)(target));
            return;
            case 138:
            this.Pos10 = ((System.Windows.Controls.Button)(target));
            return;
            case 139:
            this.btn_write = ((System.Windows.Controls.Button)(target));
            this.btn_write.Click += new System.Windows.RoutedEventHandler(this.OnSceneBtnWrite);
            return;
            case 140:
            this.btn_del = ((System.Windows.Controls.Button)(target));
            this.btn_del.Click += new System.Windows.RoutedEventHandler(this.OnBtnSceneDel);
            return;
            case 141:
            this.CarGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 142:
            this.imageCar = ((System.Windows.Controls.Image)(target));
            return;
            case 143:
            this.fcl = ((System.Windows.Controls.Image)(target));
            return;
            case 144:
            this.fltwl = ((System.Windows.Controls.Image)(target));
            return;
            case 145:
            this.flmrl = ((System.Windows.Controls.Image)(target));
            return;
            case 146:
            this.flwfl = ((System.Windows.Controls.Image)(target));
            return;
            case 147:
            this.rltwl = ((System.Windows.Controls.Image)(target));
            return;
            case 148:
            this.rlmrl = ((System.Windows.Controls.Image)(target));
            return;
            case 149:
            this.rlwfl = ((System.Windows.Controls.Image)(target));
            return;
            case 150:
            this.rcl = ((System.Windows.Controls.Image)(target));
            return;
            case 151:
            this.frtwl = ((System.Windows.Controls.Image)(target));
            return;
            case 152:
            this.frmrl = ((System.Windows.Controls.Image)(target));
            return;
            case 153:
            this.frwfl = ((System.Windows.Controls.Image)(target));
            return;
            case 154:
            this.rrtwl = ((System.Windows.Controls.Image)(target));
            return;
            case 155:
            this.rrmrl = ((System.Windows.Controls.Image)(target));
            return;
            case 156:
            this.rrwfl = ((System.Windows.Controls.Image)(target));
            return;
            case 157:
            this.sub1l = ((System.Windows.Controls.Image)(target));
            return;
            case 158:
            this.sub2l = ((System.Windows.Controls.Image)(target));
            return;
            case 159:
            this.fc = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 160:
            this.rc = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 161:
            this.sub2 = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 162:
            this.sub1 = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 163:
            this.fltw = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 164:
            this.flmr = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 165:
            this.flwf = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 166:
            this.rltw = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 167:
            this.rlmr = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 168:
            this.rlwf = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 169:
            this.frtw = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 170:
            this.frmr = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 171:
            this.frwf = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 172:
            this.rrtw = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 173:
            this.rrmr = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 174:
            this.rrwf = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 175:
            this.TotalVolumnGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 176:
            this.label1_Copy9 = ((System.Windows.Controls.Label)(target));
            return;
            case 177:
            this.btn_totalMute = ((HaokeControl.ImageButton)(target));
            ((System.Windows.Controls.Primitives.ButtonBase)(this.btn_totalMute)).Click += new System.Windows.RoutedEventHandler(this.OnClickTotalVolMute);
            return;
            case 178:
            this.slider_vol = ((System.Windows.Controls.Slider)(target));
            this.slider_vol.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.MainVolSliderChanged);
            this.slider_vol.AddHandler(System.Windows.Controls.Primitives.Thumb.DragCompletedEvent, new System.Windows.Controls.Primitives.DragCompletedEventHandler(this.MainVolDragCompleted));
            return;
            case 179:
            this.Grid_Adjust = ((System.Windows.Controls.Grid)(target));
            return;
            case 180:
            this.label1_Copy6 = ((System.Windows.Controls.Label)(target));
            return;
            case 181:
            this.label_mode = ((System.Windows.Controls.Label)(target));
            return;
            case 182:
            this.lab_graphicEq = ((System.Windows.Controls.Label)(target));
            return;
            case 183:
            this.btn_outputReset = ((HaokeControl.ImageButton)(target));
            ((System.Windows.Controls.Primitives.ButtonBase)(this.btn_outputReset)).Click += new System.Windows.RoutedEventHandler(this.OnBtnClicked);
            return;
            case 184:
            this.btn_graphicEq = ((HaokeControl.ImageButton)(target));
            ((System.Windows.Controls.Primitives.ButtonBase)(this.btn_graphicEq)).Click += new System.Windows.RoutedEventHandler(this.OnBtnClicked);
            return;
            case 185:
            this.GD_Bottom_Content = ((System.Windows.Controls.Grid)(target));
            return;
            case 187:
            this.label1_Copy19 = ((System.Windows.Controls.Label)(target));
            return;
            case 188:
            this.chline1 = ((System.Windows.Controls.Button)(target));
            return;
            case 189:
            this.chline2 = ((System.Windows.Controls.Button)(target));
            return;
            case 190:
            this.chline3 = ((System.Windows.Controls.Button)(target));
            return;
            case 191:
            this.chline4 = ((System.Windows.Controls.Button)(target));
            return;
            case 192:
            this.chline5 = ((System.Windows.Controls.Button)(target));
            return;
            case 193:
            this.chline6 = ((System.Windows.Controls.Button)(target));
            return;
            case 194:
            this.chline7 = ((System.Windows.Controls.Button)(target));
            return;
            case 195:
            this.chline8 = ((System.Windows.Controls.Button)(target));
            return;
            case 196:
            this.btn_ResetEQ = ((System.Windows.Controls.Button)(target));
            this.btn_ResetEQ.Click += new System.Windows.RoutedEventHandler(this.OnBtnClicked);
            return;
            case 197:
            this.btn_RestoreEQ = ((System.Windows.Controls.Button)(target));
            this.btn_RestoreEQ.Click += new System.Windows.RoutedEventHandler(this.OnBtnClicked);
            return;
            case 198:
            this.ChartCanvas = ((System.Windows.Controls.Canvas)(target));
            return;
            case 199:
            this.EQ_GAIN_grid = ((System.Windows.Controls.Canvas)(target));
            return;
            }
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            System.Windows.EventSetter eventSetter;
            switch (connectionId)
            {
            case 21:
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.Controls.Primitives.ButtonBase.ClickEvent;
            eventSetter.Handler = new System.Windows.RoutedEventHandler(this.CHPhaseClicked);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            break;
            case 22:
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.Controls.Primitives.ButtonBase.ClickEvent;
            eventSetter.Handler = new System.Windows.RoutedEventHandler(this.CHLinkerClicked);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            break;
            case 23:
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.Controls.Primitives.ButtonBase.ClickEvent;
            eventSetter.Handler = new System.Windows.RoutedEventHandler(this.ChMuteBtnClicked);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            break;
            case 24:
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.UIElement.GotFocusEvent;
            eventSetter.Handler = new System.Windows.RoutedEventHandler(this.ChGridGetFocus);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            break;
            case 25:
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.Controls.Primitives.Selector.SelectionChangedEvent;
            eventSetter.Handler = new System.Windows.Controls.SelectionChangedEventHandler(this.ChComboxSelected);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.UIElement.PreviewMouseWheelEvent;
            eventSetter.Handler = new System.Windows.Input.MouseWheelEventHandler(this.combox_MoseWhell);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            break;
            case 26:
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.Controls.Primitives.RangeBase.ValueChangedEvent;
            eventSetter.Handler = new System.Windows.RoutedPropertyChangedEventHandler<double>(this.CHVolSliderChanged);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.UIElement.PreviewKeyDownEvent;
            eventSetter.Handler = new System.Windows.Input.KeyEventHandler(this.SliderKeyUp);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.Controls.Primitives.Thumb.DragCompletedEvent;
            eventSetter.Handler = new System.Windows.Controls.Primitives.DragCompletedEventHandler(this.CHVolSliderDragCompleted);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            break;
            case 27:
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.Controls.Primitives.RangeBase.ValueChangedEvent;
            eventSetter.Handler = new System.Windows.RoutedPropertyChangedEventHandler<double>(this.SliderDelayValueChanged);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.UIElement.PreviewKeyDownEvent;
            eventSetter.Handler = new System.Windows.Input.KeyEventHandler(this.SliderKeyUp);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.Controls.Primitives.Thumb.DragCompletedEvent;
            eventSetter.Handler = new System.Windows.Controls.Primitives.DragCompletedEventHandler(this.DelayDragCompleted);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.UIElement.LostFocusEvent;
            eventSetter.Handler = new System.Windows.RoutedEventHandler(this.ChVolLostFocus);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            break;
            case 28:
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.UIElement.GotFocusEvent;
            eventSetter.Handler = new System.Windows.RoutedEventHandler(this.ChSelecteFocus);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            break;
            case 128:
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.Controls.Primitives.ButtonBase.ClickEvent;
            eventSetter.Handler = new System.Windows.RoutedEventHandler(this.OnClickScenePos);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            break;
            case 186:
            eventSetter = new System.Windows.EventSetter();
            eventSetter.Event = System.Windows.Controls.Primitives.ButtonBase.ClickEvent;
            eventSetter.Handler = new System.Windows.RoutedEventHandler(this.onChLineSelect);
            ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            break;
            }
        }
    }
}
