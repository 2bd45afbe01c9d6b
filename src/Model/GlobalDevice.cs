/*
 * Holds the device-wide state that the UI binds to (volume, low volume, voltage, output,
 * temperature, mute, input source, EQ setting, adjust flag) plus a fixed array of scenes, and
 * raises PropertyChanged so views refresh. CurScene, SeldScene, renameScene and sceneExistChanged
 * all work on the shared scenes array: they change flags on single Scene objects, then raise
 * "Scenes" so the whole list is re-read. CurScene and SeldScene hold 1-based scene numbers, while
 * renameScene and sceneExistChanged take 0-based array indexes.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace TorbeLio.Model
{
    public class GlobalDevice : INotifyPropertyChanged
    {
        private const string SCENE_KEY = "SCENE_";
        /// <summary>
        /// Static, so one value is shared by every GlobalDevice instance.
        /// </summary>
        public static byte curDelayUnit;
        private float volumn;
        private float lowVol;
        private float voltage;
        private float output;
        private float temperature;
        private bool isMute;
        private int curScene;
        /// <summary>
        /// A value of zero or below means no scene is selected; the constructor starts it at -1.
        /// </summary>
        private int seldScene;
        private Scene[] scenes;
        private String inputSrc;
        private int inputSrcNo;
        private int eqArgs;
        private bool isAdjust;
        private int isConnected;

        public event PropertyChangedEventHandler PropertyChanged;

        public GlobalDevice()
        {
            // Goes through the InputSrcNo setter rather than the field, so the input source label
            // is looked up from the application resources during construction.
            InputSrcNo = 0;
            volumn = 6;
            lowVol = 0;
            seldScene = -1;
            curScene = 1;
            scenes = new Scene[commonData.MAX_SCENE_COUNT];
            for(int i = 0; i < commonData.MAX_SCENE_COUNT; i++)
            {
                // Array index i holds scene number i + 1, so scenes[0] is scene 1; this is why
                // CurScene and SeldScene subtract 1 before indexing.
                scenes[i] = new Scene(i + 1, false);
            }
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Scenes"));
        }

        /// <summary>
        /// Raises EqArgs first so EQ labels re-render, has each Scene re-translate its own text,
        /// then raises Scenes so the list redraws with the new text.
        /// </summary>
        public void switchLangage()
        {
            //re-render all labels
            PropertyChanged(this, new PropertyChangedEventArgs("EqArgs"));
            foreach (Scene scene in scenes)
                scene.switchLanguage();
            PropertyChanged(this, new PropertyChangedEventArgs("Scenes"));
        }

        /// <summary>
        /// pos is a 0-based index; the event is raised only when the name actually differs, so
        /// renaming to the same name raises nothing.
        /// </summary>
        public void renameScene(int pos, string name)
        {
            if (Scenes[pos].Name != name)
            {            
                Scenes[pos].Name = name;
                PropertyChanged(this, new PropertyChangedEventArgs("Scenes"));
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter raises no PropertyChanged, so bindings do not
        /// see changes to it.
        /// </summary>
        public int IsConnected { get => isConnected; set => isConnected = value; }

        public float Volumn
        {
            get
            {
                return this.volumn;
            }
            set
            {
                volumn = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Volumn"));
            }
        }

        public float LowVol
        {
            get
            {
                return this.lowVol;
            }
            set
            {
                lowVol = value;
                PropertyChanged(this, new PropertyChangedEventArgs("LowVol"));
            }
        }

        public float Voltage
        {
            get
            {
                return this.voltage;
            }
            set
            {
                voltage = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Voltage"));
            }
        }

        public float Output
        {
            get
            {
                return this.output;
            }
            set
            {
                output = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Output"));
            }
        }

        public float Temperature
        {
            get
            {
                return this.temperature;
            }
            set
            {
                temperature = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Temperature"));
            }
        }

        public bool IsMute
        {
            get
            {
                return this.isMute;
            }
            set
            {
                isMute = value;
                PropertyChanged(this, new PropertyChangedEventArgs("IsMute"));
            }
        }

        /// <summary>
        /// 和Scenes属性一起使用将会影响
        /// 当前界面场景的显示
        /// </summary>
        public int CurScene
        {
            get
            {
                return this.curScene;
            }
            set
            {
                // Zero or negative values and the current value are ignored. The old scene is
                // cleared before the new one is marked, so at most one scene carries IsCurScene
                // through this setter. Example: going from 2 to 5 sets Scenes[1].IsCurScene false,
                // then Scenes[4].IsCurScene true, then raises CurScene.
                if(value > 0 && curScene != value)
                {                    
                    if(curScene > 0)
                    {
                        this.Scenes[curScene - 1].IsCurScene = false;                    
                        PropertyChanged(this, new PropertyChangedEventArgs("Scenes"));
                    }
                    curScene = value;
                    if (curScene > 0)
                    {
                        this.Scenes[curScene - 1].IsCurScene = true;
                        PropertyChanged(this, new PropertyChangedEventArgs("Scenes"));
                    }
                    PropertyChanged(this, new PropertyChangedEventArgs("CurScene"));
                }
            }
        }

        public int SeldScene
        {
            get { return seldScene; }
            set
            {
                // Unlike CurScene, this accepts zero or negative values to clear the selection.
                // Example: going from 3 to -1 sets Scenes[2].IsSelected to 0 and selects nothing.
                // IsSelected is stored as 1 or 0 rather than a bool.
                if (seldScene != value)
                {
                    if (seldScene > 0)
                    {
                        this.Scenes[seldScene - 1].IsSelected = 0;
                        PropertyChanged(this, new PropertyChangedEventArgs("Scenes"));
                    }
                    seldScene = value;
                    if (value > 0)
                    {
                        this.Scenes[seldScene - 1].IsSelected = 1;
                        PropertyChanged(this, new PropertyChangedEventArgs("Scenes"));
                    }
                }
            }
        }

        public String InputSrc
        {
            get
            {
                return this.inputSrc;
            }
            set
            {
                // Raises no event itself; InputSrcNo raises InputSrc after choosing the label.
                inputSrc = value;
            }
        }

        public int InputSrcNo
        {
            get
            {
                return this.inputSrcNo;
            }
            set
            {
                inputSrcNo = value;
                // 0 maps to title_low and 1 to title_hi1. Any other value maps to title_hi when
                // App.getMcuType() returns DRADETIA_2544 or INFINITY_4425, and to title_hi2
                // otherwise.
                if (inputSrcNo == 0)
                {
                    InputSrc = Application.Current.Resources["title_low"] as string;
                }               
                else if (inputSrcNo == 1)
                {
                    InputSrc = Application.Current.Resources["title_hi1"] as string;
                }
                else if (App.MCUTYPE.DRADETIA_2544 == App.getMcuType() || App.MCUTYPE.INFINITY_4425 == App.getMcuType())
                {
                    InputSrc = Application.Current.Resources["title_hi"] as string;
                }
                else
                {
                    InputSrc = Application.Current.Resources["title_hi2"] as string;
                }

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("InputSrc"));
            }
        }

        public int EqArgs
        {
            get
            {
                return eqArgs;
            }
            set
            {
                eqArgs = value;
                PropertyChanged(this, new PropertyChangedEventArgs("EqArgs"));
            }
        }

        public bool IsAdjust
        {
            get
            {
                return this.isAdjust;
            }
            set
            {
                isAdjust = value;
                PropertyChanged(this, new PropertyChangedEventArgs("IsAdjust"));
            }
        }

        /// <summary>
        /// pos is a 0-based array index, not a scene number.
        /// </summary>
        public void sceneExistChanged(int pos, bool has)
        {
            // Only the flag on that Scene changes; raising Scenes makes the bound list pick it up.
            Scenes[pos].HasScene = has;
            PropertyChanged(this, new PropertyChangedEventArgs("Scenes"));
        }

        public Scene[] Scenes
        {
            get => scenes;
            set
            {
                // CurScene and SeldScene keep their numbers and index into whatever array is set
                // here, so a replacement array needs at least as many entries as those numbers.
                scenes = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Scenes"));
            }
        }

        /// <summary>
        /// For callers that change Scene objects directly, so the bound list refreshes without
        /// replacing the array.
        /// </summary>
        public void ScenesChanged()
        {            
            PropertyChanged(this, new PropertyChangedEventArgs("Scenes"));
        }
    }
}
