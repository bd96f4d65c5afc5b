// Stand-in for the service's side of the shops' smart cards: a shop's card details, its monthly allocation matrix
// (read from their seeded tables) and the inward lines of a token (summed from its stored category-wise rows), which
// the smart-card screen writes to the shop's card.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    /// <summary>A shop and the number of its FPS data smart card.</summary>
    public partial class dbmlFPSSmartCardDetailsView
    {
        public int FPSId { get; set; }
        public string ShopNo { get; set; }
        public string FPSName { get; set; }
        public string FPSGSmartCardNo { get; set; }
    }

    /// <summary>A row of a shop's allocation matrix for a month, as the card holds it.</summary>
    public partial class dbmlSmartCardFPSRCDistributionMatrixView
    {
        public int FPSId { get; set; }
        public int intYear { get; set; }
        public int intMonth { get; set; }
        public int intCommoditycode { get; set; }
        public int intCardType { get; set; }
        public int intAllocationtype { get; set; }
        public int intDistributionType { get; set; }
        public int intslabRange { get; set; }
        public float floatQuantity { get; set; }
        public float floatRate { get; set; }
    }

    /// <summary>What a token brought into the shop: a commodity for a ration-card category.</summary>
    public partial class dbmlCategoryWiseCommodityInwardView
    {
        public int GoodsIssueId { get; set; }
        public int FPSId { get; set; }
        public int TokenNo { get; set; }
        public DateTime? TokenDate { get; set; }
        public int CommodityId { get; set; }
        public int CategoryId { get; set; }
        public int UOMId { get; set; }
        public decimal Quantity { get; set; }
    }

    public partial class returndbmlCategoryWiseCommodityInward : ReturnBase
    {
        public returndbmlCategoryWiseCommodityInward()
        {
            objdbmlFPSSmartCardDetailsView = new ObservableCollection<dbmlFPSSmartCardDetailsView>();
            objdbmlSmartCardFPSRCDistributionMatrixView = new ObservableCollection<dbmlSmartCardFPSRCDistributionMatrixView>();
            objdbmlCategoryWiseCommodityInwardView = new ObservableCollection<dbmlCategoryWiseCommodityInwardView>();
        }

        public ObservableCollection<dbmlFPSSmartCardDetailsView> objdbmlFPSSmartCardDetailsView { get; set; }
        public ObservableCollection<dbmlSmartCardFPSRCDistributionMatrixView> objdbmlSmartCardFPSRCDistributionMatrixView { get; set; }
        public ObservableCollection<dbmlCategoryWiseCommodityInwardView> objdbmlCategoryWiseCommodityInwardView { get; set; }
    }

    public static partial class PDSService
    {
        /// <summary>
        /// The shop's card details and its allocation matrix of the month, with the inward lines of the token when one
        /// is given (a token of another shop, or one with no category-wise quantity, is refused).
        /// </summary>
        public static returndbmlCategoryWiseCommodityInward CategoryWiseCommodityInwardGetByGoodIssueId(int goodsIssueId, int fpsId, int month, int year)
        {
            var answer = new returndbmlCategoryWiseCommodityInward
            {
                objdbmlFPSSmartCardDetailsView = new ObservableCollection<dbmlFPSSmartCardDetailsView>(Store.Table<dbmlFPSSmartCardDetailsView>().Where(d => d.FPSId == fpsId)),
                objdbmlSmartCardFPSRCDistributionMatrixView = new ObservableCollection<dbmlSmartCardFPSRCDistributionMatrixView>(
                    Store.Table<dbmlSmartCardFPSRCDistributionMatrixView>().Where(m => m.FPSId == fpsId && m.intMonth == month && m.intYear == year)
                         .OrderBy(m => m.intCardType).ThenBy(m => m.intCommoditycode).ThenBy(m => m.intslabRange))
            };
            if (answer.objdbmlFPSSmartCardDetailsView.Count == 0)
                return Answer.Fail<returndbmlCategoryWiseCommodityInward>("Smart card details not found for this FPS.");
            if (goodsIssueId > 0)
            {
                var token = Store.Table<dbmlGoodsIssue>().FirstOrDefault(g => g.GoodsIssueId == goodsIssueId && g.FPSId == fpsId);
                if (token == null)
                    return Answer.Fail<returndbmlCategoryWiseCommodityInward>("Goods issue not found for this FPS.");
                foreach (var line in Store.Table<dbmlGoodsIssueCommodityCategoryWise>()
                             .Where(c => c.GoodsIssueId == goodsIssueId && c.LoadingQuantity > 0)
                             .GroupBy(c => new { c.CommodityId, c.CategoryId, c.UOMId })
                             .OrderBy(g => g.Key.CommodityId).ThenBy(g => g.Key.CategoryId))
                    answer.objdbmlCategoryWiseCommodityInwardView.Add(new dbmlCategoryWiseCommodityInwardView
                    {
                        GoodsIssueId = goodsIssueId,
                        FPSId = fpsId,
                        TokenNo = token.TokenNo,
                        TokenDate = token.TokenDate,
                        CommodityId = line.Key.CommodityId,
                        CategoryId = line.Key.CategoryId,
                        UOMId = line.Key.UOMId,
                        Quantity = line.Sum(c => c.LoadingQuantity)
                    });
                if (answer.objdbmlCategoryWiseCommodityInwardView.Count == 0)
                    return Answer.Fail<returndbmlCategoryWiseCommodityInward>("Category wise quantity not entered for this goods issue.");
                if (answer.objdbmlSmartCardFPSRCDistributionMatrixView.Count == 0)
                    return Answer.Fail<returndbmlCategoryWiseCommodityInward>("Allocation matrix not found for " + month + "/" + year + ".");
            }
            return answer;
        }
    }
}
