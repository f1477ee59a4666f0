using System.Windows.Markup;

// The views' common: namespace, e.g. {common:CaptionBinding key} and common:Translator.
[assembly: XmlnsDefinition("http://schemas.wellatix.ch/klex/2015/common", "Wellatix.Klex.Common")]
