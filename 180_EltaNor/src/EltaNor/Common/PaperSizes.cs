/*
 * Keeps one shared, fixed table of named paper sizes, plus a DefaultSize marker that stands for a
 * printer's default. The static constructor fills the table once. Find maps a raw paper code to
 * its table entry, Resolve turns a chosen entry into the matching PaperSize of a given printer,
 * and Equals compares two sizes. Entries are matched by RawKind throughout, so two different
 * PaperSize objects with the same code count as the same size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;

namespace EltaNor.Common
{
    public sealed class PaperSizes
    {
        /// <summary>
        /// Built once by the static constructor. Sizes hands out this same list, so changes made
        /// through it are seen by every caller.
        /// </summary>
        private static List<PaperSize> sizes;
        /// <summary>
        /// Marker entry with RawKind -1. Find(int) recognizes it by code, while Resolve recognizes
        /// it by reference.
        /// </summary>
        private static PaperSize defaultSize;

        #region Properties

        public static PaperSize DefaultSize
        {
            get
            {
                return defaultSize;
            }
        }

        public static IList<PaperSize> Sizes
        {
            get
            {
                return sizes;
            }
        }

        #endregion

        #region Static methods

        static PaperSizes()
        {
            defaultSize = new PaperSize() { PaperName = "<Default>", RawKind = -1 };
            // The capacity only reserves room in advance; the 77 entries added below fit without
            // growing the list.
            sizes = new List<PaperSize>(0x50);

            // The order here is the order Sizes exposes, grouped by series rather than sorted by
            // code.
            sizes.Add(Create(PaperKind.A2, "A2"));
            sizes.Add(Create(PaperKind.A3, "A3"));
            sizes.Add(Create(PaperKind.A3Extra, "A3 Extra"));
            sizes.Add(Create(PaperKind.A3ExtraTransverse, "A3 Extra Transverse"));
            sizes.Add(Create(PaperKind.A3Rotated, "A3 Rotated"));
            sizes.Add(Create(PaperKind.A3Transverse, "A3 Transverse"));
            sizes.Add(Create(PaperKind.A4, "A4"));
            sizes.Add(Create(PaperKind.A4Extra, "A4 Extra"));
            sizes.Add(Create(PaperKind.A4Plus, "A4 Plus"));
            sizes.Add(Create(PaperKind.A4Rotated, "A4 Rotated"));
            sizes.Add(Create(PaperKind.A4Small, "A4 Small"));
            sizes.Add(Create(PaperKind.A4Transverse, "A4 Transverse"));
            sizes.Add(Create(PaperKind.A5, "A5"));
            sizes.Add(Create(PaperKind.A5Extra, "A5 Extra"));
            sizes.Add(Create(PaperKind.A5Rotated, "A5 Rotated"));
            sizes.Add(Create(PaperKind.A5Transverse, "A5 Transverse"));
            sizes.Add(Create(PaperKind.A6, "A6"));
            sizes.Add(Create(PaperKind.A6Rotated, "A6 Rotated"));
            sizes.Add(Create(PaperKind.IsoB4, "B4 (ISO)"));
            sizes.Add(Create(PaperKind.B4, "B4 (JIS)"));
            sizes.Add(Create(PaperKind.B4JisRotated, "B4 (JIS) Rotated"));
            sizes.Add(Create(PaperKind.B5Extra, "B5 (ISO) Extra"));
            sizes.Add(Create(PaperKind.B5, "B5 (JIS)"));
            sizes.Add(Create(PaperKind.B5JisRotated, "B5 (JIS) Rotated"));
            sizes.Add(Create(PaperKind.B5Transverse, "B5 (JIS) Transverse"));
            sizes.Add(Create(PaperKind.B6Jis, "B6 (JIS)"));
            sizes.Add(Create(PaperKind.B6JisRotated, "B6 (JIS) Rotated"));
            sizes.Add(Create(PaperKind.CSheet, "C size sheet"));
            sizes.Add(Create(PaperKind.DSheet, "D size sheet"));
            sizes.Add(Create(PaperKind.ESheet, "E size sheet"));
            sizes.Add(Create(PaperKind.ItalyEnvelope, "Envelope"));
            sizes.Add(Create(PaperKind.B4Envelope, "Envelope B4"));
            sizes.Add(Create(PaperKind.B5Envelope, "Envelope B5"));
            sizes.Add(Create(PaperKind.B6Envelope, "Envelope B6"));
            sizes.Add(Create(PaperKind.C3Envelope, "Envelope C3"));
            sizes.Add(Create(PaperKind.C4Envelope, "Envelope C4"));
            sizes.Add(Create(PaperKind.C5Envelope, "Envelope C5"));
            sizes.Add(Create(PaperKind.C6Envelope, "Envelope C6"));
            sizes.Add(Create(PaperKind.C65Envelope, "Envelope C65"));
            sizes.Add(Create(PaperKind.DLEnvelope, "Envelope DL"));
            sizes.Add(Create(PaperKind.InviteEnvelope, "Envelope Invite"));
            sizes.Add(Create(PaperKind.MonarchEnvelope, "Envelope Monarch"));
            // Display names need not echo the enum member: PersonalEnvelope is shown as "6 3/4
            // Envelope", just as IsoB4 is shown as "B4 (ISO)".
            sizes.Add(Create(PaperKind.PersonalEnvelope, "6 3/4 Envelope"));
            sizes.Add(Create(PaperKind.Number9Envelope, "Envelope #9"));
            sizes.Add(Create(PaperKind.Number10Envelope, "Envelope #10"));
            sizes.Add(Create(PaperKind.Number11Envelope, "Envelope #11"));
            sizes.Add(Create(PaperKind.Number12Envelope, "Envelope #12"));
            sizes.Add(Create(PaperKind.Number14Envelope, "Envelope #14"));
            sizes.Add(Create(PaperKind.Executive, "Executive"));
            sizes.Add(Create(PaperKind.GermanLegalFanfold, "German Legal Fanfold"));
            sizes.Add(Create(PaperKind.GermanStandardFanfold, "German Standard Fanfold"));
            sizes.Add(Create(PaperKind.USStandardFanfold, "US Standard Fanfold"));
            sizes.Add(Create(PaperKind.Folio, "Folio"));
            sizes.Add(Create(PaperKind.JapanesePostcard, "Japanese Postcard"));
            sizes.Add(Create(PaperKind.JapanesePostcardRotated, "Japanese Postcard Rotated"));
            sizes.Add(Create(PaperKind.JapaneseDoublePostcard, "Japanese Double Postcard"));
            sizes.Add(Create(PaperKind.JapaneseDoublePostcardRotated, "Japanese Double Postcard Rotated"));
            sizes.Add(Create(PaperKind.Ledger, "Ledger"));
            sizes.Add(Create(PaperKind.Legal, "Legal"));
            sizes.Add(Create(PaperKind.LegalExtra, "Legal Extra"));
            sizes.Add(Create(PaperKind.Letter, "Letter"));
            sizes.Add(Create(PaperKind.LetterExtra, "Letter Extra"));
            sizes.Add(Create(PaperKind.LetterExtraTransverse, "Letter Extra Transverse"));
            sizes.Add(Create(PaperKind.LetterPlus, "Letter Plus"));
            sizes.Add(Create(PaperKind.LetterRotated, "Letter Rotated"));
            sizes.Add(Create(PaperKind.LetterSmall, "Letter Small"));
            sizes.Add(Create(PaperKind.LetterTransverse, "Letter Transverse"));
            sizes.Add(Create(PaperKind.Note, "Note"));
            sizes.Add(Create(PaperKind.Quarto, "Quarto"));
            sizes.Add(Create(PaperKind.Statement, "Statement"));
            sizes.Add(Create(PaperKind.Tabloid, "Tabloid"));
            sizes.Add(Create(PaperKind.Standard9x11, "9x11"));
            sizes.Add(Create(PaperKind.Standard10x11, "10x11"));
            sizes.Add(Create(PaperKind.Standard10x14, "10x14"));
            sizes.Add(Create(PaperKind.Standard11x17, "11x17"));
            sizes.Add(Create(PaperKind.Standard12x11, "12x11"));
            sizes.Add(Create(PaperKind.Standard15x11, "15x11"));
        }
        
        /// <summary>
        /// Stores the enum as its int code, which is the value every lookup below compares.
        /// </summary>
        private static PaperSize Create(PaperKind rawKind, String name)
        {
            return new PaperSize() { RawKind = (int)rawKind, PaperName = name };
        }

        /// <summary>
        /// Find(-1) returns DefaultSize, Find((int)PaperKind.A4) returns the "A4" entry, and a code
        /// absent from the table returns null.
        /// </summary>
        public static PaperSize Find(int rawKind)
        {
            if (DefaultSize.RawKind == rawKind)
            {
                return defaultSize;
            }
            return sizes.FirstOrDefault(size => size.RawKind == rawKind);
        }

        /// <summary>
        /// Unlike Find(int), this overload never returns DefaultSize, because it searches only the
        /// table.
        /// </summary>
        public static PaperSize Find(PaperKind rawKind)
        {
            return sizes.FirstOrDefault(size => size.RawKind == (int)rawKind);
        }

        /// <summary>
        /// Returns the printer's own PaperSize object, not the table entry. Only the DefaultSize
        /// object itself, compared by reference, maps to the printer's default page size. Any other
        /// value maps to the first printer size with the same RawKind, or to null when the printer
        /// does not offer that size. For example, the table's "Letter" entry resolves to the Letter
        /// object the printer reports.
        /// </summary>
        public static PaperSize Resolve(PrinterSettings settings, PaperSize value)
        {
            if (value == defaultSize)
            {
                return settings.DefaultPageSettings.PaperSize;
            }
            return settings.PaperSizes.Cast<PaperSize>().FirstOrDefault(size => size.RawKind == value.RawKind);
        }

        /// <summary>
        /// Compares by RawKind only, ignoring names and dimensions, so a printer's A4 object and
        /// the table's A4 entry are equal. Two nulls are equal, while one null against a non-null
        /// is not.
        /// </summary>
        public static bool Equals(PaperSize a, PaperSize b)
        {
            if (a == null && b == null)
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }
            return a.RawKind == b.RawKind;
        }

        #endregion
    }
}
