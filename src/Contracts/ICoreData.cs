namespace TelveZa.Contracts
{
    /// <summary>
    /// Method for initialising underlying data inside class
    /// </summary>
    internal interface ICoreData
    {
        public void InitializeCoreData();
    }
}
