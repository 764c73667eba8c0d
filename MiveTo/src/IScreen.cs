namespace MiveTo
{
    /// <summary>
    /// A screen the main window tells when it is shown (OnLoad) and before it goes (OnUnload).
    /// </summary>
    public interface IScreen
    {
        void OnLoad();
        void OnUnload();
    }
}
