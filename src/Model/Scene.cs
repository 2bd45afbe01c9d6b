/*
 * Represents one saved-scene slot whose display name comes from the application resource "save_p"
 * plus its position, so slot 3 reads key "save_p3". switchLanguage reloads that resource only
 * while the Name setter has never received a different value. The constructor and switchLanguage
 * write the field directly, so they never mark the name as renamed.
 */
using System.ComponentModel;
using System.Windows;


namespace TorbeLio.Model
{
    public class Scene  :  INotifyPropertyChanged    // INotifyPropertyChanged ,用于传值
    {

        public event PropertyChangedEventHandler PropertyChanged;
        private int position;
        private string name;
        private int isSelected;
        private bool isCurScene;
        private bool hasScene;  
        private bool isNameChaged; //判断名字是否已经改过，已经改过在语言切换的时候不用处理
        
        public Scene(int pos, bool scene)
        {
            // A missing or non-string resource leaves the name null.
            this.name = Application.Current.Resources["save_p" + pos] as string;
            this.position = pos;
            this.hasScene = scene;
        }

        public void switchLanguage()
        {
            if (!this.isNameChaged)
            {
                this.name = Application.Current.Resources["save_p" + this.position] as string;
            }
        }

        public int IsSelected
        {
            get{
                return isSelected;
             }
            set{
                isSelected = value;
            }
        }
      
        public bool HasScene
        {
            get { return hasScene; }
            set { hasScene = value; }
        }

        public string Name
        {
            get { return name; }
            set {
                // Assigning the same text leaves the flag unset, so the name still follows
                // language changes.
                if (name != value)
                {
                    isNameChaged = true;
                    name = value;
                }
            }
        }
        public bool IsCurScene
        {
            get { 
                return isCurScene; }
            set
            {
                isCurScene = value;
            }
        }
    }
}
