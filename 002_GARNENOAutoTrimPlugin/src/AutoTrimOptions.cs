using System;
using IxteRix.Options;

namespace GARNENO.AutoTrimPlugin
{
    /// <summary>
    /// The level limits of the trim, in percent of full scale. Instances are serialized, so the
    /// options page is kept out of the serialized state.
    /// </summary>
    [Serializable()]
    [PublicOptions]
    public class AutoTrimOptions : BaseOptions
    {
        #region Public Methods

        public override OptionBaseControl GetOptionsControl()
        {
            return _settingsControl ?? (_settingsControl = new AutoTrimOptionsControl { Options = this });
        }

        public override string GetOptionsTitle()
        {
            return Properties.Resources.str_Name;
        }

        #endregion

        #region Properties

        [NonSerialized]
        private AutoTrimOptionsControl _settingsControl;

        private double _introLimit = 5;
        /// <summary>The level in percent a frame must pass to set CueIn.</summary>
        public double IntroLimit
        {
            get { return _introLimit; }
            set
            {
                _introLimit = value;
                NotifyPropertyChanged("IntroLimit");
            }
        }

        private double _outroLimit = 5;
        /// <summary>The level in percent a frame must pass to set CueOut.</summary>
        public double OutroLimit
        {
            get { return _outroLimit; }
            set
            {
                _outroLimit = value;
                NotifyPropertyChanged("OutroLimit");
            }
        }

        #endregion
    }
}
