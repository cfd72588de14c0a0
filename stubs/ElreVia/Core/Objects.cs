// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Objects): types that the API parts name.
namespace _3S.ElreVia.Core.Objects
{
	public interface IGenericObject
	{
	}

	public interface IArchivable
	{
	}

	public interface IObject
	{
	}

	public interface IMetaObject
	{
	}

	public interface IMetaObjectStub
	{
	}

	public interface IUndoableAction
	{
	}

	public interface IEditor
	{
	}

	public interface IActiveObject
	{
	}
}
