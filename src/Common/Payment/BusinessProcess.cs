namespace Common
{
    /// <summary>Business processes that code tells apart by name.</summary>
    public enum BusinessProcess
    {
        PaymentProcess = 1093,
        PaymentProcessAnnapurnaWelfare = 1224
    }
}
