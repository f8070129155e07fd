namespace TelveZa.Contracts
{
    /// <summary>
    /// Method to load all the controls defined in activity here implicitly
    /// </summary>
    internal interface IControlsRegister
    {
        public void RegisterControls();
    }
}
