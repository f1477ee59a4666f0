/*
 * Declares a parameterless, void-returning delegate type visible only inside this assembly.
 */
namespace Wellatix.Klex.UI.Wpf
{
    internal delegate void ExecuteMethod();
}
