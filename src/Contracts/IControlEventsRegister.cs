namespace TelveZa.Contracts
{
    /// <summary>
    /// Method which registers events to controls
    /// </summary>
    internal interface IControlEventsRegister
    {
        public void RegisterEvents();
    }
}
