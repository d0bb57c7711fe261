using Privevex.Noah.CommonControls;
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.CommonHelpers
{
    /// <summary>
    /// View state the module's view models share: the audiogram session the charts show.
    /// </summary>
    public class ViewProperties : ViewModelBase
    {
        private TAudioSession200 _audiogram = new TAudioSession200();

        public TAudioSession200 Audiogram
        {
            get { return _audiogram; }
            set { SetField(ref _audiogram, value); }
        }
    }
}
