using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;

namespace CommodityModule.ViewModels
{
    /// <summary>The backing fields of the commands whose properties the first commit's pieces write without declaring them.</summary>
    public partial class NewReleaseOrderViewModel
    {
        private ICommand ama;
        private RelayCommand<RoutedEventArgs> amb;
        private RelayCommand<RoutedEventArgs> amc;
        private RelayCommand<RoutedEventArgs> amd;
        private RelayCommand<object> ame;
        private RelayCommand<object> amf;
        private RelayCommand<RoutedEventArgs> amg;
        private RelayCommand<InitNewRowEventArgs> anb;
        private RelayCommand<object> anc;
        private RelayCommand<object> ane;
        private RelayCommand<GridRowValidationEventArgs> anf;
        private RelayCommand<KeyEventArgs> ang;
        private RelayCommand<KeyEventArgs> anh;
        private RelayCommand<KeyEventArgs> ani;
        private RelayCommand<RoutedEventArgs> anj;
    }
}
