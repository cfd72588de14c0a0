// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.LanguageModel): types that the API parts name.
namespace _3S.ElreVia.Core.LanguageModel
{
	public enum TypeClass
	{
		String = 16,
		WString = 17,
	}

	public enum Operator
	{
		Unknown,
		Function,
		FunctionBlock,
		Program,
		Private,
		Protected,
		Internal,
		DefineDataType,
		Structure,
		Union,
		Enumeration,
	}

	public partial interface IExpression
	{
	}

	public partial interface ICompiledType
	{
	}

	public interface ISignature
	{
	}

	public interface ILanguageModelProvider
	{
	}

	public interface IExprement
	{
	}

	public interface ICompileContext
	{
	}
}
