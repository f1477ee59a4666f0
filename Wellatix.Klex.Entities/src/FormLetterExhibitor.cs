/*
 * Produces the per-exhibitor content of a form letter from three pieces of state: the assigned
 * FormLetter, the Exhibitor and its Registrations. Header fields pass straight through from the
 * letter. Voucher texts are built by filling the letter's voucher template with counts, names and
 * box ranges. The salutation is assembled from up to three parts chosen by the letter's settings
 * and a gender read from the salutation text. Exhibitor, Registrations and FormLetter must all be
 * set before the computed properties are read, because the getters dereference the fields without
 * null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Entities
{
    public class FormLetterExhibitor
    {
        private Exhibitor exhibitor;
        private IEnumerable<Registration> registrations;
        /// <summary>
        /// Written only through the FormLetter setter; every pass-through getter and the voucher
        /// and salutation logic read it.
        /// </summary>
        private FormLetter formLetter;


        public Exhibitor Exhibitor
        {
            get
            {
                return exhibitor;
            }

            set
            {
                exhibitor = value;
            }
        }

        public IEnumerable<Registration> Registrations
        {
            get
            {
                return registrations;
            }

            set
            {
                registrations = value;
            }
        }

        /// <summary>
        /// Set-only: the letter's values are exposed through the read-only properties below instead
        /// of through the object itself.
        /// </summary>
        public FormLetter FormLetter
        {
            set
            {
                formLetter = value;
            }
        }
        
        public string HeaderTitle
        {
            get
            {
                return formLetter.HeaderTitle;
            }
        }

        public string SenderAddress
        {
            get
            {
                return formLetter.SenderAddress;
            }
        }

        public string CityDate
        {
            get
            {
                return formLetter.CityDate;
            }
        }

        public string Subject
        {
            get
            {
                return formLetter.Subject;
            }
        }

        public string Text
        {
            get
            {
                return formLetter.Text;
            }
        }

        /// <summary>
        /// Joins each registration's box range with ", ". A single-boxed unit gives only its first
        /// box number; any other unit gives "first - last". For example, a single box 12 and a
        /// range 14 to 16 give "12, 14 - 16". No registrations give an empty string.
        /// </summary>
        private string BoxNumbers
        {
            get
            {
                var sb = new StringBuilder();
                var registrationCount = registrations.Count();

                foreach (var registration in registrations)
                {
                    // The length check puts a separator before every entry except the first.
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }

                    if (registration.Unit.IsSingleBoxed)
                    {
                        sb.Append(registration.FirstBox.Number);
                    }
                    else
                    {
                        sb.Append(registration.FirstBox.Number + " - " + registration.LastBox.Number);
                    }
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Lazy iterator: nothing runs until enumeration, and each enumeration reads the
        /// exhibitor's current order state again. It yields exactly one string per voucher in
        /// formLetter.Vouchers, in the same order.
        /// </summary>
        public IEnumerable<string> Vouchers
        {
            get
            {
                foreach (var voucher in formLetter.Vouchers)
                {
                    var text = string.Empty;
                    int count;

                    // A catalog or medal voucher uses the exhibitor's own order count only while
                    // that order is open (count above 0 and not picked up). Otherwise the
                    // voucher's own Count applies. Example: a catalog voucher with Count 1 and
                    // CatalogOrderCount 3 not picked up gives 3; once picked up it gives 1.
                    if (voucher.VoucherOrderType == VoucherOrderType.VoucherOrderTypeCatalog &&
                        exhibitor.CatalogOrderCount > 0 && !exhibitor.IsCatalogPickedUp)
                    {
                        count = exhibitor.CatalogOrderCount;
                    }
                    else if (voucher.VoucherOrderType == VoucherOrderType.VoucherOrderTypeSouvenirMedal &&
                             exhibitor.SouvenirMedalOrderCount > 0 && !exhibitor.IsSouvenirMedalPickedUp)
                    {
                        count = exhibitor.SouvenirMedalOrderCount;
                    }
                    else
                    {
                        count = voucher.Count;
                    }

                    // A zero count yields an empty string rather than skipping the voucher, so
                    // positions still match the voucher list. Negative counts are rendered.
                    if (count != 0)
                    {
                        text = this.VoucherHtml(voucher.ObjectName, count);
                    }

                    yield return text;
                }
            }
        }

        /// <summary>
        /// Replaces every occurrence of each placeholder in the template; each Replace works on the
        /// result of the previous one. The count is bolded as a number. Exhibition and object names
        /// are HTML-encoded and bolded. Box numbers and the exhibitor's names are encoded but not
        /// bolded. The template text itself is never encoded, so it can carry its own markup. Only
        /// "\r\n" pairs become line breaks; a bare "\n" is left unchanged. BoxNumbers is rebuilt on
        /// every call.
        /// </summary>
        private string VoucherHtml(
            string objectName, 
            int count)
        {
            return this.formLetter.VoucherTemplate
                .Replace("[anzahl]", "<b>" + count + "</b>")
                .Replace("[exhibitionName]", "<b>" + WebUtility.HtmlEncode(this.exhibitor.Exhibition.Name) + "</b>")
                .Replace("[objekt]", "<b>" + WebUtility.HtmlEncode(objectName) + "</b>")
                .Replace("[boxennummern]", WebUtility.HtmlEncode(this.BoxNumbers))
                .Replace("[nachname]", WebUtility.HtmlEncode(this.exhibitor.Individual.LastName))
                .Replace("[vorname]", WebUtility.HtmlEncode(this.exhibitor.Individual.FirstName))
                .Replace("\r\n", "<br/>");
        }

        /// <summary>
        /// True as soon as any plain voucher exists, or any catalog or medal order is still open.
        /// It uses the same open-order test as Vouchers but ignores the vouchers' own Count values.
        /// </summary>
        public bool ExhibitorHasVouchers
        {
            get
            {
                foreach (var voucher in this.formLetter.Vouchers)
                {
                    // A None-type voucher returns true whatever its Count, so a plain voucher with
                    // Count 0 still makes this true, even though Vouchers would yield an empty
                    // string for it.
                    if (voucher.VoucherOrderType == VoucherOrderType.VoucherOrderTypeNone)
                    {
                        return true;
                    }

                    // A catalog voucher whose order is closed gives false here even when its own
                    // Count is 2, although Vouchers would render it with that count. An empty
                    // voucher list also gives false.
                    if (voucher.VoucherOrderType == VoucherOrderType.VoucherOrderTypeCatalog &&
                        this.Exhibitor.CatalogOrderCount > 0 && !this.Exhibitor.IsCatalogPickedUp)
                    {
                        return true;
                    }

                    if (voucher.VoucherOrderType == VoucherOrderType.VoucherOrderTypeSouvenirMedal &&
                        this.Exhibitor.SouvenirMedalOrderCount > 0 && !this.Exhibitor.IsSouvenirMedalPickedUp)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Lowercases the salutation with the current culture and tests for substrings. The female
        /// words are checked first, so text containing both a female and a male word is Female. A
        /// substring anywhere matches, so "Herrn" counts as Male. Null, empty or unmatched text
        /// gives Undefined.
        /// </summary>
        private Gender Gender
        {
            get
            {
                if (!string.IsNullOrEmpty(exhibitor.Individual.Salutation))
                {
                    var salutation = exhibitor.Individual.Salutation.ToLower();
                    if (salutation.Contains("frau") || salutation.Contains("signora") || salutation.Contains("madame"))
                    {
                        return Gender.Female;
                    }

                    if (salutation.Contains("herr") || salutation.Contains("signore") || salutation.Contains("monsieur"))
                    {
                        return Gender.Male;
                    }
                }

                return Gender.Undefined;
            }
        }

        private string Salutation1
        {
            get
            {
                // Gender is computed once here and reused by every branch below.
                var gender = this.Gender;
                // Each option maps to a caption key with suffix F, M or B for Female, Male or
                // Undefined. The key is looked up in the translator for the letter's LanguageId.
                // The good-day option has no gender variant. Any other option returns an empty
                // string, which FullSalutation then drops.
                if (this.formLetter.FormLetterSalutation1 == FormLetterSalutation1.DearCasualSalutation)
                {
                    if (gender == Gender.Female)
                    {
                        return Translator.Instance.Captions["dearF", this.formLetter.LanguageId];
                    }
                    else if (gender == Gender.Male)
                    {
                        return Translator.Instance.Captions["dearM", this.formLetter.LanguageId];
                    }
                    else
                    {
                        return Translator.Instance.Captions["dearB", this.formLetter.LanguageId];
                    }
                }
                else if (this.formLetter.FormLetterSalutation1 == FormLetterSalutation1.DearFormalSalutation)
                {
                    if (gender == Gender.Female)
                    {
                        return Translator.Instance.Captions["dearFormalF", this.formLetter.LanguageId];
                    }
                    else if (gender == Gender.Male)
                    {
                        return Translator.Instance.Captions["dearFormalM", this.formLetter.LanguageId];
                    }
                    else
                    {
                        return Translator.Instance.Captions["dearFormalB", this.formLetter.LanguageId];
                    }
                }
                else if (this.formLetter.FormLetterSalutation1 == FormLetterSalutation1.DistinguishedSalutation)
                {
                    if (gender == Gender.Female)
                    {
                        return Translator.Instance.Captions["distinguishedSalutationF", this.formLetter.LanguageId];
                    }
                    else if (gender == Gender.Male)
                    {
                        return Translator.Instance.Captions["distinguishedSalutationM", this.formLetter.LanguageId];
                    }
                    else
                    {
                        return Translator.Instance.Captions["distinguishedSalutationB", this.formLetter.LanguageId];
                    }
                }
                else if (this.formLetter.FormLetterSalutation1 == FormLetterSalutation1.GoodDaySalutation)
                {
                    return Translator.Instance.Captions["goodDaySalutation", this.formLetter.LanguageId];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        private string Salutation2
        {
            get
            {
                var gender = this.Gender;
                // Same key-and-suffix scheme as Salutation1. The keys are used exactly as written,
                // including the leading capitals of the Colleague and MsMr keys, so they must
                // match the caption table literally.
                if (this.formLetter.FormLetterSalutation2 == FormLetterSalutation2.BreederColleagueSalutation)
                {
                    if (gender == Gender.Female)
                    {
                        return Translator.Instance.Captions["breederColleagueSalutationF", this.formLetter.LanguageId];
                    }
                    else if (gender == Gender.Male)
                    {
                        return Translator.Instance.Captions["breederColleagueSalutationM", this.formLetter.LanguageId];
                    }
                    else
                    {
                        return Translator.Instance.Captions["breederColleagueSalutationB", this.formLetter.LanguageId];
                    }
                }
                else if (this.formLetter.FormLetterSalutation2 == FormLetterSalutation2.ColleagueSalutation)
                {
                    if (gender == Gender.Female)
                    {
                        return Translator.Instance.Captions["ColleagueSalutationF", this.formLetter.LanguageId];
                    }
                    else if (gender == Gender.Male)
                    {
                        return Translator.Instance.Captions["ColleagueSalutationM", this.formLetter.LanguageId];
                    }
                    else
                    {
                        return Translator.Instance.Captions["ColleagueSalutationB", this.formLetter.LanguageId];
                    }
                }
                else if (this.formLetter.FormLetterSalutation2 == FormLetterSalutation2.MsMrSalutation)
                {
                    if (gender == Gender.Female)
                    {
                        return Translator.Instance.Captions["MsMrSalutationF", this.formLetter.LanguageId];
                    }
                    else if (gender == Gender.Male)
                    {
                        return Translator.Instance.Captions["MsMrSalutationM", this.formLetter.LanguageId];
                    }
                    else
                    {
                        return Translator.Instance.Captions["MsMrSalutationB", this.formLetter.LanguageId];
                    }
                }
                else if (this.formLetter.FormLetterSalutation2 == FormLetterSalutation2.YoungBreederSalutation)
                {
                    // The young-breeder option switches between the youngBreeder and breeder key
                    // families depending on the exhibitor's IsYoungBreeder flag.
                    if (this.exhibitor.Individual.IsYoungBreeder)
                    {
                        if (gender == Gender.Female)
                        {
                            return Translator.Instance.Captions["youngBreederF", this.formLetter.LanguageId];
                        }
                        else if (gender == Gender.Male)
                        {
                            return Translator.Instance.Captions["youngBreederM", this.formLetter.LanguageId];
                        }
                        else
                        {
                            return Translator.Instance.Captions["youngBreederB", this.formLetter.LanguageId];
                        }
                    }
                    else
                    {
                        if (gender == Gender.Female)
                        {
                            return Translator.Instance.Captions["breederF", this.formLetter.LanguageId];
                        }
                        else if (gender == Gender.Male)
                        {
                            return Translator.Instance.Captions["breederM", this.formLetter.LanguageId];
                        }
                        else
                        {
                            return Translator.Instance.Captions["breederB", this.formLetter.LanguageId];
                        }
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        private string Salutation3
        {
            get
            {
                // Names are inserted as stored, without translation or encoding. The
                // first-and-last option joins them with a single space.
                if (this.formLetter.FormLetterSalutation3 == FormLetterSalutation3.FirstNameLastNameSalutation)
                {
                    return this.exhibitor.Individual.FirstName + " " + this.exhibitor.Individual.LastName;
                }
                else if (this.formLetter.FormLetterSalutation3 == FormLetterSalutation3.FirstNameSalutation)
                {
                    return this.exhibitor.Individual.FirstName;
                }
                else if (this.formLetter.FormLetterSalutation3 == FormLetterSalutation3.LastNameSalutation)
                {
                    return this.exhibitor.Individual.LastName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string FullSalutation
        {
            get
            {
                // Each part gets a trailing space only if it is non-empty, and Trim removes the
                // final space. Example: parts "A", "" and "B C" become "A " + "" + "B C " and then
                // "A B C". Three empty parts give "".
                return (this.GetStringWithSpaceIfNotEmpty(this.Salutation1) + this.GetStringWithSpaceIfNotEmpty(this.Salutation2) + this.GetStringWithSpaceIfNotEmpty(this.Salutation3)).Trim();
            }
        }

        private string GetStringWithSpaceIfNotEmpty(string caption)
        {
            // Null and empty both give "". A whitespace-only caption still gets a space appended,
            // and only the outer Trim in FullSalutation removes it.
            if (!string.IsNullOrEmpty(caption))
            {
                return caption + " ";
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
