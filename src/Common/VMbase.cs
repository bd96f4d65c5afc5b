using Common.SmartePDSService;
using Microsoft.Practices.Prism.ViewModel;

namespace Common
{
    /// <summary>Base of every view model: change notification and the business process the screen was opened for.</summary>
    public class VMbase : NotificationObject
    {
        private dbmlBusinessProcess _CurrentItem;
        public dbmlBusinessProcess CurrentItem
        {
            get { return _CurrentItem; }
            set { _CurrentItem = value; RaisePropertyChanged("CurrentItem"); }
        }
    }
}
