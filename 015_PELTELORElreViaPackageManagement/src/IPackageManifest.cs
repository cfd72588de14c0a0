using System.Globalization;
using System.Resources;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// This interface represents a <c>LocalizedString</c> package declaration, containing culture-dependent alternatives as attributes.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface ILocalizedString
	{
		/// <summary>
		/// Gets the localized string depending on ElreVia UI culture.
		/// </summary>
		string LocalizedString { get; }
		/// <summary>
		/// Gets the cultures defined in the package.
		/// </summary>
		/// <returns>An array of <see cref="CultureInfo"/> containing the cultures defined in the package.</returns>
		CultureInfo[] DefinedCultures { get; }
		/// <summary>
		/// Gets the string of given culture.
		/// </summary>
		/// <param name="culture">The culture to get the string for.</param>
		/// <returns>The string representing the localized value, or <see cref="NeutralString"/> if the given culture is not defined as alternative.</returns>
		/// <remarks>Neutral strings, that is, strings that do not depend on a culture, may only be defined in content files identified by the <see cref="SpecialFilesSid.NeutralResources"/> special file ID.</remarks>
		string GetLocalizedString(CultureInfo culture);
		/// <summary>
		/// Gets the neutral string.
		/// </summary>
		/// <returns>The string of the package's neutral content.</returns>
		string NeutralString { get; }
	}
	
	/// <summary>
	/// This extends the <see cref="ILocalizedString"/> interface by the <see cref="ILocalizedString2.Id">Id</see> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface ILocalizedString2 : ILocalizedString
	{
		/// <summary>
		/// Gets the <see cref="ILocalizedString"/>'ss unique identifier.
		/// </summary>
		/// <value>The unique identifier.</value>
		string Id { get; }
	}

	/// <summary>
	/// This interface represents a localized path package declaration, containing culture-dependent alternatives.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface ILocalizedPath
	{
		/// <summary>
		/// Gets the directory of the current <see cref="CurrentUICulture">UICulture</see>.
		/// </summary>
		IPath LocalizedPath { get; }
		/// <summary>
		/// Gets the cultures defined in the package.
		/// </summary>
		/// <returns>An array of <see cref="CultureInfo"/> containing the cultures defined in the package.</returns>
		CultureInfo[] DefinedCultures { get; }

		/// <summary>
		/// Gets the path of given culture.
		/// </summary>
		/// <param name="culture">The culture to get the path for.</param>
		/// <returns>The <see cref="IPath"/> for the given culture, or <see cref="NeutralPath"/> if the given culture is not defined as alternative.</returns>
		/// <remarks>Neutral paths, that is, strings that do not depend on culture, may only be defined in content files identified by the <see cref="SpecialFilesSid.NeutralResources"/> special file ID.</remarks>
		IPath GetLocalizedPath(CultureInfo culture);

		/// <summary>
		/// Gets the neutral path.
		/// </summary>
		/// <value>The <see cref="IPath"/> of the package's neutral content.</value>
		IPath NeutralPath { get; }
	}
	/// <summary>
	/// This extends the <see cref="ILocalizedPath"/> interface by the <see cref="ILocalizedPath2.Id">Id</see> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface ILocalizedPath2 : ILocalizedPath
	{
		/// <summary>
		/// Gets or sets the <see cref="ILocalizedPath"/>'ss unique identifier.
		/// </summary>
		/// <value>The unique identifier.</value>
		string Id { get; set; }
	}
}
