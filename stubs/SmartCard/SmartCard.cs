// Stand-in for the smart-card readers and cards (Common.SmartCard): a plain stand-in for a device, not the device's
// library. The readers and the cards in them are held in memory: the warehouse card reader holds the godown's card,
// and one FPS data card reader per shop of the service stand-in's seed holds that shop's card, whose number is the
// shop's FPSGSmartCardNo. Every card's PIN is 1234. A card keeps its number, PIN, shop and allocation matrix with the
// date it was last written; reads return what was written. Writing a token's inward lines opens both cards and
// checks there are lines; nothing reads inward back, so the card keeps none.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SmartePDSService;

namespace Common.SmartCard
{
    /// <summary>A card in a reader.</summary>
    internal class Card
    {
        public string Number;
        public string Pin;
        public string CardType;
        public int FPSID;
        public List<dbmlSmartCardFPSRCDistributionMatrixView> AllocationMatrix = new List<dbmlSmartCardFPSRCDistributionMatrixView>();
        public string LastAllocationSyncDate = string.Empty;
    }

    /// <summary>The readers attached to this machine and the card each holds.</summary>
    internal static class Readers
    {
        public const int Context = 1;
        public const string WarehouseCard = "WAREHOUSE";
        public const string FPSDataCard = "FPS_DATA";
        private const string DefaultPin = "1234";

        private static readonly Dictionary<string, Card> readers = Seed();

        public static List<string> Names { get { return readers.Keys.ToList(); } }

        /// <summary>
        /// The godown's card, and a card per seeded shop carrying the shop's smart card number. The first shop's card
        /// already holds the allocation matrix of its earliest seeded month, written on the first of that month.
        /// </summary>
        private static Dictionary<string, Card> Seed()
        {
            var seeded = new Dictionary<string, Card>();
            seeded["Warehouse Card Reader"] = new Card { Number = "WH0001", Pin = DefaultPin, CardType = WarehouseCard };
            int i = 0;
            foreach (var shop in Store.Table<dbmlFPSSmartCardDetailsView>().OrderBy(s => s.FPSId))
            {
                var card = new Card { Number = shop.FPSGSmartCardNo, Pin = DefaultPin, CardType = FPSDataCard, FPSID = shop.FPSId };
                if (i == 0)
                {
                    var months = Store.Table<dbmlSmartCardFPSRCDistributionMatrixView>().Where(m => m.FPSId == shop.FPSId)
                        .OrderBy(m => m.intYear).ThenBy(m => m.intMonth).ToList();
                    if (months.Count > 0)
                    {
                        card.AllocationMatrix = months.Where(m => m.intYear == months[0].intYear && m.intMonth == months[0].intMonth).Select(Copy).ToList();
                        card.LastAllocationSyncDate = "01" + months[0].intMonth.ToString("00") + months[0].intYear.ToString("0000");
                    }
                }
                seeded["FPS Data Card Reader " + (++i)] = card;
            }
            return seeded;
        }

        /// <summary>The card in the reader, once the context is established, the reader holds a card and the PIN opens it.</summary>
        public static Card Open(int context, string readerName, string pin, string cardType, ref string errorMessage)
        {
            Card card;
            if (context != Context)
                errorMessage = "Smart card reader context not established.";
            else if (string.IsNullOrEmpty(readerName) || !readers.TryGetValue(readerName, out card) || card == null)
                errorMessage = "No smart card in reader " + readerName + ".";
            else if (card.Pin != pin)
                errorMessage = "Wrong PIN for smart card " + card.Number + ".";
            else if (cardType != null && card.CardType != cardType)
                errorMessage = "The card in reader " + readerName + " is not a " + (cardType == WarehouseCard ? "warehouse" : "FPS data") + " card.";
            else
                return card;
            return null;
        }

        public static dbmlSmartCardFPSRCDistributionMatrixView Copy(dbmlSmartCardFPSRCDistributionMatrixView row)
        {
            return new dbmlSmartCardFPSRCDistributionMatrixView
            {
                FPSId = row.FPSId, intYear = row.intYear, intMonth = row.intMonth, intCommoditycode = row.intCommoditycode,
                intCardType = row.intCardType, intAllocationtype = row.intAllocationtype, intDistributionType = row.intDistributionType,
                intslabRange = row.intslabRange, floatQuantity = row.floatQuantity, floatRate = row.floatRate
            };
        }
    }

    public class SMARTCARDHELPER
    {
        /// <summary>A card's basic details: the reader and PIN to open it with, and the numbers read from it.</summary>
        public struct SC_BASICDETAILS
        {
            public int ReaderContext;
            public int CardType;
            public string ChipSrNo;
            public string StrReaderName;
            public string strCardPin;
            public string strSmartCardNo;
        }

        /// <summary>Lists the attached readers and establishes the context the card calls use.</summary>
        public bool Get_Reader_List(ref List<string> lstReaders, ref int intReaderContext, ref string strErrMsg)
        {
            lstReaders = Readers.Names;
            intReaderContext = Readers.Context;
            if (lstReaders.Count == 0)
            {
                strErrMsg = "No smart card reader found.";
                return false;
            }
            return true;
        }

        /// <summary>Opens the card in the named reader with the PIN and reads its number.</summary>
        public bool Get_Smart_Card_Basic_Info(ref SC_BASICDETAILS objDetails, ref string strErrMsg)
        {
            Card card = Readers.Open(objDetails.ReaderContext, objDetails.StrReaderName, objDetails.strCardPin, null, ref strErrMsg);
            if (card == null)
                return false;
            objDetails.strSmartCardNo = card.Number;
            return true;
        }
    }

    /// <summary>What an FPS data card holds of its allocation: the shop, the matrix, the date it was last written.</summary>
    public class ALC_MONTH_N_SYNC_DATE
    {
        public string READERNAME;
        public int READERCONTEXT;
        public string FPSDATACARDPIN;
        public string CARDTYPE;
        public string RESPONSE_MESSAGE;
        public int FPSID;
        public string LAST_ALLOCATION_SYNC_DATE;
        public List<dbmlSmartCardFPSRCDistributionMatrixView> ALLOCATIONMATRIX_DATA;
    }

    /// <summary>Writes to a shop's FPS data card, authorised by the godown's warehouse card.</summary>
    public class cls_Update_FPSGbyWH
    {
        /// <summary>The two readers and PINs: the warehouse card's and the FPS data card's.</summary>
        public struct UPDATE_HW_DATA
        {
            public int intReaderContext;
            public string strWhReaderName;
            public string strWHreaderPin;
            public string strFPSDataReaderName;
            public string strFPSDataPin;
        }

        /// <summary>Reads the card's shop, allocation matrix and last sync date (DDMMYYYY); false when the card holds no matrix.</summary>
        public bool GetCardAllocationMonthnSyncDate(ref ALC_MONTH_N_SYNC_DATE objData)
        {
            string strErrMsg = string.Empty;
            Card card = Readers.Open(objData.READERCONTEXT, objData.READERNAME, objData.FPSDATACARDPIN, objData.CARDTYPE, ref strErrMsg);
            if (card == null)
            {
                objData.RESPONSE_MESSAGE = strErrMsg;
                return false;
            }
            objData.FPSID = card.FPSID;
            if (card.AllocationMatrix.Count == 0)
            {
                objData.RESPONSE_MESSAGE = "ALLOCATION MATRIX NOT FOUND";
                return false;
            }
            objData.ALLOCATIONMATRIX_DATA = card.AllocationMatrix.Select(Readers.Copy).ToList();
            objData.LAST_ALLOCATION_SYNC_DATE = card.LastAllocationSyncDate;
            objData.RESPONSE_MESSAGE = "SUCCESS";
            return true;
        }

        /// <summary>Writes the allocation matrix to the FPS data card and stamps today as its last sync date.</summary>
        public bool UpdateFPSDataCard_ALLOCATIONMATRIXnLastSyncDate(IEnumerable<dbmlSmartCardFPSRCDistributionMatrixView> lstMatrix, UPDATE_HW_DATA objHardware, ref string strErrMsg)
        {
            Card card = OpenBoth(objHardware, ref strErrMsg);
            if (card == null)
                return false;
            if (lstMatrix == null || !lstMatrix.Any())
            {
                strErrMsg = "No allocation matrix to write.";
                return false;
            }
            card.AllocationMatrix = lstMatrix.Select(Readers.Copy).ToList();
            card.LastAllocationSyncDate = DateTime.Now.ToString("ddMMyyyy");
            return true;
        }

        /// <summary>Writes a token's inward lines to the FPS data card, once the warehouse card and the FPS data card open.</summary>
        public bool UpdateFPSDataCard_CommodityInward(IEnumerable<dbmlCategoryWiseCommodityInwardView> lstInward, UPDATE_HW_DATA objHardware, ref string strErrMsg)
        {
            Card card = OpenBoth(objHardware, ref strErrMsg);
            if (card == null)
                return false;
            if (lstInward == null || !lstInward.Any())
            {
                strErrMsg = "No inward to write.";
                return false;
            }
            return true;
        }

        /// <summary>The FPS data card, once the warehouse card in its reader has been opened with its PIN.</summary>
        private static Card OpenBoth(UPDATE_HW_DATA objHardware, ref string strErrMsg)
        {
            if (Readers.Open(objHardware.intReaderContext, objHardware.strWhReaderName, objHardware.strWHreaderPin, Readers.WarehouseCard, ref strErrMsg) == null)
                return null;
            return Readers.Open(objHardware.intReaderContext, objHardware.strFPSDataReaderName, objHardware.strFPSDataPin, Readers.FPSDataCard, ref strErrMsg);
        }
    }
}
