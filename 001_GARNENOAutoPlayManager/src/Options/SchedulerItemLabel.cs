/*
 * A named, coloured label that views can bind to and that can be serialized together with its
 * colour. The colour lives in a nested Rgb holder that keeps only red, green and blue, so every
 * colour read back is fully opaque.
 */
using System;
using System.Windows.Media;
using System.ComponentModel;

namespace GARNENO.AutoPlayManager.Options
{
    [Serializable]
    public class SchedulerItemLabel : INotifyPropertyChanged
    {
        #region Fields

        private string _name;

        /// <summary>
        /// Colors.Transparent contributes only its RGB components here, so TheColor reads it back
        /// with alpha 255.
        /// </summary>
        private readonly Rgb _theColor = new Rgb(Colors.Transparent);

        #endregion

        #region [Ctors]

        /// <summary>
        /// Labels built here are deletable unless told otherwise, while the public constructor
        /// leaves IsDeletable false.
        /// </summary>
        internal SchedulerItemLabel(string name, Color color, bool deletable = true)
        {
            Name = name;
            IsDeletable = deletable;
            TheColor = color;
        }

        public SchedulerItemLabel()
        {
            Name = "New Label";
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; NotifyPropertyChanged("Name"); }
        }

        public Color TheColor
        {
            get { return _theColor.TheColor; }
            set { _theColor.TheColor = value; NotifyPropertyChanged("TheColor"); }
        }

        public bool IsDeletable { get; set; }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The field target keeps the compiler-generated delegate out of serialization, so
        /// subscribers such as bound views are not serialized with the label.
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The copy has a colour holder of its own and no PropertyChanged subscribers.
        /// </summary>
        public object Clone()
        {
            return new SchedulerItemLabel(Name, TheColor, IsDeletable);
        }

        [Serializable]
        internal class Rgb
        {
            private byte _red;
            private byte _green;
            private byte _blue;

            public Rgb(Color color)
            {
                TheColor = color;
            }

            /// <summary>
            /// Color.FromRgb sets alpha to 255, so the setter drops any alpha it is given; a colour
            /// with alpha 128 reads back with alpha 255.
            /// </summary>
            internal Color TheColor
            {
                get
                {
                    return Color.FromRgb(_red, _green, _blue);
                }
                set
                {
                    _red = value.R;
                    _green = value.G;
                    _blue = value.B;
                }
            }
        }

        #endregion
    }
}
