using System;
using System.Drawing.Printing;
using QuateTo.Tools;
using QuateTo.Tools.Xml;
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
	internal class ScheduledTaskPrint : XmlSetting, IScheduledTaskPrint
	{
		private ScheduledTask task;
		private PrintPagesMode pagesMode;

		public ScheduledTaskPrint (ScheduledTask scheduledTask)
			: base (scheduledTask.XMLDelivery)
		{
			task = scheduledTask;
		}

        /// <summary>
        /// Holds a scheduled task's print options and persists them as XML through XmlSetting,
        /// seeded from the task's XMLDelivery. The options are printer, paper size and source,
        /// collation, duplex, copies and page range. GetPrinterSettings turns them into a
        /// System.Drawing PrinterSettings. ResolvePaperSize and ResolvePaperSource match the stored
        /// paper choices against the named printer. Load and Save use the same element names and
        /// store paper size and source as their raw kind numbers.
        /// </summary>
        public ScheduleType Type { get { return ScheduleType.Print; } }

        public string Printer { get; set; }

        public System.Drawing.Printing.PaperSize PaperSize { get; set; }

        public System.Drawing.Printing.PaperSource PaperSource { get; set; }

        public bool Collate { get; set; }

        public Duplex DuplexMode { get; set; }

        public int NumberOfCopies { get; set; }

        public PageMode PageMode { get; set; }

        public string File { get; set; }

        public bool UseDefaultPaperSize
        {
            // A null size also counts as default. Setting false does nothing, so leaving the
            // default means assigning a specific PaperSize.
            get { return PaperSize == null || PaperSize == PaperSizes.DefaultSize; }
            set { if (value) PaperSize = PaperSizes.DefaultSize; }
        }

        public bool UseDefaultPaperSource
        {
            get { return PaperSource == null || PaperSource == PaperSources.DefaultSource; }
            set { if (value) PaperSource = PaperSources.DefaultSource; }
        }

        public PrintPagesMode PagesMode
        {
            get { return pagesMode; }
            set
            {
                pagesMode = value;
                if (pagesMode == PrintPagesMode.All)
                {
                    FromPage = -1;
                    ToPage = -1;
                }
            }
        }

        public int FromPage { get; set; }

        public int ToPage { get; set; }
		
		public System.Drawing.Printing.PaperSize ResolvePaperSize()
        {
            // Any exception from building the settings or resolving is swallowed, and the caller
            // receives null instead.
            try
            {
                return PaperSizes.Resolve(new PrinterSettings { PrinterName = Printer }, PaperSize);
            }
            catch { }

            return null;
        }

        public System.Drawing.Printing.PaperSource ResolvePaperSource()
        {
            try
            {
                return PaperSources.Resolve(new PrinterSettings { PrinterName = Printer }, PaperSource);
            }
            catch { }

            return null;
        }
		
		public PrinterSettings GetPrinterSettings ()
        {
            PrinterSettings settings = new PrinterSettings();
            settings.PrinterName = Printer;
            settings.Collate = Collate;
            // The checked cast makes a copy count above 32767 throw OverflowException rather than
            // wrap to a negative short.
            settings.Copies = checked((short)NumberOfCopies);
            settings.Duplex = DuplexMode;
            // Bounds are copied only in FromTo mode; in other modes the PrinterSettings defaults
            // stay in place.
            if (pagesMode == PrintPagesMode.FromTo)
            {
                settings.FromPage = FromPage;
                settings.ToPage = ToPage;
            }

            settings.PrintToFile = false;

            return settings;
        }


        protected override void LoadDefaults()
        {
            Printer = null;
            PaperSize = PaperSizes.DefaultSize;
            PaperSource = PaperSources.DefaultSource;
            Collate = false;
            DuplexMode = Duplex.Default;
            NumberOfCopies = 1;
            // This assigns the field and so bypasses the PagesMode setter; the bounds are reset on
            // the next line anyway.
            pagesMode = PrintPagesMode.All;
            FromPage = ToPage = -1;
        }

        protected override bool Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            // Printer is the only required element; without it the load fails before any other
            // field is read.
            if (!loader.ReadElement<string>("Printer", delegate(string value) { Printer = value; }))
                return false;

            // Paper size is stored as its raw kind number. If the lookup yields null, the default
            // size is used, so Save can rely on a non-null value.
            loader.ReadElement<int>("PaperSize", delegate(int value) { PaperSize = EltaNor.Common.PaperSizes.Find(value); });
            if (PaperSize == null) PaperSize = PaperSizes.DefaultSize;
            loader.ReadElement<int>("PaperSource", delegate(int value) { PaperSource = EltaNor.Common.PaperSources.FindOrCreate(value); });
            if (PaperSource == null) PaperSource = PaperSources.DefaultSource;
            loader.ReadElement<bool>("Collate", delegate(bool value) { Collate = value; });
            loader.ReadElement<Duplex>("Duplex", delegate(Duplex value) { DuplexMode = value; });
            loader.ReadElement<int>("Copies", delegate(int value) { NumberOfCopies = value; });
            loader.ReadElement<PageMode>("PageMode", delegate(PageMode value) { PageMode = value; });
            loader.ReadElement<string>("File", delegate(string value) { File = value; });
            if (loader.SelectElement("Pages"))
            {
                // Reading straight into the field skips the setter's All-mode reset. From and To
                // are read only for FromTo; otherwise the bounds keep their earlier values.
                loader.ReadAttribute<PrintPagesMode>("Mode", out pagesMode);
                if (pagesMode == PrintPagesMode.FromTo)
                {
                    loader.ReadElement<int>("From", delegate(int value) { FromPage = value; });
                    loader.ReadElement<int>("To", delegate(int value) { ToPage = value; });
                }
                loader.UnselectElement();
            }

            return true;
        }

        protected override void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            builder.AddElement("Printer", Printer);
            // Both are written as RawKind, the number Load hands back to the lookups, and must be
            // non-null at this point.
            builder.AddElement("PaperSize", PaperSize.RawKind);
            builder.AddElement("PaperSource", PaperSource.RawKind);
            builder.AddElement("Collate", Collate);
            builder.AddElement("Duplex", DuplexMode);
            builder.AddElement("Copies", NumberOfCopies);
            builder.AddElement("PageMode", PageMode);
            builder.AddElement("File", File);

            builder.BeginElement("Pages");
            builder.AddAttribute("Mode", pagesMode);
            // From and To are written only in FromTo mode, matching what Load reads back.
            if (pagesMode == PrintPagesMode.FromTo)
            {
                builder.AddElement("From", FromPage);
                builder.AddElement("To", ToPage);
            }
            builder.EndElement();
        }

    }
}
