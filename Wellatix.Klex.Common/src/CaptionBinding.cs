using System.Windows.Data;

namespace Wellatix.Klex.Common
{
    /// <summary>
    /// {common:CaptionBinding key}: the caption of a key, bound as
    /// {Binding [key], Source={x:Static common:Translator.Instance}}.
    /// </summary>
    public class CaptionBinding : Binding
    {
        public CaptionBinding(string key)
            : base("[" + key + "]")
        {
            Source = Translator.Instance;
        }
    }

    /// <summary>
    /// {common:GlobalCaption key}: the caption of a key, as <see cref="CaptionBinding"/>.
    /// </summary>
    public class GlobalCaption : CaptionBinding
    {
        public GlobalCaption(string key)
            : base(key)
        {
        }
    }
}
