// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.LanguageModel): types that the API parts name.
namespace _3S.ElreVia.Core.LanguageModel
{
	public enum TypeClass
	{
	}

	public enum Operator
	{
	}

	public interface IExpression
	{
	}

	public interface ICompiledType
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
