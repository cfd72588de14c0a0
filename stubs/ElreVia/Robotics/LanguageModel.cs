// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.LanguageModel, .Core.Language): the language model manager,
// compile attributes and the declaration syntax tree with its visitor that Zallevia.Robotics (008) calls.
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
	public static class CompileAttributes
	{
		public const string ATTRIBUTE_GLOBAL_INIT_SLOT = "global_init_slot";

		public const string ATTRIBUTE_LINK_ALWAYS = "linkalways";

		public const string ATTRIBUTE_QUALIFIED_ONLY = "qualified_only";
	}

	public class CompileEventArgs : EventArgs
	{
	}

	public interface IStructuredLanguageModelProvider : ILanguageModelProvider
	{
		string GetLanguageModel();
	}

	public interface IParser
	{
		ISequenceStatement ParseDeclarations();
	}

	public interface ILanguageModelManager22
	{
		event EventHandler<CompileEventArgs> BeforeCompile;

		event EventHandler AfterLazyLibraryLoad;

		int PendingLibrariesInLoadQueue { get; }

		void PutLanguageModel(ILanguageModelProvider provider, bool bSynchronous);

		IParser CreateParser(string text);
	}

	public partial interface ICompiledType
	{
		ICompiledType BaseType { get; }
	}

	public interface IArrayDimension
	{
		IExpression LowerBorder { get; }

		IExpression UpperBorder { get; }
	}

	public interface IArrayType : ICompiledType
	{
		IArrayDimension[] Dimensions { get; }
	}

	public partial interface IExpression
	{
		void AcceptVisitor(IExprVisitor2 visitor);
	}

	public interface IStatement
	{
		void AcceptVisitor(IExprVisitor2 visitor);
	}

	public interface ISequenceStatement : IStatement
	{
		IStatement[] Statements { get; }
	}

	public interface IVariableDeclarationStatement
	{
		ICompiledType DeclaredType { get; }

		string[] VariableNames { get; }

		void AddError(string message);

		void AddWarning(string message);
	}

	public interface IVariableDeclarationListStatement : IStatement
	{
		IVariableDeclarationStatement[] Declarations { get; }
	}

	public interface IExpressionStatement : IStatement
	{
		IExpression Expression { get; }
	}

	public interface IAssignmentExpression : IExpression
	{
		IExpression LValue { get; }

		IExpression RValue { get; }
	}
	public interface IVariableExpression : IExpression { }
	public interface IWhileStatement : IStatement { }
	public interface IForStatement : IStatement { }
	public interface IRepeatStatement : IStatement { }
	public interface IExitStatement : IStatement { }
	public interface IContinueStatement : IStatement { }
	public interface IIfStatement : IStatement { }
	public interface IReturnStatement : IStatement { }
	public interface IJumpStatement : IStatement { }
	public interface ILabelStatement : IStatement { }
	public interface ICommentStatement : IStatement { }
	public interface IPragmaStatement : IStatement { }
	public interface ICallExpression : IExpression { }
	public interface IOperatorExpression : IExpression { }
	public interface IConversionExpression : IExpression { }
	public interface IThisExpression : IExpression { }
	public interface IBaseExpression : IExpression { }
	public interface ILiteralExpression : IExpression { }
	public interface IAddressExpression : IExpression { }
	public interface IIndexAccessExpression : IExpression { }
	public interface ICompoAccessExpression : IExpression { }
	public interface IDeRefAccessExpression : IExpression { }
	public interface IGlobalScopeExpression : IExpression { }
	public interface IEmptyStatement : IStatement { }
	public interface ICaseRangeExpression : IExpression { }
	public interface ICaseLabelStatement : IStatement { }
	public interface ICaseStatement : IStatement { }
	public interface IBreakPointStatement : IStatement { }
	public interface IDefineReference : IExpression { }
	public interface IVariableReference : IExpression { }
	public interface ITypeReference : IExpression { }
	public interface IPouReference : IExpression { }
	public interface IDefinedExpression : IExpression { }
	public interface IPragmaOperatorExpression : IExpression { }
	public interface IPragmaIfStatement : IStatement { }
	public interface IDefineStatement : IStatement { }
	public interface IHasTypeExpression : IExpression { }
	public interface IHasAttributeExpression : IExpression { }
	public interface IHasValueExpression : IExpression { }
	public interface IPragmaAssertion : IStatement { }
	public interface IHasConstantValueExpression : IExpression { }

	public interface IExprVisitor2
	{
		void visit(ISequenceStatement seq);
		void visit(IExpressionStatement expstat);
		void visit(IAssignmentExpression assign);
		void visit(IVariableExpression variable);
		void visit(IWhileStatement whilst);
		void visit(IForStatement forloop);
		void visit(IRepeatStatement repeat);
		void visit(IExitStatement exit);
		void visit(IContinueStatement cont);
		void visit(IIfStatement ifst);
		void visit(IReturnStatement returnst);
		void visit(IJumpStatement gotost);
		void visit(ILabelStatement label);
		void visit(ICommentStatement comment);
		void visit(IPragmaStatement pragma);
		void visit(ICallExpression call);
		void visit(IOperatorExpression op);
		void visit(IConversionExpression conv);
		void visit(IThisExpression thisexp);
		void visit(IBaseExpression baseexp);
		void visit(ILiteralExpression literal);
		void visit(IAddressExpression address);
		void visit(IIndexAccessExpression indexaccess);
		void visit(ICompoAccessExpression compo);
		void visit(IDeRefAccessExpression deref);
		void visit(IGlobalScopeExpression globexp);
		void visit(IEmptyStatement empty);
		void visit(ICaseRangeExpression caserange);
		void visit(ICaseLabelStatement caselabel);
		void visit(ICaseStatement casest);
		void visit(IBreakPointStatement bpstate);
		void visit(IDefineReference defref);
		void visit(IVariableReference varref);
		void visit(ITypeReference typeref);
		void visit(IPouReference pouref);
		void visit(IDefinedExpression defexp);
		void visit(IPragmaOperatorExpression popexp);
		void visit(IPragmaIfStatement pifst);
		void visit(IDefineStatement defstate);
		void visit(IHasTypeExpression hastype);
		void visit(IHasAttributeExpression hasattribute);
		void visit(IHasValueExpression hasvalue);
		void visit(IPragmaAssertion assertion);
		void visit(IHasConstantValueExpression hasvalue);
	}
}

namespace _3S.ElreVia.Core.Language
{
	public interface IVariable
	{
		string OrgName { get; }
	}
}
