namespace CommodityModule.Services
{
    /// <summary>The data service handed to every view model's constructor.</summary>
    public interface IDataService
    {
    }

    public class DataService : IDataService
    {
    }
}
