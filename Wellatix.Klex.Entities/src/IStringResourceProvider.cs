namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Supplies validation messages by name. Validator attributes name an implementing type in
    /// ResourceProviderType; the validation framework creates it, calls Init() and then GetString(name).
    /// </summary>
    public interface IStringResourceProvider
    {
        string GetString(string name);

        void Init();
    }
}
