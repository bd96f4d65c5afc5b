// Stand-in for the service's commodity master: contract, answer and operation.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlCommodity
    {
        public int CommodityId { get; set; }
        public string CommodityName { get; set; }
    }

    public partial class returndbmlCommodity : ReturnBase
    {
        public ObservableCollection<dbmlCommodity> objdbmlCommodity { get; set; }
    }

    public class CommodityGetAllCompletedEventArgs : CompletedEventArgs<returndbmlCommodity>
    {
        public CommodityGetAllCompletedEventArgs(returndbmlCommodity result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        public static returndbmlCommodity CommodityGetAll()
        {
            return new returndbmlCommodity { objdbmlCommodity = new ObservableCollection<dbmlCommodity>(Store.Table<dbmlCommodity>().OrderBy(c => c.CommodityId)) };
        }
    }
}
