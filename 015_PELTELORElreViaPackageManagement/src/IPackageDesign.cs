using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// This interface is used for package design objects that contain other objects.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IContainerObject
	{
		/// <summary>
		/// Adds an object.
		/// </summary>
		void AddObject(object obj);
		/// <summary>
		/// Removes an object.
		/// </summary>
		void RemoveObject(object obj);
	}

	/// <summary>
	/// Creates package design elements.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IElementFactory
	{
		/// <summary>
		/// Checks whether an element can be created for the given parent.
		/// </summary>
		bool AcceptsParent(object parent);
		/// <summary>
		/// Creates an element for the given parent.
		/// </summary>
		object Create(object parent);
		/// <summary>
		/// Gets the factory name.
		/// </summary>
		string Name { get; }
		/// <summary>
		/// Gets the factory description.
		/// </summary>
		string Description { get; }
		/// <summary>
		/// Gets the factory icon.
		/// </summary>
		Icon Icon { get; }
		/// <summary>
		/// Gets the factory category.
		/// </summary>
		FactoryCategory Category { get; }
	}

	/// <summary>
	/// This extends the <see cref="IElementFactory"/> interface by the <see cref="Enabled"/> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IElementFactory2 : IElementFactory
	{
		/// <summary>
		/// Gets a value indicating whether the factory is enabled.
		/// </summary>
		bool Enabled { get; }
	}

	/// <summary>
	/// This interface is used for package design objects carrying an annotation.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IHasAnnotation
	{
		/// <summary>
		/// Gets or sets the annotation.
		/// </summary>
		string Annotation { get; set; }
	}

	/// <summary>
	/// Provides the services used when designing a package.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageDesignContext
	{
		/// <summary>
		/// Creates the element factories.
		/// </summary>
		List<IElementFactory> CreateFactories();
		/// <summary>
		/// Creates a new package.
		/// </summary>
		IPackage3 CreateNewPackage();
		/// <summary>
		/// Checks the directory of the given file.
		/// </summary>
		string CheckDirectory(object instance, string stFilename, PackageDesignerFileOptions option);
		/// <summary>
		/// Moves a file.
		/// </summary>
		void MoveFile(string stSource, string stTarget);
		/// <summary>
		/// Checks the package constraints.
		/// </summary>
		bool CheckContraints(bool bShowValidMessage, TreeView tree);
	}

	/// <summary>
	/// This interface is used for entities of the package design.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageDesignEntity
	{
		/// <summary>
		/// Checks whether the given child can be added.
		/// </summary>
		bool AcceptsChild(object child);
	}
}
