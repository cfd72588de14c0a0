// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Objects): types that the API parts name.
namespace _3S.ElreVia.Core.Objects
{
	public interface IGenericObject
	{
	}

	public partial interface IArchivable
	{
	}

	public partial interface IObject
	{
	}

	public partial interface IMetaObject
	{
	}

	public partial interface IMetaObjectStub
	{
	}

	public interface IUndoableAction
	{
	}

	public partial interface IEditor
	{
	}

	public interface IActiveObject
	{
	}
}
