namespace DorleDex.Interfaces
{
    /// <summary>
    /// A short message shown over the app; each platform registers its own in DependencyService.
    /// </summary>
    public interface IToastMessage
    {
        void Show(string message);
    }
}
