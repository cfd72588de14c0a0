using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.VisualObject
{
    [ReleasedInterface]
	public interface IVisualInterfaceErrorMessage
	{
		long SourcePosition { get; }
		string Message { get; }
		Severity Severity { get; }
	}

    [ReleasedInterface]
	public interface IVisualInterfaceService
	{
		void Initialize(IVisualObject vo);
		
		IVisualInterfaceVariable[] GetVariables(GetVariablesRequest req);
	}

	/// <summary>
	/// supports GetDeclarationForLanguageModel
	/// </summary>
    [ReleasedInterface]
	public interface IVisualInterfaceService2 : IVisualInterfaceService
	{
		/// <summary>
		/// Returns a string with the whole declaration of the datapool for the language model, which is using complete identifiers instead of 
		/// just the name in all important cases.
		/// </summary>
		/// <returns>declaration of languagemodel</returns>
		string GetDeclarationForLanguageModel();
	}

	/// <summary>
	/// supports errors visualization
	/// </summary>
    [ReleasedInterface]
	public interface IVisualInterfaceService3 : IVisualInterfaceService2
	{
		/// <summary>
		/// Give error messages back, that are generated for example while
		/// calculating the language model locations.
		/// </summary>
		/// <returns>array of error message objects. Can be null or array length 0 if no error occured</returns>
		IVisualInterfaceErrorMessage[] GetErrorMessages();
	}
	
    [ReleasedInterface]
    public interface IVisualInterfaceService4: IVisualInterfaceService3
    {
        IVisualInterfaceVariable[] GetVariables(GetVariablesRequest req, bool bWithComments);
    }

    
    [ReleasedInterface]
	public interface IVisualInterfaceVariable
	{
		string Name { get; }
		string Type { get; }
		bool Reference { get; }

		Core.LanguageModel.Operator VariableType { get; }
	}
	
    [ReleasedInterface]
	public interface IVisualInterfaceVariable1 : IVisualInterfaceVariable
	{
		/// <summary>
		/// This is the variable name as inputed by default settings at the creating or changing of this visual element.
		/// It is null, if not specified.
		/// </summary>
		/// <remarks>
		/// an old visualisation element does not support this attribute. 
		/// In this case this property has to be null.</remarks>
		string OrgName
		{
			get;
		}
	}
	
    [ReleasedInterface]
	public interface IVisualInterfaceVariable2 : IVisualInterfaceVariable1
	{
		/// <summary>
		/// Dictionary with interface management attributes
		/// The following predefined and reserved strings are the keys of the dictionary:
		/// - InterfaceManagementConstants.VisualVariableDescription
		/// - InterfaceManagementConstants.VisualVariableLanguage
		/// - InterfaceManagementConstants.VisualVariablePresentation
		/// - InterfaceManagementConstants.VisualVariableFormat
		/// - InterfaceManagementConstants.VisualVariableUnit
		/// - InterfaceManagementConstants.VisualVariableClamp_Enable
		/// - InterfaceManagementConstants.VisualVariableClamp_Min
		/// - InterfaceManagementConstants.VisualVariableClamp_Max
		/// - InterfaceManagementConstants.VisualVariableClamp_MinValue
		/// - InterfaceManagementConstants.VisualVariableClamp_MaxValue
		/// </summary>
		Dictionary <string, string> Attributes
		{
			get;
		}
		
		/// <summary>
		/// To get the position in the sourcecode of a variable
		/// </summary>
		long SourcePosition
		{
			get;
		}
	}
	
    [ReleasedInterface]
	public interface IVisualInterfaceVariable3 :  IVisualInterfaceVariable2
	{
		/// <summary>
		/// This value is null (empty) if the used compiler genereted code with the initial value
		/// included in the call of the VisuInit method.
		/// It is not empty (not null) if the used compiler geneterated code with the initial inside the
		/// VisuInit method itself.
		/// </summary>
		_3S.ElreVia.Core.LanguageModel.IExpression InitialValue
		{
			get;
		}
		
	}
	
    [ReleasedInterface]
	public interface IVisualInterfaceVariable4 :  IVisualInterfaceVariable3
	{
		/// <summary>
		/// Puts the comment of the symbol in the globabl variable list. Return null if the content is unknown.
		/// </summary>
		string Comment
		{
			get;
		}
		
		/// <summary>
		/// In older cmpliers the typename, the user has written, is not saved. In this case it is null
		/// and has to be interperted as the same as Type. If not null, this property contains the typename, 
		/// the user has written.
		/// </summary>
		string TypeOrgSpelling
		{
			get;
		}
	}
}
