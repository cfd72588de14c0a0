/*
 * Declares the settings of a frame selection input action creator: a selection type plus separate
 * local and global configuration objects, with a step-based local configuration added in the
 * second version.
 */
namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// creator for an input action that selects frames of sub visualizations
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFrameSelectionChangeInputActionCreator : IInputActionCreator
	{
		FrameSelectionType Type
		{
			get; 
			set;
		}
		
		ILocalFrameSelectionChange LocalConfiguration
		{
			get;
			set;
		}

		IGlobalFrameSelectionChange GlobalConfiguration
		{
			get;
			set;
		}
	}
	
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFrameSelectionChangeInputActionCreator2 : IFrameSelectionChangeInputActionCreator
	{
		IStepLocalFrameSelectionChange StepLocalConfiguration
		{
			get;
			set;
		}

	}

	/// <summary>
	/// The global configuration carries an assign type and three strings: a direct value, an
	/// assigned expression and an index expression.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IGlobalFrameSelectionChange
	{
		GlobalAssignType Type
		{
			get;
			set;
		}

		string AssignDirectly
		{
			get;
			set;
		}

		string AssignExpression
		{
			get;
			set;
		}

		string IndexExpression
		{
			get;
			set;
		}
	}
}
