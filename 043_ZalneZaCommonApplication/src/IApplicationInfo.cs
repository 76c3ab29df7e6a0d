using System;
namespace ZalneZa.Common.Application {
	/// <summary>
	/// Product and company details shown to users; the texts come from the localized resources.
	/// </summary>
	public interface IApplicationInfo {
		/// <summary>
		/// Version is the parsed value; ShortVersion and LongVersion are its display forms.
		/// </summary>
		Version Version { get; }
		String ShortVersion { get; }
		String LongVersion { get; }

		/// <summary>
		/// Get the company name of the product.
		/// </summary>
		string Company { get; }

		/// <summary>
		/// Get the company web site.
		/// </summary>
		string CompanyWeb { get; }

		/// <summary>
		/// Get the company email for the support.
		/// </summary>
		string CompanyEmail { get; }

		/// <summary>
		/// Get the company support site.
		/// </summary>
		string CompanySupportSite { get; }

		/// <summary>
		/// Get the short name of the product (Alea BI or Alea for SharePoint).
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Get the long name of the product (Alea BI or Alea for SharePoint).
		/// </summary>
		string LongName { get; }

		/// <summary>
		/// Get the category of the product (BI Server or Framework).
		/// </summary>
		string Category { get; }

		/// <summary>
		/// Get the description of the product.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Get the copyright of the product.
		/// </summary>
		string Copyright { get; }

		/// <summary>
		/// Get the short copyright of the product.
		/// </summary>
		string ShortCopyright { get; }
	}
}
