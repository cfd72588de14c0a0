/*
 * Describes the context of an exprement for a variable with conversion, giving its type node ID,
 * the variable and an element reference.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.VisualElem;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationVariabaleWithConversionExprementContext :
		IVisualizationExprementContext
	{
		long TypeNodeId
		{
			get;
		}

		IVariableWithConversion VarWithConversion
		{
			get;
		}

		IVisualizationElementReference ElementReference
		{
			get;
		}
	}
}
