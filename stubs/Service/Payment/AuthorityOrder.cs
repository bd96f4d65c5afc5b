// Stand-in for the service's authority orders: the sanctioning orders a payment order cites.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlAuthorityOrder
    {
        public string AuthorityOrderNo { get; set; }
        public DateTime? AuthorityOrderDate { get; set; }
    }

    public partial class returndbmlAuthorityOrder : ReturnBase
    {
        public ObservableCollection<dbmlAuthorityOrder> objdbmlAuthorityOrder { get; set; }
    }

    public class AuthorityOrderGetAllCompletedEventArgs : CompletedEventArgs<returndbmlAuthorityOrder>
    {
        public AuthorityOrderGetAllCompletedEventArgs(returndbmlAuthorityOrder result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        public static returndbmlAuthorityOrder AuthorityOrderGetAll()
        {
            return new returndbmlAuthorityOrder { objdbmlAuthorityOrder = new ObservableCollection<dbmlAuthorityOrder>(Store.Table<dbmlAuthorityOrder>().OrderBy(a => a.AuthorityOrderDate)) };
        }
    }
}
