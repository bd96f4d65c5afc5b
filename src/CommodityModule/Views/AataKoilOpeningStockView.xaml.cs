    /*
     * Shows the opening-stock screen as a user control bound to the given view model, and adds
     * keyboard handling around it. Callers can focus the shop-number box by name, Return becomes a
     * Tab so Enter moves to the next field, and grid rows that fail validation get no error
     * response.
     */
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Windows.Input;
    using Common;
    using Common.ServiceAgent.CommodityWCFAgent;
    using Common.ServiceAgent.FPSWCFAgent;
    using CommodityModule.ViewModels;
    using DevExpress.Xpf.Grid.LookUp;
    using Common.SmartePDSService;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using GalaSoft.MvvmLight.Messaging;

    namespace CommodityModule.Views
    {
        /// <summary>
        /// Interaction logic for AataKoilOpeningStockView.xaml
        /// </summary>
        public partial class AataKoilOpeningStockView : UserControl
        {
            public AataKoilOpeningStockView(AataKoilOpeningStockViewModel Obj)
            {
                InitializeComponent();
                this.DataContext = Obj;
            }
            public void doFocus(string msg)
            {
                // Only the name "txtShopNo" moves focus; any other message is ignored.
                switch (msg)
                {
                    case "txtShopNo":
                        txtShopNo.Focus();
                        break;

                }
            }

            void UserControl_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    // Handling Return here keeps the focused control from also acting on it.
                    e.Handled = true;
                    // Queuing the Tab through the dispatcher lets it run after this key event
                    // finishes routing instead of nesting inside it.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        KeyEventArgs keyboardEvent = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Tab);
                        keyboardEvent.RoutedEvent = Keyboard.KeyDownEvent;
                        InputManager.Current.ProcessInput(keyboardEvent);
                    }));
                }
            }



            private void grdCommodityRebateView_InvalidRowException(object sender, DevExpress.Xpf.Grid.InvalidRowExceptionEventArgs e)
            {
                e.ExceptionMode = DevExpress.Xpf.Grid.ExceptionMode.NoAction;
            }
        }
    }
