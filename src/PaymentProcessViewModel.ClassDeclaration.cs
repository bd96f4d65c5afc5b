    using System.Windows;
    using System.Windows.Controls;
    using Common;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
    using Microsoft.Practices.Prism.Regions;
    namespace CommodityModule.ViewModels
    {
        public partial class PaymentProcessViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
        {
        }
    }
