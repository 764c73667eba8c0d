namespace MiveTo
{
    /// <summary>
    /// A screen that decides whether Back may leave it.
    /// </summary>
    public interface NavigationAwareControl
    {
        bool CanGoBack { get; }
    }
}
