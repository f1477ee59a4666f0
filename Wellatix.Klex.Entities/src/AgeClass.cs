/*
 * Age class entity holding one name per language; Name picks the entry matching the translator's
 * current language, and ToString returns that name.
 */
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
	    /// Null without names; else the first entry whose LanguageId equals the current two-letter
	    /// language code, falling back to the first entry.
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

	    public override string ToString()
	    {
	        return Name;
	    }
	}

	/// <summary>
	/// A caption whose text is the name, so the reports read it as any other caption.
	/// </summary>
	public class AgeClassName : Caption
	{
		public string Name { get { return Text; } set { Text = value; } }
	}
}
