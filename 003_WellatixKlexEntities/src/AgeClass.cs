using System;
using System.Collections.Generic;
using System.Linq;

namespace Wellatix.Klex.Entities
{
	public class AgeClass : EntityWithKey<Guid>
	{
	    public List<AgeClassName> Names { get; }

	    public AgeClass()
	    {
	        Names = new List<AgeClassName>();
	    }
	    
		public int Sort { get; set; }

	    /// <summary>
	    /// Localized name for the current UI language; falls back to the first entry, or null when
	    /// no names exist.
	    /// </summary>
	    public string Name
	    {
	        get
	        {
	            if (!Names.Any()) return null;
	            foreach (var instance in Names)
	                if (instance.LanguageId == Common.Translator.Instance.Language.TwoLetterISOLanguageName)
	                    return instance.Name;
	            return Names[0].Name;
	        }
	    }

	    public Guid StandardId { get; set; }
	}

	public class AgeClassName
	{
		public string Name { get; set; }
		public string LanguageId { get; set; }
	}
}
