/*
 * Describes a box type by optional length, width and height, a free-text extra dimension, and
 * per-language name and advice captions. Name and Advice pick the caption whose LanguageId matches
 * the two-letter ISO code of the translator's current language, fall back to the first caption,
 * and return null when there are no captions. Dimensions builds a display string from whichever
 * measurements are set. Equality and hash code rest on Id alone.
 */
using Wellatix.Klex.Common;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Wellatix.Klex.Entities
{
    public class BoxType : EntityWithKey<Guid>
    {
        /// <summary>
        /// Both caption lists are created here and their properties are get-only, so they are not
        /// null for instances built through this constructor.
        /// </summary>
        public BoxType()
        {
            NameCaptions = new List<Caption>();
            AdviceCaptions = new List<Caption>();
        }

        public int? Length { get; set; }
        public int? Height { get; set; }
        public int? Width { get; set; }
        public string AdditionalDimension { get; set; }
        public List<Caption> NameCaptions { get; }
        public List<Caption> AdviceCaptions { get; }
        public string Name
        {
            // The current language is read on every call, so the result follows language switches
            // without caching.
            get
            {
                // Returns the caption of the box type which name corresponds to the selected language
                Caption name = NameCaptions?.FirstOrDefault(c => c.LanguageId == Translator.Instance.Language.TwoLetterISOLanguageName);
                if (name == null)
                {
                    // None found, pick the first one
                    name = NameCaptions?.FirstOrDefault();
                }
                return name?.Text;
            }
        }

        public string Advice
        {
            get
            {
                // Returns the caption of the box type which name corresponds to the selected language
                if (AdviceCaptions != null && AdviceCaptions.Count > 0)
                {
                    foreach (Caption caption in AdviceCaptions)
                    {
                        if (caption.LanguageId == Translator.Instance.Language.TwoLetterISOLanguageName)
                        {
                            return caption.Text;
                        }
                    }
                    // None found, pick the first one
                    return AdviceCaptions[0].Text;
                }
                return null;
            }
        }

        public string Dimensions
        {
            get
            {
                List<string> dimensions = new List<string>();
                List<string> captions = new List<string>();

                if (Length.HasValue)
                {
                    // N0 formats with no decimals and the current culture's group separator, so
                    // 1200 becomes "1,200" under an English culture.
                    dimensions.Add(Length.Value.ToString("N0"));
                    captions.Add("[l]");
                }
                if (Width.HasValue)
                {
                    dimensions.Add(Width.Value.ToString("N0"));
                    captions.Add("[w]");
                }
                if (Height.HasValue)
                {
                    dimensions.Add(Height.Value.ToString("N0"));
                    captions.Add("[h]");
                }

                // Numbers are joined first, then their matching captions in brackets, so Length
                // 120, Width 80, no Height and AdditionalDimension "cm" give "120 x 80 ([l] x [w])
                // cm".
                StringBuilder builder = new StringBuilder();

                string separator = string.Empty;
                foreach (string dimension in dimensions)
                {
                    builder.Append(separator);
                    builder.Append(dimension);
                    separator = " x ";
                }

                if (captions.Count > 0)
                {
                    builder.Append(" (");
                    separator = string.Empty;

                    foreach (string caption in captions)
                    {
                        builder.Append(separator);
                        builder.Append(caption);
                        separator = " x ";
                    }

                    builder.Append(")");
                }

                if (!string.IsNullOrEmpty(AdditionalDimension))
                {
                    // Without any measurement the additional dimension stands alone with no
                    // leading space; when nothing is set the result is an empty string.
                    if (builder.Length > 0)
                    {
                        builder.Append(" ");
                    }
                    builder.Append(AdditionalDimension);
                }

                return builder.ToString();
            }
        }

        public override bool Equals(object obj)
        {
            BoxType boxType = obj as BoxType;
            // Two instances with the same Id are equal whatever their captions or sizes;
            // GetHashCode uses the same Id, so hashed collections stay consistent.
            return boxType != null && boxType.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Validates the current instance and returns the results as an object containing a result
        /// object for each failed validation
        /// </summary>
        /// <returns>The validation result</returns>
        public ValidationResults Validate()
        {
            return Validation.Validate(this);
        }


        /// <summary>
        /// Raised through OnReferenceRequest, which does nothing when no handler is attached.
        /// </summary>
        public event EventHandler<ReferenceRequestEventArgs> ReferenceRequest;
        protected virtual void OnReferenceRequest(ReferenceRequestEventArgs e)
        {
            ReferenceRequest?.Invoke(this, e);
        }
    }
}
