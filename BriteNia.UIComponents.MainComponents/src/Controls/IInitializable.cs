namespace BriteNia.UIComponents.Controls
{
    /// <summary>
    /// A panel whose content is loaded once, by its host, after it is shown.
    /// </summary>
    public interface IInitializable
    {
        void Initialize();

        bool IsInitialized { get; set; }
    }
}
