/*
 * A string table keyed by id, holding one neutral string per id plus localized strings per
 * culture. Entries can be set or deleted per culture, and whole languages or ids can be removed.
 * Strings are read back by culture, by id, or through the lists of ids and defined languages.
 * ItemChanged notifies listeners through ItemChangedEventHandler.
 */
using System.Collections.Generic;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface ITable
	{
		void SetNeutralString(string stId, string stValue);
		void SetLocalizedString(string stId, System.Globalization.CultureInfo culture, string stText);
		void DeleteString(string stId, System.Globalization.CultureInfo culture);
		Dictionary<string, string> GetStringByCulture(System.Globalization.CultureInfo ci);
		string[] GetIdList();
		System.Globalization.CultureInfo[] GetDefinedLanguages();
		void DeleteLanguage(System.Globalization.CultureInfo culture);
		string GetNeutralString(string stId);
		string GetLocalizedString(string stId, System.Globalization.CultureInfo culture);
		Dictionary<System.Globalization.CultureInfo, string> GetLocalizations(string stId);
		void DeleteEntry(string stId);

		event ItemChangedEventHandler ItemChanged;
	}
}
