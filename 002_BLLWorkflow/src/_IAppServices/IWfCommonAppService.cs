namespace BLL.Workflow._IAppServices
{
    public interface IWfCommonAppService
    {
        double GetCurrenciesRate(byte currencyCode);
    }
}
